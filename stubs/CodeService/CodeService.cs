// Stand-in for the code service that ImageDownloader asks, which can't be reached from here. It is
// reached through the HTTP proxy setting, so every request arrives with its full address: a lookup
// "?url=X" gets a UTF-16 page pointing at an image address back here, with a source name taken from
// X; that address gets a bitmap with the source name drawn on it. An empty url gets "not found".
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;

namespace Stubs
{
    public sealed class CodeService
    {
        public const int ImageWidth = 120;
        public const int ImageHeight = 20;

        private readonly HttpListener listener = new HttpListener();

        public CodeService(int port)
        {
            listener.Prefixes.Add("http://*:" + port + "/");
        }

        public static void Main(string[] args)
        {
            new CodeService(args.Length > 0 ? int.Parse(args[0]) : 8080).Start();
            Thread.Sleep(Timeout.Infinite);
        }

        public void Start()
        {
            listener.Start();
            new Thread(Serve) { IsBackground = true }.Start();
        }

        public void Stop()
        {
            listener.Close();
        }

        private void Serve()
        {
            while (true)
            {
                HttpListenerContext context;
                try
                {
                    context = listener.GetContext();
                }
                catch (Exception)
                {
                    return;
                }
                var address = context.Request.QueryString["url"];
                var raw = Uri.UnescapeDataString(context.Request.RawUrl);
                byte[] body = address != null
                    ? Encoding.Unicode.GetBytes(Page(address, context.Request.UserHostName))
                    : Picture(raw.Substring(raw.IndexOf("/image?") + 7));
                context.Response.ContentLength64 = body.Length;
                context.Response.OutputStream.Write(body, 0, body.Length);
                context.Response.Close();
            }
        }

        private static string Page(string address, string authority)
        {
            if (address.Length == 0)
            {
                return "<html><head></head>\r\nnot found<br>\r\n";
            }
            Uri uri;
            var source = Uri.TryCreate(address, UriKind.Absolute, out uri) ? uri.Host : address;
            source = source.Substring(0, Math.Min(source.Length, 40));
            return "<html><head></head>\r\n<body></body>http://" + authority + "/image%3F" + source + "%3D\r\n" + address + "\r\n<br>\r\n";
        }

        private static byte[] Picture(string text)
        {
            using (var bitmap = new Bitmap(ImageWidth, ImageHeight))
            using (var graphics = Graphics.FromImage(bitmap))
            using (var stream = new MemoryStream())
            {
                graphics.Clear(Color.White);
                graphics.DrawString(text, SystemFonts.DefaultFont, Brushes.Black, 0, 0);
                bitmap.Save(stream, ImageFormat.Bmp);
                return stream.ToArray();
            }
        }
    }
}
