// Stand-in of the external-IP look-up, for running and testing this project: a plain HTTP GET
// answered with the caller's address as text.
namespace CloudService
{
    using System;
    using System.Net;
    using System.Text;

    internal class ExternalIPLookup
    {
        private readonly HttpListener _listener = new HttpListener();

        public ExternalIPLookup(string prefix)
        {
            _listener.Prefixes.Add(prefix);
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

            byte[] body = Encoding.ASCII.GetBytes(context.Request.RemoteEndPoint.Address.ToString());
            context.Response.ContentType = "text/plain";
            context.Response.ContentLength64 = body.Length;
            context.Response.OutputStream.Write(body, 0, body.Length);
            context.Response.Close();
        }
    }
}
