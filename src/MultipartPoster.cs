using System;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;

namespace App
{
    /// <summary>
    /// Makes one HTTP request and gives its response, or null when the request fails. Form fields go
    /// into the query of a GET, or into a multipart/form-data POST when multipart is true.
    /// </summary>
    public static class MultipartPoster
    {
        /// <summary>
        /// Gives null only for a WebException, which GetResponse also throws for an error status;
        /// any other exception reaches the caller.
        /// </summary>
        public static WebResponse GetResponseAndRequest(out HttpWebRequest request, Uri uri, NameValueCollection fields, NameValueCollection headers, NameValueCollection cookies, bool multipart, ClientConfig config, int timeout)
        {
            if (fields != null && !multipart)
            {
                var query = string.Join("&", fields.AllKeys.Select(k => Uri.EscapeDataString(k) + "=" + Uri.EscapeDataString(fields[k])));
                uri = new Uri(uri + (uri.Query.Length == 0 ? "?" : "&") + query);
            }
            request = (HttpWebRequest)WebRequest.Create(uri);
            request.Timeout = timeout;
            if (headers != null)
            {
                request.Headers.Add(headers);
            }
            if (cookies != null)
            {
                request.CookieContainer = new CookieContainer();
                foreach (string name in cookies)
                {
                    // Cookies are bound to the final URI, query included, so they go only to that
                    // host.
                    request.CookieContainer.Add(uri, new Cookie(name, cookies[name]));
                }
            }
            try
            {
                if (fields != null && multipart)
                {
                    var boundary = Guid.NewGuid().ToString("N");
                    var body = new StringBuilder();
                    foreach (string name in fields)
                    {
                        body.Append("--" + boundary + "\r\nContent-Disposition: form-data; name=\"" + name + "\"\r\n\r\n" + fields[name] + "\r\n");
                    }
                    // The closing delimiter ends with "--"; without it the body is incomplete.
                    body.Append("--" + boundary + "--\r\n");
                    // The body is written as UTF-8 bytes, so the byte count, not the string
                    // length, is what gets sent.
                    var bytes = Encoding.UTF8.GetBytes(body.ToString());
                    request.Method = "POST";
                    request.ContentType = "multipart/form-data; boundary=" + boundary;
                    // Method and ContentType must be set before the request stream is opened,
                    // because headers cannot change once it is.
                    using (Stream stream = request.GetRequestStream())
                    {
                        stream.Write(bytes, 0, bytes.Length);
                    }
                }
                // Without multipart the method stays the default GET.
                return request.GetResponse();
            }
            catch (WebException)
            {
                return null;
            }
        }

        /// <summary>
        /// Takes config before multipart, unlike GetResponseAndRequest; the request object is
        /// dropped.
        /// </summary>
        public static WebResponse GetResponseWithHeaders(Uri uri, NameValueCollection fields, NameValueCollection headers, NameValueCollection cookies, ClientConfig config, bool multipart, int timeout)
        {
            HttpWebRequest request;
            return GetResponseAndRequest(out request, uri, fields, headers, cookies, multipart, config, timeout);
        }
    }
}
