using mireTec.DLNA.MediaReceiver.Controllers;

namespace mireTec.DLNA.MediaReceiver.Models.EventArgs
{
    /// <summary>
    /// Event data for the view about to be shown.
    /// </summary>
    public class ChangeViewEventArgs : System.EventArgs
    {
        public ChangeViewEventArgs(ViewItem viewItem)
        {
            ViewItem = viewItem;
        }

        public ViewItem ViewItem { get; private set; }
    }
}
