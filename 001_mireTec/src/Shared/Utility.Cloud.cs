namespace mireTec.Shared
{
    using System.Net;

    public static partial class Utility
    {
        /// <summary>
        /// True when the external-address look-up (MyIPAddress) answers with an address. The
        /// Windows network list (NetworkList) is not used: creating it aborts the Mono runtime.
        /// </summary>
        public static bool IsConnectedToInternet()
        {
            IPAddress address;
            return IPAddress.TryParse(MyIPAddress.GetExternalIPAddress(), out address);
        }
    }
}
