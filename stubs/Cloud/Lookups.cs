// Stand-in of the external-IP and ZIP-by-IP look-ups and of the NDFD conditions icons, for running
// and testing this project: plain HTTP GETs. ip/ answers the caller's address; zip/ answers the ZIP code of the caller's address from the data
// folder's zipbyip.txt (lines "<address> <zip>"), or 404 when it lists none; weather/icons/<name>
// answers a blank placeholder image whatever the name.
namespace CloudService
{
    using System;
    using System.Drawing;
    using System.Drawing.Imaging;
    using System.IO;
    using System.Linq;
    using System.Net;
    using System.Text;

    internal class Lookups
    {
        private readonly HttpListener _listener = new HttpListener();
        private readonly string _zipByIPFile;
        private readonly byte[] _blankIcon;

        public Lookups(string dataFolder, string baseAddress)
        {
            _zipByIPFile = Path.Combine(dataFolder, "zipbyip.txt");
            _listener.Prefixes.Add(baseAddress + "ip/");
            _listener.Prefixes.Add(baseAddress + "zip/");
            _listener.Prefixes.Add(baseAddress + "weather/icons/");

            using (var icon = new Bitmap(55, 58))
            using (var graphics = Graphics.FromImage(icon))
            using (var stream = new MemoryStream())
            {
                graphics.Clear(Color.White);
                icon.Save(stream, ImageFormat.Png);
                _blankIcon = stream.ToArray();
            }
        }

        public void Start()
        {
            _listener.Start();
            _listener.BeginGetContext(OnRequest, null);
        }

        public void Stop()
        {
            _listener.Close();
        }

        private void OnRequest(IAsyncResult result)
        {
            HttpListenerContext context;
            try
            {
                context = _listener.EndGetContext(result);
            }
            catch (Exception)
            {
                // The listener has been stopped.
                return;
            }

            _listener.BeginGetContext(OnRequest, null);

            byte[] body;
            if (context.Request.Url.AbsolutePath.StartsWith("/weather/icons/", StringComparison.Ordinal))
            {
                context.Response.ContentType = "image/png";
                body = _blankIcon;
            }
            else if (context.Request.Url.AbsolutePath.StartsWith("/ip", StringComparison.Ordinal))
            {
                context.Response.ContentType = "text/plain";
                body = Encoding.ASCII.GetBytes(context.Request.RemoteEndPoint.Address.ToString());
            }
            else
            {
                string caller = context.Request.RemoteEndPoint.Address.ToString();
                string zip = File.Exists(_zipByIPFile)
                    ? File.ReadAllLines(_zipByIPFile)
                        .Select(line => line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries))
                        .Where(fields => fields.Length == 2 && fields[0] == caller)
                        .Select(fields => fields[1])
                        .FirstOrDefault()
                    : null;
                if (zip == null)
                {
                    context.Response.StatusCode = 404;
                    zip = string.Empty;
                }

                context.Response.ContentType = "text/plain";
                body = Encoding.ASCII.GetBytes(zip);
            }

            context.Response.ContentLength64 = body.Length;
            context.Response.OutputStream.Write(body, 0, body.Length);
            context.Response.Close();
        }
    }
}
