namespace App
{
    /// <summary>
    /// What ImageDownloader hands to each MultipartPoster call and puts on FrameSequence.Kind.
    /// </summary>
    public sealed class ClientConfig
    {
    }
}
