namespace mireTec.Properties
{
    using System.Globalization;
    using System.Resources;

    /// <summary>
    /// The library's strings (Resources.resx), in the form the resource designer generates: only
    /// the members the code reads.
    /// </summary>
    public class Resources
    {
        private static ResourceManager resourceMan;

        public static ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                {
                    resourceMan = new ResourceManager("mireTec.Properties.Resources", typeof(Resources).Assembly);
                }

                return resourceMan;
            }
        }

        public static CultureInfo Culture { get; set; }

        public static string Error_TimedOut
        {
            get { return ResourceManager.GetString("Error_TimedOut", Culture); }
        }

        public static string Error_ConversionServiceNotResponding
        {
            get { return ResourceManager.GetString("Error_ConversionServiceNotResponding", Culture); }
        }

        /// <summary>
        /// The product's hidden key lists are not in Resources.resx: an absent list
        /// reads as empty, a list with no keys.
        /// </summary>
        public static string tubeCoreV1_Keys
        {
            get { return ResourceManager.GetString("tubeCoreV1_Keys", Culture) ?? string.Empty; }
        }

        public static string tubeCoreV2_Keys
        {
            get { return ResourceManager.GetString("tubeCoreV2_Keys", Culture) ?? string.Empty; }
        }
    }
}
