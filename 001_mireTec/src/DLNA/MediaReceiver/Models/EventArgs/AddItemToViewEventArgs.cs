using mireTec.DLNA.MediaReceiver.Models.LegacyEntities;

namespace mireTec.DLNA.MediaReceiver.Models.EventArgs
{
    /// <summary>
    /// Event data for a media item to show in the current view.
    /// </summary>
    public class AddItemToViewEventArgs : System.EventArgs
    {
        public AddItemToViewEventArgs(AVItem item, object userState)
        {
            Item = item;
            UserState = userState;
        }

        public AVItem Item { get; private set; }

        public object UserState { get; private set; }
    }
}
