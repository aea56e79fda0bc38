using System;
using System.Net;

namespace mireTec.Shared
{
    /// <summary>
    /// The address this machine is seen at from outside, asked of the look-up service named by the
    /// ExternalIPAddressLookup setting, which answers with the caller's address as plain text.
    /// </summary>
    public static class MyIPAddress
    {
        public const string DefaultLookupAddress = "http://127.0.0.1:52200/ip";

        /// <summary>
        /// The address as text, or an empty string when the look-up cannot be reached; callers
        /// check it with IPAddress.TryParse.
        /// </summary>
        public static string GetExternalIPAddress()
        {
            try
            {
                using (var client = new WebClient())
                {
                    return client.DownloadString(Utility.GetSetting("ExternalIPAddressLookup") ?? DefaultLookupAddress).Trim();
                }
            }
            catch (Exception ex)
            {
                Logger.TraceErr(ex);
                return string.Empty;
            }
        }
    }
}
