// Stand-in DLNA media server on 127.0.0.1, for running and testing this project.
// HTTP side: device description, icon, SCPDs, SOAP control and plain GET of the media files.
namespace MediaServer
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Drawing.Imaging;
    using System.IO;
    using System.Linq;
    using System.Net;
    using System.Text;
    using System.Threading;
    using System.Xml.Linq;

    internal class Server
    {
        private static readonly XNamespace SoapNs = "http://schemas.xmlsoap.org/soap/envelope/";

        private readonly HttpListener listener = new HttpListener();

        private readonly Descriptions descriptions;

        private readonly ContentDirectory contentDirectory;

        private readonly ConnectionManager connectionManager = new ConnectionManager();

        private readonly byte[] icon;

        public Server(string folder, int port, string friendlyName)
        {
            this.BaseURL = "http://127.0.0.1:" + port + "/";
            this.descriptions = new Descriptions(friendlyName, Path.GetFullPath(folder));
            this.contentDirectory = new ContentDirectory(folder, this.BaseURL + "media/");
            this.icon = MakeIcon();
            this.listener.Prefixes.Add(this.BaseURL);
        }

        public string BaseURL { get; private set; }

        public string DescriptionURL
        {
            get { return this.BaseURL + "description.xml"; }
        }

        public void Start()
        {
            this.listener.Start();
            Thread thread = new Thread(this.Listen) { Name = "MediaServer", IsBackground = true };
            thread.Start();
        }

        public void Stop()
        {
            this.listener.Stop();
        }

        private static byte[] MakeIcon()
        {
            using (Bitmap bitmap = new Bitmap(32, 32))
            using (Graphics graphics = Graphics.FromImage(bitmap))
            using (MemoryStream stream = new MemoryStream())
            {
                graphics.Clear(Color.SteelBlue);
                graphics.FillPolygon(Brushes.White, new[] { new Point(11, 8), new Point(11, 24), new Point(24, 16) });
                bitmap.Save(stream, ImageFormat.Png);
                return stream.ToArray();
            }
        }

        private static void Write(HttpListenerResponse response, int status, string contentType, byte[] data)
        {
            response.StatusCode = status;
            response.ContentType = contentType;
            response.ContentLength64 = data.Length;
            response.OutputStream.Write(data, 0, data.Length);
        }

        private static void WriteXml(HttpListenerResponse response, int status, XDocument document)
        {
            Write(response, status, "text/xml; charset=\"utf-8\"", Encoding.UTF8.GetBytes(document.Declaration + document.ToString(SaveOptions.DisableFormatting)));
        }

        private void Listen()
        {
            while (this.listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = this.listener.GetContext();
                }
                catch (Exception)
                {
                    break;
                }

                ThreadPool.QueueUserWorkItem(this.Handle, context);
            }
        }

        private void Handle(object state)
        {
            HttpListenerContext context = (HttpListenerContext)state;
            HttpListenerRequest request = context.Request;
            HttpListenerResponse response = context.Response;
            string path = request.RawUrl.Split('?')[0];
            try
            {
                if (request.HttpMethod == "GET" && path == "/description.xml")
                {
                    WriteXml(response, 200, this.descriptions.Device());
                }
                else if (request.HttpMethod == "GET" && path == "/icon.png")
                {
                    Write(response, 200, "image/png", this.icon);
                }
                else if (request.HttpMethod == "GET" && path == "/ContentDirectory.xml")
                {
                    WriteXml(response, 200, Descriptions.ContentDirectoryScpd());
                }
                else if (request.HttpMethod == "GET" && path == "/ConnectionManager.xml")
                {
                    WriteXml(response, 200, Descriptions.ConnectionManagerScpd());
                }
                else if (request.HttpMethod == "POST" && path == "/ContentDirectory/control")
                {
                    this.Control(context, Descriptions.ContentDirectoryType, this.contentDirectory.Invoke);
                }
                else if (request.HttpMethod == "POST" && path == "/ConnectionManager/control")
                {
                    this.Control(context, Descriptions.ConnectionManagerType, this.connectionManager.Invoke);
                }
                else if (request.HttpMethod == "GET" && path.StartsWith("/media/", StringComparison.Ordinal))
                {
                    this.SendFile(response, Uri.UnescapeDataString(path.Substring("/media/".Length)));
                }
                else
                {
                    Write(response, 404, "text/plain", Encoding.UTF8.GetBytes("Not found"));
                }
            }
            catch (Exception ex)
            {
                Console.Error.WriteLine("{0} {1}: {2}", request.HttpMethod, path, ex.Message);
            }
            finally
            {
                try
                {
                    response.Close();
                }
                catch (Exception)
                {
                }
            }
        }

        /// <summary>
        /// The action is read from the first child element of the SOAP Body, and the SOAPACTION
        /// header is never read; under the UPnP control protocol, a client also names the service
        /// type and action in that header. Each child of the call becomes an argument keyed by its
        /// local name.
        /// </summary>
        private void Control(HttpListenerContext context, string serviceType, Func<string, Dictionary<string, string>, List<KeyValuePair<string, string>>> invoke)
        {
            XDocument document = XDocument.Load(context.Request.InputStream);
            XElement call = document.Root.Element(SoapNs + "Body").Elements().First();
            string action = call.Name.LocalName;
            Dictionary<string, string> arguments = call.Elements().ToDictionary(e => e.Name.LocalName, e => e.Value);

            XNamespace u = serviceType;
            XElement body;
            int status = 200;
            try
            {
                List<KeyValuePair<string, string>> outputs = invoke(action, arguments);
                body = new XElement(
                    u + (action + "Response"),
                    new XAttribute(XNamespace.Xmlns + "u", serviceType),
                    outputs.Select(o => new XElement(o.Key, o.Value)));
            }
            catch (UPnPFault fault)
            {
                status = 500;
                XNamespace control = "urn:schemas-upnp-org:control-1-0";
                body = new XElement(
                    SoapNs + "Fault",
                    new XElement("faultcode", "s:Client"),
                    new XElement("faultstring", "UPnPError"),
                    new XElement(
                        "detail",
                        new XElement(
                            control + "UPnPError",
                            new XElement(control + "errorCode", fault.Code),
                            new XElement(control + "errorDescription", fault.Message))));
            }

            XDocument answer = new XDocument(
                new XDeclaration("1.0", "utf-8", null),
                new XElement(
                    SoapNs + "Envelope",
                    new XAttribute(XNamespace.Xmlns + "s", SoapNs),
                    new XAttribute(SoapNs + "encodingStyle", "http://schemas.xmlsoap.org/soap/encoding/"),
                    new XElement(SoapNs + "Body", body)));
            WriteXml(context.Response, status, answer);
        }

        /// <summary>
        /// Any Range header is ignored, so the whole file is always sent with status 200. The HTTP
        /// standard lets a server answer a Range request with 206 Partial Content instead.
        /// </summary>
        private void SendFile(HttpListenerResponse response, string objectID)
        {
            string file = this.contentDirectory.FindFile(objectID);
            if (file == null)
            {
                Write(response, 404, "text/plain", Encoding.UTF8.GetBytes("Not found"));
                return;
            }

            using (FileStream stream = new FileStream(file, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            {
                response.StatusCode = 200;
                response.ContentType = ContentDirectory.MimeType(file);
                response.ContentLength64 = stream.Length;
                stream.CopyTo(response.OutputStream, 65536);
            }
        }
    }
}
