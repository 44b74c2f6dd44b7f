using System;
using System.Net;
using Stubs;
using Xunit;

namespace App.Tests
{
    public class ImageDownloaderTests
    {
        [Fact]
        public void DownloadsFramesThroughTheCodeService()
        {
            var service = new CodeService(18080);
            service.Start();
            var proxy = WebRequest.DefaultWebProxy;
            // Requests without their own proxy now reach the stub on port 18080 instead of the
            // network.
            WebRequest.DefaultWebProxy = new WebProxy("http://127.0.0.1:18080");
            try
            {
                var downloader = new ImageDownloader("http://example.com/page", new ClientConfig());
                // Closing before any download must not throw.
                downloader.CloseResponse();
                downloader.StartDownload(true);
                Assert.Equal(200, downloader.GetStatus());
                Assert.Equal("", downloader.GetErrorMessage());

                var snapshot = downloader.CreateSnapshot();
                Assert.Equal("http://example.com/page", snapshot.Title);
                Assert.Equal("example.com", snapshot.Author);
                for (int i = 0; i < ImageDownloader.ImageCount; i++)
                {
                    // The stub serves only even-indexed images, so odd frames stay null.
                    if (i % 2 == 0)
                    {
                        Assert.Equal(CodeService.ImageWidth, snapshot.Frames[i].Width);
                        Assert.Equal(CodeService.ImageHeight, snapshot.Frames[i].Height);
                    }
                    else
                    {
                        Assert.Null(snapshot.Frames[i]);
                    }
                }
                downloader.CloseResponse();
            }
            finally
            {
                // DefaultWebProxy is process-wide, so it is restored even when an assertion fails.
                WebRequest.DefaultWebProxy = proxy;
                service.Stop();
            }
        }

        [Fact]
        public void PosterGivesNullWhenNothingListens()
        {
            HttpWebRequest request;
            // Nothing listens on port 1, so the refused connection becomes a WebException and
            // null; 2000 ms bounds the wait.
            Assert.Null(MultipartPoster.GetResponseAndRequest(out request, new Uri("http://127.0.0.1:1/"), null, null, null, false, null, 2000));
        }
    }
}
