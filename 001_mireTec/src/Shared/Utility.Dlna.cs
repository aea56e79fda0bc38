namespace mireTec.Shared
{
    using System;
    using System.Diagnostics;
    using System.Drawing;
    using System.IO;
    using System.Linq;
    using System.Net;
    using System.Reflection;
    using System.Xml.Linq;
    using OpenSource.UPnP;
    using mireTec.DLNA.MediaReceiver.Models;
    using mireTec.DLNA.MediaReceiver.Models.LegacyEntities;

    /// <summary>
    /// Helpers of the DLNA media receiver: media folders, images, timing and item paths.
    /// </summary>
    public static partial class Utility
    {
        /// <summary>
        /// The folder for media fetched for playback (buffered and converted files), created when
        /// missing.
        /// </summary>
        public static DirectoryInfo MediaTemporaryFolder
        {
            get { return Directory.CreateDirectory(Path.Combine(TemporaryStoragePath, "Media")); }
        }

        /// <summary>
        /// The default folder of the buffering action, created when missing.
        /// </summary>
        public static DirectoryInfo MediaBufferingFolder
        {
            get { return Directory.CreateDirectory(Path.Combine(TemporaryStoragePath, "Buffering")); }
        }

        /// <summary>
        /// Fetches an image (http or file address); null when it cannot be fetched or read.
        /// </summary>
        public static Bitmap GetImageFromUri(string uri)
        {
            try
            {
                using (WebClient client = new WebClient())
                using (MemoryStream stream = new MemoryStream(client.DownloadData(uri)))
                using (Bitmap image = new Bitmap(stream))
                {
                    // A copy, as a Bitmap read from a stream needs the stream as long as it lives.
                    return new Bitmap(image);
                }
            }
            catch (Exception ex)
            {
                Logger.TraceWarn("Could not get image from {0}: {1}", uri, ex.Message);
                return null;
            }
        }

        /// <summary>
        /// The part done of a total, in whole percent; 0 for a total of 0.
        /// </summary>
        public static int ComputePercent(ulong total, ulong done)
        {
            return total == 0 ? 0 : (int)(done * 100 / total);
        }

        /// <summary>
        /// The value of the element's attribute, or null when it has none of that name.
        /// </summary>
        public static string GetXElementAttribute(XElement element, string name)
        {
            XAttribute attribute = element.Attribute(name);
            return attribute == null ? null : attribute.Value;
        }

        /// <summary>
        /// Starts timing a piece of work, for Logwatch; the method, when given, is traced.
        /// </summary>
        public static Stopwatch Watch(MethodBase method)
        {
            if (method != null)
            {
                Logger.Trace0(method, "Timing started.");
            }

            return Stopwatch.StartNew();
        }

        /// <summary>
        /// Traces the time since Watch, with the calling method and the message.
        /// </summary>
        public static void Logwatch(Stopwatch stopwatch, string message)
        {
            Logwatch(new StackFrame(1).GetMethod(), stopwatch, message);
        }

        /// <summary>
        /// Traces the time since Watch, with the given method and the message.
        /// </summary>
        public static void Logwatch(MethodBase method, Stopwatch stopwatch, string message)
        {
            stopwatch.Stop();
            Logger.Trace0(method, "Elapsed time: {0}. {1}", stopwatch.Elapsed, message);
        }

        /// <summary>
        /// The device's friendly name in a path the ContentDirectoryController builds
        /// (separator, friendly name, folders, title); null for a path without names.
        /// </summary>
        public static string GetDeviceNameFromPath(string path)
        {
            return SplitItemPath(path).FirstOrDefault();
        }

        /// <summary>
        /// Finds the folder or item at the path by browsing the device from its root, one title at a
        /// time (the first entry with that title); null when the path is not there. The one found
        /// has its Path set, and an item its titles, as browsing gives it (AVItem.HuluProcessing).
        /// </summary>
        public static AVItemBase GetItemFromPath(UPnPDevice device, string path)
        {
            string[] names = SplitItemPath(path);
            AVItemBase found = new AVItemCollection { Id = "0", Device = device, Title = device.FriendlyName, Path = Path.DirectorySeparatorChar + device.FriendlyName };

            // names[0] is the device; each name after it is looked up among the children of the
            // folder found before it.
            for (int i = 1; i < names.Length && found != null; i++)
            {
                AVItemCollection folder = found as AVItemCollection;
                string name = names[i];
                found = folder == null ? null : folder.FirstOrDefault(child => child.Title == name);
            }

            if (found is AVItem)
            {
                AVItem.HuluProcessing((AVItem)found, MediaServerModel.GetInstance());
            }

            return names.Length > 1 ? found : null;
        }

        private static string[] SplitItemPath(string path)
        {
            return path.Split(new[] { Path.DirectorySeparatorChar }, StringSplitOptions.RemoveEmptyEntries);
        }
    }
}
