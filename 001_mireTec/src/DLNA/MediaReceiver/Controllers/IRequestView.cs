using System;

namespace mireTec.DLNA.MediaReceiver.Controllers
{
    /// <summary>
    /// Interface for all controllers who are able to switch to and listen for views
    /// </summary>
    public interface IRequestView
    {
        /// <summary>
        /// EventHandler to request a View switch
        /// </summary>
        event EventHandler<RequestViewEventArgs> ViewRequested;
    }
}
