using System;
using OpenSource.UPnP;

namespace mireTec.DLNA.MediaReceiver.Models
{
    /// <summary>
    /// PlayOn: a media server that transcodes web video (Hulu and others) for DLNA receivers.
    /// </summary>
    public static class PlayOn
    {
        /// <summary>
        /// A PlayOn server names itself PlayOn in its model name or friendly name.
        /// </summary>
        public static bool IsPlayOnDevice(UPnPDevice device)
        {
            return device != null
                   && ((device.ModelName ?? string.Empty).IndexOf("PlayOn", StringComparison.OrdinalIgnoreCase) >= 0
                       || (device.FriendlyName ?? string.Empty).IndexOf("PlayOn", StringComparison.OrdinalIgnoreCase) >= 0);
        }
    }
}
