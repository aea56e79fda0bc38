using OpenSource.UPnP;

namespace mireTec.DLNA.MediaReceiver.Models
{
    public static class UPnPDeviceExtensions
    {
        /// <summary>
        /// The path of the device's root in the paths the ContentDirectoryController builds:
        /// the separator and the friendly name.
        /// </summary>
        public static string Path(this UPnPDevice device)
        {
            return System.IO.Path.DirectorySeparatorChar + device.FriendlyName;
        }
    }
}
