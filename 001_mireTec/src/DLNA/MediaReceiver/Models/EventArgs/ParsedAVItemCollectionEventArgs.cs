using mireTec.DLNA.MediaReceiver.Models.LegacyEntities;

namespace mireTec.DLNA.MediaReceiver.Models.EventArgs
{
    /// <summary>
    /// Event data for a container parsed from a DIDL-Lite listing.
    /// </summary>
    public class ParsedAVItemCollectionEventArgs : System.EventArgs
    {
        public ParsedAVItemCollectionEventArgs(AVItemCollection itemCollection)
        {
            ItemCollection = itemCollection;
        }

        public AVItemCollection ItemCollection { get; private set; }
    }
}
