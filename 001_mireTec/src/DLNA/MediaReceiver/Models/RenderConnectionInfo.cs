using OpenSource.UPnP;
using mireTec.DLNA.MediaReceiver.Models.Interfaces;

namespace mireTec.DLNA.MediaReceiver.Models
{
    /// <summary>
    /// The ids a PrepareForConnection answer gives.
    /// </summary>
    internal class RenderConnectionInfo : IRenderConnectionInfo
    {
        public int ConnectionID { get; private set; }

        public int RcsID { get; private set; }

        public int AVTransportID { get; private set; }

        /// <summary>
        /// Reads the out arguments of the invoked action; a missing argument leaves its id 0.
        /// </summary>
        public static RenderConnectionInfo Parse(UPnPAction action)
        {
            RenderConnectionInfo info = new RenderConnectionInfo();

            UPnPArgument arg = action.GetArg("ConnectionID");
            if (arg != null)
            {
                info.ConnectionID = (int)arg.DataValue;
            }

            arg = action.GetArg("RcsID");
            if (arg != null)
            {
                info.RcsID = (int)arg.DataValue;
            }

            arg = action.GetArg("AVTransportID");
            if (arg != null)
            {
                info.AVTransportID = (int)arg.DataValue;
            }

            return info;
        }
    }
}
