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
    }
}
