// Stand-in: small working replacement of the OpenSource.UPnP library, for running and testing this project.
namespace OpenSource.UPnP
{
    using System;
    using System.Text;

    public static class Base64
    {
        /// <summary>
        /// Decodes Base64 text and returns the decoded bytes as UTF-8 text.
        /// </summary>
        public static string Base64ToString(string base64)
        {
            return Encoding.UTF8.GetString(Convert.FromBase64String(base64));
        }
    }
}
