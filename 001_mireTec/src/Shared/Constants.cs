namespace mireTec.Shared
{
    public static class Constants
    {
        public const string ApplicationName = "tubeCore";
        public const string CompanyName = "mireTec";

        /// <summary>
        /// Working directory of a process started under another account.
        /// </summary>
        public static readonly string PROCESS_IMPERSONATION_WORKING_DIRECTORY = System.IO.Path.GetTempPath();
    }
}
