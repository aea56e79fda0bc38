using mireTec.DLNA.MediaReceiver.Models.LegacyEntities;

namespace mireTec.DLNA.MediaReceiver.Models.EventArgs
{
    /// <summary>
    /// Event data for download progress: the percentage done (-1 while the size is unknown) and the
    /// number of bytes written so far.
    /// </summary>
    public class DownloadEventArgs : System.EventArgs
    {
        public DownloadEventArgs(int percentComplete, ulong fileOffset, AVItem item, object userState)
        {
            PercentComplete = percentComplete;
            FileOffset = fileOffset;
            Item = item;
            UserState = userState;
        }

        public int PercentComplete { get; private set; }

        public ulong FileOffset { get; private set; }

        public AVItem Item { get; private set; }

        public object UserState { get; private set; }
    }
}
