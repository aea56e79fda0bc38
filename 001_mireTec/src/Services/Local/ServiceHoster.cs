using System;
using System.ServiceModel;
using System.ServiceModel.Channels;
using mireTec.Shared;

namespace mireTec.Services.Local
{
    /// <summary>
    /// Hosts TService under the contract TContract at net.tcp://127.0.0.1:port/ServiceName, the
    /// port from the NotificationServicePort setting. Binary messages over TCP carry the duplex
    /// sessions the local contracts ask for; Mono's NetTcpBinding would leave a transaction open on
    /// the calling thread, which the data model's connections then join.
    /// </summary>
    public abstract class ServiceHoster<TContract, TService>
    {
        ServiceHost _host;

        protected abstract string ServiceName { get; }

        public Uri Address
        {
            get { return new Uri(string.Format("net.tcp://127.0.0.1:{0}/{1}", Utility.GetSetting("NotificationServicePort") ?? "52290", ServiceName)); }
        }

        public Binding Binding
        {
            get { return new CustomBinding(new BinaryMessageEncodingBindingElement(), new TcpTransportBindingElement()); }
        }

        public void Open()
        {
            _host = new ServiceHost(typeof(TService));
            _host.AddServiceEndpoint(typeof(TContract), Binding, Address);
            _host.Open();
        }

        public void Close()
        {
            if (_host != null)
            {
                _host.Close();
                _host = null;
            }
        }
    }
}
