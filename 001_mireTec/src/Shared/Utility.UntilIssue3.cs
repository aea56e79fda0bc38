// Temporary, until issue 3 is merged: the Utility members of the DLNA area that the data model's
// files need to build (issue 3 writes them). Delete this file when merging issue 3.
namespace mireTec.Shared
{
    using System;
    using System.Diagnostics;
    using System.Drawing;
    using System.Reflection;
    using mireTec.DLNA.MediaReceiver.Models.LegacyEntities;
    using OpenSource.UPnP;

    public static partial class Utility
    {
        public static AVItemBase GetItemFromPath(UPnPDevice device, string path)
        {
            throw new NotImplementedException("Utility.GetItemFromPath comes with issue 3.");
        }

        public static Bitmap GetImageFromUri(string uri)
        {
            throw new NotImplementedException("Utility.GetImageFromUri comes with issue 3.");
        }

        public static void Logwatch(MethodBase method, Stopwatch stopwatch, string message)
        {
            Logger.Trace0(method, "{0} Elapsed time: {1}.", message, stopwatch.Elapsed);
        }
    }
}
