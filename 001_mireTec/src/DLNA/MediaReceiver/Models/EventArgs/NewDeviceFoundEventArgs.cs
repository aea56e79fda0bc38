using OpenSource.UPnP;

namespace mireTec.DLNA.MediaReceiver.Models.EventArgs
{
    /// <summary>
    /// Event data for a media server found by the control point.
    /// </summary>
    public class NewDeviceFoundEventArgs : System.EventArgs
    {
        public NewDeviceFoundEventArgs(UPnPDevice device)
        {
            Device = device;
        }

        public UPnPDevice Device { get; private set; }
    }
}
