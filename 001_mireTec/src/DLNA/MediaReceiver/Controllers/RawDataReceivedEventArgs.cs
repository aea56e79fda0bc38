/*
 * Event data carrying received raw data as a string, together with caller state, both set once
 * through the constructor.
 */
using System;

namespace mireTec.DLNA.MediaReceiver.Controllers
{
    public class RawDataReceivedEventArgs : EventArgs
    {
        public RawDataReceivedEventArgs(string rawData, object userState)
        {
            RawData = rawData;
            UserState = userState;
        }

        public string RawData { get; private set; }

        public object UserState { get; private set; }
    }
}
