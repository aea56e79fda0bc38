namespace mireTec.Shared
{
    using System.Text;

    public static partial class Utility
    {
        /// <summary>
        /// A licence key as shown to the user: capitals, in groups of five joined by dashes.
        /// </summary>
        public static string FormatLicenseKey(string licenseKey)
        {
            string key = (licenseKey ?? string.Empty).ToUpperInvariant().Replace("-", "").Replace(" ", "");
            var formatted = new StringBuilder();

            for (int i = 0; i < key.Length; i++)
            {
                if (i > 0 && i % 5 == 0)
                {
                    formatted.Append('-');
                }

                formatted.Append(key[i]);
            }

            return formatted.ToString();
        }
    }
}
