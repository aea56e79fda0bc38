using mireTec.DLNA.MediaReceiver.Models.LegacyEntities;

namespace mireTec.DLNA.MediaReceiver.Models.EventArgs
{
    /// <summary>
    /// Event data for an item parsed from a DIDL-Lite listing.
    /// </summary>
    public class ParsedAVItemEventArgs : System.EventArgs
    {
        public ParsedAVItemEventArgs(AVItem item)
        {
            Item = item;
        }

        public AVItem Item { get; private set; }
    }
}
