namespace mireTec.DLNA.MediaReceiver.Models.EventArgs
{
    /// <summary>
    /// Event data carrying a Browse reply (DIDL-Lite text) before it is parsed.
    /// </summary>
    public class BrowseResultsReceivedEventArgs : System.EventArgs
    {
        public BrowseResultsReceivedEventArgs(string browseResults, object userState)
        {
            BrowseResults = browseResults;
            UserState = userState;
        }

        public string BrowseResults { get; private set; }

        public object UserState { get; private set; }
    }
}
