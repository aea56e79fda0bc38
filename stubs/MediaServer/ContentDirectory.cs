// Stand-in DLNA media server on 127.0.0.1, for running and testing this project.
// ContentDirectory over one folder: object "0" is the folder, subfolders are storage folders,
// video files are video items (with their date and, read by ffprobe, their duration); other
// object IDs are the relative paths with '/' separators.
namespace MediaServer
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.IO;
    using System.Linq;
    using System.Xml.Linq;

    internal class ContentDirectory
    {
        /// <summary>
        /// SystemUpdateID is fixed at 1 here, and both Browse and GetSystemUpdateID report it,
        /// whereas under ContentDirectory:1 it changes whenever the content changes; so a control
        /// point that caches by this ID sees no change when files are added or removed.
        /// </summary>
        private const uint UpdateID = 1;

        private static readonly XNamespace DidlNs = "urn:schemas-upnp-org:metadata-1-0/DIDL-Lite/";

        private static readonly XNamespace DcNs = "http://purl.org/dc/elements/1.1/";

        private static readonly XNamespace UpnpNs = "urn:schemas-upnp-org:metadata-1-0/upnp/";

        private static readonly Dictionary<string, string> VideoTypes = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
        {
            { ".mpg", "video/mpeg" },
            { ".mpeg", "video/mpeg" },
            { ".ts", "video/mp2t" },
            { ".wtv", "video/x-ms-wtv" },
            { ".dvr-ms", "video/x-ms-dvr" },
            { ".mp4", "video/mp4" },
            { ".avi", "video/x-msvideo" },
            { ".wmv", "video/x-ms-wmv" },
            { ".mkv", "video/x-matroska" },
        };

        private readonly string root;

        private readonly string mediaURL;

        public ContentDirectory(string folder, string mediaURL)
        {
            this.root = Path.GetFullPath(folder).TrimEnd(Path.DirectorySeparatorChar);
            this.mediaURL = mediaURL;
        }

        public static string SourceProtocolInfo
        {
            get { return string.Join(",", VideoTypes.Values.Distinct().Select(mime => "http-get:*:" + mime + ":*")); }
        }

        public static string MimeType(string file)
        {
            string mime;
            return VideoTypes.TryGetValue(Path.GetExtension(file), out mime) ? mime : "application/octet-stream";
        }

        /// <summary>
        /// Returns the full path of the video file with the given object ID, or null.
        /// </summary>
        public string FindFile(string objectID)
        {
            string path = this.Resolve(objectID);
            return path != null && File.Exists(path) ? path : null;
        }

        public List<KeyValuePair<string, string>> Invoke(string action, Dictionary<string, string> arguments)
        {
            List<KeyValuePair<string, string>> outputs = new List<KeyValuePair<string, string>>();
            switch (action)
            {
                case "Browse":
                    this.Browse(arguments, outputs);
                    break;
                case "GetSearchCapabilities":
                    outputs.Add(Output("SearchCaps", string.Empty));
                    break;
                case "GetSortCapabilities":
                    outputs.Add(Output("SortCaps", string.Empty));
                    break;
                case "GetSystemUpdateID":
                    outputs.Add(Output("Id", UpdateID.ToString(CultureInfo.InvariantCulture)));
                    break;
                default:
                    throw new UPnPFault(401, "Invalid Action");
            }

            return outputs;
        }

        private static KeyValuePair<string, string> Output(string name, string value)
        {
            return new KeyValuePair<string, string>(name, value);
        }

        private static string Argument(Dictionary<string, string> arguments, string name)
        {
            string value;
            if (!arguments.TryGetValue(name, out value))
            {
                throw new UPnPFault(402, "Invalid Args");
            }

            return value.Trim();
        }

        private static uint NumberArgument(Dictionary<string, string> arguments, string name)
        {
            uint value;
            if (!uint.TryParse(Argument(arguments, name), NumberStyles.None, CultureInfo.InvariantCulture, out value))
            {
                throw new UPnPFault(402, "Invalid Args");
            }

            return value;
        }

        private void Browse(Dictionary<string, string> arguments, List<KeyValuePair<string, string>> outputs)
        {
            // Only ObjectID, BrowseFlag, StartingIndex and RequestedCount are read. Filter and
            // SortCriteria are ignored, unlike ContentDirectory:1, which applies both: every entry
            // carries all the properties Entry builds, and children keep the order Children gives
            // them.
            string objectID = Argument(arguments, "ObjectID");
            string browseFlag = Argument(arguments, "BrowseFlag");
            uint startingIndex = NumberArgument(arguments, "StartingIndex");
            uint requestedCount = NumberArgument(arguments, "RequestedCount");

            string path = this.Resolve(objectID);
            if (path == null)
            {
                throw new UPnPFault(701, "No such object");
            }

            List<string> matches;
            if (browseFlag == "BrowseMetadata")
            {
                matches = new List<string> { path };
            }
            else if (browseFlag == "BrowseDirectChildren")
            {
                matches = this.Children(path);
            }
            else
            {
                throw new UPnPFault(402, "Invalid Args");
            }

            IEnumerable<string> page = matches.Skip((int)Math.Min(startingIndex, int.MaxValue));
            if (requestedCount > 0)
            {
                page = page.Take((int)Math.Min(requestedCount, int.MaxValue));
            }

            XElement didl = new XElement(
                DidlNs + "DIDL-Lite",
                new XAttribute(XNamespace.Xmlns + "dc", DcNs),
                new XAttribute(XNamespace.Xmlns + "upnp", UpnpNs),
                page.Select(this.Entry));

            outputs.Add(Output("Result", didl.ToString(SaveOptions.DisableFormatting)));
            outputs.Add(Output("NumberReturned", didl.Elements().Count().ToString(CultureInfo.InvariantCulture)));
            outputs.Add(Output("TotalMatches", matches.Count.ToString(CultureInfo.InvariantCulture)));
            outputs.Add(Output("UpdateID", UpdateID.ToString(CultureInfo.InvariantCulture)));
        }

        private XElement Entry(string path)
        {
            string id = this.ObjectID(path);
            string parentID = path == this.root ? "-1" : this.ObjectID(Path.GetDirectoryName(path));
            if (Directory.Exists(path))
            {
                return new XElement(
                    DidlNs + "container",
                    new XAttribute("id", id),
                    new XAttribute("parentID", parentID),
                    new XAttribute("restricted", "1"),
                    new XAttribute("searchable", "0"),
                    new XAttribute("childCount", this.Children(path).Count),
                    new XElement(DcNs + "title", Path.GetFileName(path)),
                    new XElement(UpnpNs + "class", "object.container.storageFolder"));
            }

            string url = this.mediaURL + string.Join("/", id.Split('/').Select(Uri.EscapeDataString));
            return new XElement(
                DidlNs + "item",
                new XAttribute("id", id),
                new XAttribute("parentID", parentID),
                new XAttribute("restricted", "1"),
                new XElement(DcNs + "title", Path.GetFileNameWithoutExtension(path)),
                new XElement(UpnpNs + "class", "object.item.videoItem"),
                new XElement(DcNs + "date", File.GetLastWriteTime(path).ToString("yyyy-MM-dd", CultureInfo.InvariantCulture)),
                new XElement(
                    DidlNs + "res",
                    Duration(path),
                    new XAttribute("size", new FileInfo(path).Length),
                    new XAttribute("protocolInfo", "http-get:*:" + MimeType(path) + ":*"),
                    url));
        }

        /// <summary>
        /// The res duration attribute (H:MM:SS.FFF) as ffprobe reads it from the file, or null
        /// when ffprobe can't tell.
        /// </summary>
        private static XAttribute Duration(string path)
        {
            TimeSpan? length = Ffprobe.Duration(path);
            if (length == null)
            {
                return null;
            }

            TimeSpan duration = TimeSpan.FromSeconds(Math.Round(length.Value.TotalSeconds, 3));
            return new XAttribute("duration", string.Format(CultureInfo.InvariantCulture, "{0}:{1:00}:{2:00}.{3:000}", (int)duration.TotalHours, duration.Minutes, duration.Seconds, duration.Milliseconds));
        }

        /// <summary>
        /// Subfolders first, then video files, each sorted by name; an item has no children.
        /// </summary>
        private List<string> Children(string path)
        {
            List<string> children = new List<string>();
            if (Directory.Exists(path))
            {
                children.AddRange(Directory.GetDirectories(path).OrderBy(p => p, StringComparer.OrdinalIgnoreCase));
                children.AddRange(Directory.GetFiles(path).Where(p => VideoTypes.ContainsKey(Path.GetExtension(p))).OrderBy(p => p, StringComparer.OrdinalIgnoreCase));
            }

            return children;
        }

        private string ObjectID(string path)
        {
            return path == this.root ? "0" : path.Substring(this.root.Length + 1).Replace(Path.DirectorySeparatorChar, '/');
        }

        /// <summary>
        /// Returns the full path of a folder or video file inside the served folder, or null.
        /// </summary>
        private string Resolve(string objectID)
        {
            if (objectID == "0")
            {
                return this.root;
            }

            if (string.IsNullOrEmpty(objectID))
            {
                return null;
            }

            string path = Path.GetFullPath(Path.Combine(this.root, objectID.Replace('/', Path.DirectorySeparatorChar)));
            if (!path.StartsWith(this.root + Path.DirectorySeparatorChar, StringComparison.Ordinal))
            {
                return null;
            }

            if (Directory.Exists(path) || (File.Exists(path) && VideoTypes.ContainsKey(Path.GetExtension(path))))
            {
                return path.TrimEnd(Path.DirectorySeparatorChar);
            }

            return null;
        }
    }
}
