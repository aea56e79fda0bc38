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

        /// <summary>
        /// Trace messages marking the start and the end of a method.
        /// </summary>
        public const string Enter = "enter.";
        public const string Exit = "exit.";

        /// <summary>
        /// The progress text shown while the media is handed to the player.
        /// </summary>
        public const string PlaybackStarting = "Starting playback...";

        /// <summary>
        /// How often the playback monitor reads the transport, in milliseconds.
        /// </summary>
        public const int PlaybackMonitorInterval = 1000;

        /// <summary>
        /// How long stopping the playback monitor waits for its thread, in milliseconds.
        /// </summary>
        public const int PlaybackMonitorCleanupJoinInMs = 5000;
    }
}
