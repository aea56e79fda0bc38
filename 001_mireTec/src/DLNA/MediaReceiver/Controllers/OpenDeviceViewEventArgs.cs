/*
 * Event data naming the UPnP device whose view should open, optionally paired with a caller state
 * object; both properties are set only by the constructors.
 */
using System;
using System.CodeDom.Compiler;

namespace mireTec.DLNA.MediaReceiver.Controllers
{
    public class OpenDeviceViewEventArgs : EventArgs
    {
        /// <summary>
        /// Sets Device directly rather than chaining, so UserState keeps its default of null.
        /// </summary>
        public OpenDeviceViewEventArgs(OpenSource.UPnP.UPnPDevice device)
        {
            Device = device;
        }

        public OpenDeviceViewEventArgs(OpenSource.UPnP.UPnPDevice device, object userState)
        {
            Device = device;
            UserState = userState;
        }

        public OpenSource.UPnP.UPnPDevice Device { get; private set; }

        public object UserState { get; private set; }
    }
}
