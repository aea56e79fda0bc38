namespace mireTec.DLNA.MediaReceiver.Models.EventArgs
{
    /// <summary>
    /// Event data for the end of one listing's entries.
    /// </summary>
    public class AddingItemsCompleteEventArgs : System.EventArgs
    {
        public AddingItemsCompleteEventArgs(object userState)
        {
            UserState = userState;
        }

        public object UserState { get; private set; }
    }
}
