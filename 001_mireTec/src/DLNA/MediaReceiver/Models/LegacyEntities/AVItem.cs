using System;
using System.Globalization;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using OpenSource.UPnP;

namespace mireTec.DLNA.MediaReceiver.Models.LegacyEntities
{
    /// <summary>
    /// A media item of a media server, played from its first res element that has an address. The
    /// playback address can be replaced (a local file, another host or extension) and reset to the
    /// res address again.
    /// </summary>
    public class AVItem : AVItemBase
    {
        /// <summary>
        /// Hulu episodes (served through PlayOn) are titled "s2e5: Title" or "s2e5 - Title".
        /// </summary>
        private static readonly Regex HuluTitle = new Regex(@"^s(\d+)e(\d+)\s*[:-]\s*(.+)$", RegexOptions.IgnoreCase);

        private static readonly AVItemBase EmptyItem = new AVItemEmpty();

        private Uri _playbackUri;
        private TimeSpan _startPosition;
        private string _showTitle;
        private string _episodeTitle;
        private string _showSeasonID;

        /// <summary>
        /// Gets the entry that stands first in a listing with nothing in it.
        /// </summary>
        public static AVItemBase Empty
        {
            get { return EmptyItem; }
        }

        public override bool IsCollection
        {
            get { return false; }
        }

        public override bool IsDevice
        {
            get { return false; }
        }

        public bool IsVideo
        {
            get { return Class != null && Class.StartsWith("object.item.videoItem", StringComparison.Ordinal); }
        }

        /// <summary>
        /// Gets the address to play: the replaced one if set, else the res address (null without res).
        /// </summary>
        public Uri PlaybackUri
        {
            get
            {
                if (_playbackUri != null)
                {
                    return _playbackUri;
                }

                ResElement res = PlaybackRes;
                return res == null ? null : res.Value;
            }
        }

        public string PlaybackMimeType
        {
            get
            {
                ResElement res = PlaybackRes;
                return res == null ? null : res.MimeType;
            }
        }

        /// <summary>
        /// Gets the size in bytes, 0 when the res does not tell it.
        /// </summary>
        public ulong Size
        {
            get
            {
                ResElement res = PlaybackRes;
                return res == null ? 0 : res.Size;
            }
        }

        /// <summary>
        /// Gets the length, TimeSpan.MinValue when the res does not tell it.
        /// </summary>
        public TimeSpan Duration
        {
            get
            {
                ResElement res = PlaybackRes;
                return res == null || res.Duration == TimeSpan.Zero ? TimeSpan.MinValue : res.Duration;
            }
        }

        /// <summary>
        /// Gets an id made from the device and the item id, the same each time the item is listed.
        /// </summary>
        public Guid Guid
        {
            get
            {
                string key = (Device == null ? string.Empty : Device.UniqueDeviceName) + "|" + Id;
                using (MD5 md5 = MD5.Create())
                {
                    return new Guid(md5.ComputeHash(Encoding.UTF8.GetBytes(key)));
                }
            }
        }

        /// <summary>
        /// Gets or sets where playback starts.
        /// </summary>
        public TimeSpan StartPosition
        {
            get { return _startPosition; }
            set { if (_startPosition != value) { _startPosition = value; OnPropertyChanged("StartPosition"); } }
        }

        public string ShowTitle
        {
            get { return _showTitle; }
            protected internal set { if (_showTitle != value) { _showTitle = value; OnPropertyChanged("ShowTitle"); } }
        }

        public string EpisodeTitle
        {
            get { return _episodeTitle; }
            protected internal set { if (_episodeTitle != value) { _episodeTitle = value; OnPropertyChanged("EpisodeTitle"); } }
        }

        /// <summary>
        /// Gets the season, for example "S01".
        /// </summary>
        public string ShowSeasonID
        {
            get { return _showSeasonID; }
            protected internal set { if (_showSeasonID != value) { _showSeasonID = value; OnPropertyChanged("ShowSeasonID"); } }
        }

        private ResElement PlaybackRes
        {
            get { return ResList.FirstOrDefault(res => res.Value != null); }
        }

        /// <summary>
        /// Reads a DIDL-Lite item element of the given device.
        /// </summary>
        public static AVItem Parse(XElement element, UPnPDevice device)
        {
            AVItem item = new AVItem { Device = device };

            foreach (XAttribute attribute in element.Attributes())
            {
                item.ParseAttribute(attribute.Name.LocalName, attribute.Value);
            }

            foreach (XElement child in element.Elements())
            {
                item.ParseElement(child);
            }

            return item;
        }

        /// <summary>
        /// Fills the show and episode titles: a Hulu title gives the season and the episode title,
        /// any other title is the show title. Returns the same item.
        /// </summary>
        public static AVItem HuluProcessing(AVItem item, MediaServerModel model)
        {
            Match match = HuluTitle.Match(item.Title ?? string.Empty);
            if (match.Success)
            {
                item.ShowSeasonID = string.Format(CultureInfo.InvariantCulture, "S{0:00}", int.Parse(match.Groups[1].Value, CultureInfo.InvariantCulture));
                item.EpisodeTitle = match.Groups[3].Value;
            }
            else
            {
                item.ShowTitle = item.Title;
            }

            return item;
        }

        /// <summary>
        /// Puts the given address in place of a loopback host (127.0.0.1, localhost) in the playback
        /// address, so that a player elsewhere reaches the server.
        /// </summary>
        public static void ReplaceLoopbackAddress(AVItem item, string address)
        {
            Uri uri = item.PlaybackUri;
            if (uri != null && uri.IsLoopback && !uri.IsFile)
            {
                item.SetPlaybackUri(new UriBuilder(uri) { Host = address }.Uri);
            }
        }

        /// <summary>
        /// Asks for the same media with another extension, for example ".wmv", which a transcoding
        /// server (PlayOn) serves in that format.
        /// </summary>
        public static void ReplaceExtension(AVItem item, string extension)
        {
            UriBuilder builder = new UriBuilder(item.PlaybackUri);
            builder.Path = System.IO.Path.ChangeExtension(builder.Path, extension);
            item.SetPlaybackUri(builder.Uri);
        }

        /// <summary>
        /// Plays the item from a local file, such as its download.
        /// </summary>
        public static void ReplacePlaybackUri(AVItem item, string filePath)
        {
            item.SetPlaybackUri(new Uri(filePath));
        }

        /// <summary>
        /// Plays the item from its res address again.
        /// </summary>
        public static void ResetPlaybackUri(AVItem item)
        {
            item.SetPlaybackUri(null);
        }

        private void SetPlaybackUri(Uri uri)
        {
            _playbackUri = uri;
            OnPropertyChanged("PlaybackUri");
        }
    }
}
