namespace mireTec.Properties
{
    /// <summary>
    /// The library's message texts; only the ones the conversion launchers show.
    /// </summary>
    internal static class Resources
    {
        internal static string Error_TimedOut
        {
            get { return "Timeout."; }
        }

        internal static string Error_ConversionServiceNotResponding
        {
            get { return "Conversion service not responding."; }
        }
    }
}
