using System;

namespace mireTec.DLNA.MediaReceiver.Controllers
{
    /// <summary>
    /// A view that the ContentDirectoryController serves: each ViewRequested asks it to show a device
    /// list (null item), a device, a folder, or to activate an item.
    /// </summary>
    public interface IMediaReceiverView
    {
        event EventHandler<RequestViewEventArgs> ViewRequested;
    }
}
