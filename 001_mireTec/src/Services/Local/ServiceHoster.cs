using System;
using System.ServiceModel;
using mireTec.Shared;

namespace mireTec.Services.Local
{
    /// <summary>
    /// Hosts TService under the contract TContract at net.tcp://127.0.0.1:port/ServiceName, the
    /// port from the NotificationServicePort setting. NetTcp carries the duplex sessions the local
    /// contracts ask for.
    /// </summary>
    public abstract class ServiceHoster<TContract, TService>
    {
        ServiceHost _host;

        protected abstract string ServiceName { get; }

        public Uri Address
        {
            get { return new Uri(string.Format("net.tcp://127.0.0.1:{0}/{1}", Utility.GetSetting("NotificationServicePort") ?? "52290", ServiceName)); }
        }

        public NetTcpBinding Binding
        {
            get { return new NetTcpBinding(SecurityMode.None); }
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
