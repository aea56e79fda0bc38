namespace mireTec.Shared
{
    using System;
    using System.Net;

    public static partial class Utility
    {
        public const string DefaultZipCodeByIPLookup = "http://127.0.0.1:52200/zip";

        /// <summary>
        /// The ZIP code of this machine's external address, asked of the look-up service named by
        /// the ZipCodeByIPLookup setting, which answers the caller's ZIP code as plain text; an
        /// empty string when the look-up cannot be reached or knows none.
        /// </summary>
        public static string GetZipCodeByIP()
        {
            try
            {
                using (var client = new WebClient())
                {
                    return client.DownloadString(GetSetting("ZipCodeByIPLookup") ?? DefaultZipCodeByIPLookup).Trim();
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
