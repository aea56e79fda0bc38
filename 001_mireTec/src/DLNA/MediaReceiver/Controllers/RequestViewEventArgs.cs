/*
 * Event data asking for a view of an untyped item, with caller state; both values are fixed by the
 * constructor.
 */
using System;

namespace mireTec.DLNA.MediaReceiver.Controllers
{
    public class RequestViewEventArgs : EventArgs
    {
        public RequestViewEventArgs(object item, object userState) {
            Item = item;
            UserState = userState;
        }

        public object Item { get; private set; }
        public object UserState { get; private set; }
    }
}
