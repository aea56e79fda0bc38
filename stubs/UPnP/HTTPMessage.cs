// Stand-in: small working replacement of the OpenSource.UPnP library, for running and testing this project.
// HTTPMessage holds the User-Agent sent with every request, and the plain HTTP GET / POST used by the other classes.
namespace OpenSource.UPnP
{
    using System;
    using System.IO;
    using System.Net;
    using System.Text;

    public class HTTPMessage
    {
        private const int TimeoutMilliseconds = 15000;

        static HTTPMessage()
        {
            DefaultUserAgent = "UPnP/1.0";
        }

        /// <summary>
        /// Gets or sets the User-Agent header sent with every request.
        /// </summary>
        public static string DefaultUserAgent { get; set; }

        internal static byte[] GetBytes(Uri uri)
        {
            HttpWebRequest request = CreateRequest(uri, "GET");
            using (HttpWebResponse response = (HttpWebResponse)request.GetResponse())
            using (Stream stream = response.GetResponseStream())
            using (MemoryStream memory = new MemoryStream())
            {
                stream.CopyTo(memory);
                return memory.ToArray();
            }
        }

        internal static string GetString(Uri uri)
        {
            return Encoding.UTF8.GetString(GetBytes(uri));
        }

        /// <summary>
        /// Posts a SOAP envelope; returns the status code and the body, also for error answers.
        /// </summary>
        internal static string PostSoap(Uri uri, string soapAction, string body, out HttpStatusCode status)
        {
            HttpWebRequest request = CreateRequest(uri, "POST");
            request.ContentType = "text/xml; charset=\"utf-8\"";
            request.Headers.Add("SOAPACTION", "\"" + soapAction + "\"");
            byte[] data = Encoding.UTF8.GetBytes(body);
            request.ContentLength = data.Length;
            using (Stream stream = request.GetRequestStream())
            {
                stream.Write(data, 0, data.Length);
            }

            HttpWebResponse response;
            try
            {
                response = (HttpWebResponse)request.GetResponse();
            }
            catch (WebException ex)
            {
                response = ex.Response as HttpWebResponse;
                if (response == null)
                {
                    throw;
                }
            }

            using (response)
            using (StreamReader reader = new StreamReader(response.GetResponseStream(), Encoding.UTF8))
            {
                status = response.StatusCode;
                return reader.ReadToEnd();
            }
        }

        private static HttpWebRequest CreateRequest(Uri uri, string method)
        {
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(uri);
            request.Method = method;
            request.UserAgent = DefaultUserAgent;
            request.Timeout = TimeoutMilliseconds;
            request.ReadWriteTimeout = TimeoutMilliseconds;
            request.KeepAlive = false;
            return request;
        }
    }
}
