using mireTec.DLNA.MediaReceiver.Models.LegacyEntities;

namespace mireTec.DLNA.MediaReceiver.Models.EventArgs
{
    /// <summary>
    /// Event data for a folder to show in the current view.
    /// </summary>
    public class AddContainerToViewEventArgs : System.EventArgs
    {
        public AddContainerToViewEventArgs(AVItemCollection container, object userState)
        {
            Container = container;
            UserState = userState;
        }

        public AVItemCollection Container { get; private set; }

        public object UserState { get; private set; }
    }
}
