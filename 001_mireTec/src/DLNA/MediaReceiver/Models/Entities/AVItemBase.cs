/*
 * Holds the metadata of one media object that a UPnP server reports, and notifies listeners of
 * every change through INotifyPropertyChanged. A reader positioned on the object's XML feeds it
 * one attribute at a time through ParseAttribute and one child element at a time through
 * ParseElement. Each of those calls stores the text in the matching property, while res and desc
 * children are parsed into entries appended to ResList and DescList. Subclasses supply
 * IsCollection and IsDevice. They can also queue a deferred icon download with
 * ScheduleToGetAVItemImages, which fills IconUri and Icon only when the queued action runs.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Xml;
using mireTec.Shared;
using System.Drawing;
using System.ComponentModel;

namespace mireTec.DLNA.MediaReceiver.Models.Entities
{
    /// <summary>
    /// Every settable property follows one pattern: compare with the stored field, return early
    /// when equal, otherwise store the value and raise PropertyChanged with the property's name.
    /// Assigning the same value twice therefore raises one notification, not two. Strings compare
    /// by value here, and Uri uses its own equality operator, so an equal Uri built separately
    /// raises nothing.
    /// </summary>
    public abstract class AVItemBase : IAVItem, INotifyPropertyChanged
    {
        #region Constructors

        /// <summary>
        /// Called by subclasses to initialize the base properties
        /// </summary>
        protected AVItemBase()
        {
            // Both lists are created once here and have private setters, so they are never
            // replaced. A listener can subscribe to their CollectionChanged events right after
            // construction and will see every entry added later by ImportRes and ImportDesc.
            ResList = new ObservableCollection<ResElement>();
            DescList = new ObservableCollection<DescElement>();
        }

        #endregion

        #region IAVItem

        public OpenSource.UPnP.UPnPDevice Device
        {
            get { return _device; }
            protected internal set
            {
                if (_device == value) return;
                _device = value;
                OnPropertyChanged("Device");
            }
        }

        public string Id
        {
            get { return _id; }
            protected internal set
            {
                if (_id == value) return;
                _id = value;
                OnPropertyChanged("Id");
            }
        }

        public bool Restricted
        {
            get { return _restricted; }
            protected internal set
            {
                if (_restricted == value) return;
                _restricted = value;
                OnPropertyChanged("Restricted");
            }
        }

        public LegacyEntities.IAVItem Parent
        {
            get { return _parent; }
            protected internal set
            {
                if (_parent == value) return;
                _parent = value;
                OnPropertyChanged("Parent");
            }
        }

        public string ParentID
        {
            get { return _parentID; }
            protected internal set
            {
                if (_parentID == value) return;
                _parentID = value;
                OnPropertyChanged("ParentID");
            }
        }

        public Bitmap Icon
        {
            get { return _icon; }
            protected internal set
            {
                if (_icon == value) return;
                _icon = value;
                OnPropertyChanged("Icon");
            }
        }

        public Uri IconUri
        {
            get { return _iconUri; }
            protected internal set
            {
                if (_iconUri == value) return;
                _iconUri = value;
                OnPropertyChanged("IconUri");
            }
        }

        public string Title
        {
            get { return _title; }
            protected internal set
            {
                if (_title == value) return;
                _title = value;
                OnPropertyChanged("Title");
            }
        }

        public string Description
        {
            get { return _description; }
            protected internal set
            {
                if (_description == value) return;
                _description = value;
                OnPropertyChanged("Description");
            }
        }

        public string Path
        {
            get { return _path; }
            protected internal set
            {
                if (_path == value) return;
                _path = value;
                OnPropertyChanged("Path");
                // HasPath is computed from Path and has no setter of its own, so the Path setter
                // must raise its change as well. Without this line, bindings to HasPath would go
                // stale.
                OnPropertyChanged("HasPath");
            }
        }

        public bool HasPath
        {
            // Null and the empty string both count as having no path.
            get { return !string.IsNullOrEmpty(Path); }
        }

        public ObservableCollection<ResElement> ResList { get; private set; }

        public bool IsRoot
        {
            get { return _isRoot; }
            protected internal set
            {
                if (_isRoot == value) return;
                _isRoot = value;
                OnPropertyChanged("IsRoot");
            }
        }

        public string Class
        {
            get { return _class; }
            protected internal set
            {
                if (_class == value) return;
                _class = value;
                OnPropertyChanged("Class");
            }
        }

        public string Subject
        {
            get { return _subject; }
            protected internal set
            {
                if (_subject == value) return;
                _subject = value;
                OnPropertyChanged("Subject");
            }
        }

        public string Format
        {
            get { return _format; }
            protected internal set
            {
                if (_format == value) return;
                _format = value;
                OnPropertyChanged("Format");
            }
        }

        public string Contributor
        {
            get { return _contributor; }
            protected internal set
            {
                if (_contributor == value) return;
                _contributor = value;
                OnPropertyChanged("Contributor");
            }
        }

        public string Creator
        {
            get { return _creator; }
            protected internal set
            {
                if (_creator == value) return;
                _creator = value;
                OnPropertyChanged("Creator");
            }
        }

        /// <summary>
        /// When no date element was parsed, this stays at DateTime.MinValue, the default for the
        /// field.
        /// </summary>
        public DateTime Date
        {
            get { return _date; }
            protected internal set
            {
                if (_date == value) return;
                _date = value;
                OnPropertyChanged("Date");
            }
        }

        public string Language
        {
            get { return _language; }
            protected internal set
            {
                if (_language == value) return;
                _language = value;
                OnPropertyChanged("Language");
            }
        }

        public string Publisher
        {
            get { return _publisher; }
            protected internal set
            {
                if (_publisher == value) return;
                _publisher = value;
                OnPropertyChanged("Publisher");
            }
        }

        public string Relation
        {
            get { return _relation; }
            protected internal set
            {
                if (_relation == value) return;
                _relation = value;
                OnPropertyChanged("Relation");
            }
        }

        public string Rights
        {
            get { return _rights; }
            protected internal set
            {
                if (_rights == value) return;
                _rights = value;
                OnPropertyChanged("Rights");
            }
        }

        public ObservableCollection<DescElement> DescList { get; private set; }

        public string Identifier
        {
            get { return _identifier; }
            protected internal set
            {
                if (_identifier == value) return;
                _identifier = value;
                OnPropertyChanged("Identifier");
            }
        }

        public string Coverage
        {
            get { return _coverage; }
            protected internal set
            {
                if (_coverage == value) return;
                _coverage = value;
                OnPropertyChanged("Coverage");
            }
        }

        public string Source
        {
            get { return _source; }
            protected internal set
            {
                if (_source == value) return;
                _source = value;
                OnPropertyChanged("Source");
            }
        }

        public string Type
        {
            get { return _type; }
            protected internal set
            {
                if (_type == value) return;
                _type = value;
                OnPropertyChanged("Type");
            }
        }

        public bool NeverPlayable
        {
            get { return _neverPlayable; }
            protected internal set
            {
                if (_neverPlayable == value) return;
                _neverPlayable = value;
                OnPropertyChanged("NeverPlayable");
            }
        }

        public Uri AlbumArtUrl
        {
            get { return _albumArtUrl; }
            protected internal set
            {
                if (_albumArtUrl == value) return;
                _albumArtUrl = value;
                OnPropertyChanged("AlbumArtUrl");
            }
        }

        /// <summary>
        /// Unlike the other properties, this setter is public, so code outside the assembly and its
        /// subclasses can change it after parsing.
        /// </summary>
        public string WriteStatus
        {
            get { return _writeStatus; }
            set
            {
                if (_writeStatus == value) return;
                _writeStatus = value;
                OnPropertyChanged("WriteStatus");
            }
        }

        public abstract bool IsCollection { get; }
        public abstract bool IsDevice { get; }

        #endregion

        #region Methods

        /// <summary>
        /// Extracts details from a node containing a res element
        /// </summary>
        /// <param name="reader"></param>
        public void ImportRes(XmlReader reader)
        {
            // Each res element adds its own entry, in document order, and duplicates are kept. How
            // far the reader advances is up to ResElement.Parse.
            var res = ResElement.Parse(reader);
            ResList.Add(res);
        }

        /// <summary>
        /// Extracts details from a node containing a desc element
        /// </summary>
        public void ImportDesc(XmlReader reader)
        {
            // Works like ImportRes: each desc element appends one entry, and nothing earlier is
            // replaced.
            var desc = DescElement.Parse(reader);
            DescList.Add(desc);
        }

        /// <summary>
        /// Parses an element and sets the appropriate properties
        /// </summary>
        public void ParseElement(XmlReader reader)
        {
            // Only the local name is matched, so the namespace prefix makes no difference. For
            // example, a title element and a dc-prefixed title both land in Title. The match is
            // case-sensitive, so "Title" falls to the default branch.
            var local = reader.LocalName;
            switch (local)
            {
                case "title":
                    // ReadElementContentAsString reads the element's text and moves the reader
                    // past its end tag, so the caller's next node is the following sibling. A
                    // repeated element overwrites the earlier value; only res and desc accumulate.
                    Title = reader.ReadElementContentAsString();
                    break;
                case "contributor":
                    Contributor = reader.ReadElementContentAsString();
                    break;
                case "class":
                    Class = reader.ReadElementContentAsString();
                    break;
                case "coverage":
                    Coverage = reader.ReadElementContentAsString();
                    break;
                case "creator":
                    Creator = reader.ReadElementContentAsString();
                    break;
                case "date":
                    // Change "Sat, 14 May 2005 19:10:39 GMT" into "14 May 2005 19:10:39 GMT"
                    var dateString = reader.ReadElementContentAsString();
                    // The check is for a three-letter weekday followed by a comma. For "Sat, 14
                    // May 2005 19:10:39 GMT" the comma sits at index 3, so the prefix is cut. A
                    // plain "2005-05-14" has no comma at index 3 and is parsed unchanged.
                    if (dateString.IndexOf(',') == 3)
                    {
                        // This drops the first 5 characters ("Sat, ") and keeps the zone (" GMT"
                        // or an offset such as " +0200"). A string shorter than 5 characters that
                        // still has its comma at index 3 throws here.
                        dateString = dateString.Substring(5);
                    }
                    // A zone or offset, when given, is honoured and the result is local time. It
                    // is parsed with the invariant culture (servers write English month names and
                    // Gregorian years), and text that cannot be parsed throws a FormatException
                    // out of ParseElement.
                    Date = DateTime.Parse(dateString, CultureInfo.InvariantCulture);
                    break;
                case "description":
                    Description = reader.ReadElementContentAsString();
                    break;
                case "format":
                    Format = reader.ReadElementContentAsString();
                    break;
                case "identifier":
                    Identifier = reader.ReadElementContentAsString();
                    break;
                case "language":
                    Language = reader.ReadElementContentAsString();
                    break;
                case "publisher":
                    Publisher = reader.ReadElementContentAsString();
                    break;
                case "relation":
                    Relation = reader.ReadElementContentAsString();
                    break;
                case "rights":
                    Rights = reader.ReadElementContentAsString();
                    break;
                case "source":
                    Source = reader.ReadElementContentAsString();
                    break;
                case "subject":
                    Subject = reader.ReadElementContentAsString();
                    break;
                case "type":
                    Type = reader.ReadElementContentAsString();
                    break;
                case "desc":
                    ImportDesc(reader);
                    break;
                case "res":
                    ImportRes(reader);
                    break;
                case "albumArtURI":
                    {
                        var uriString = reader.ReadElementContentAsString();
                        Uri artUri;
                        // On failure TryCreate sets artUri to null. That null is assigned below,
                        // so a bad value clears any earlier album art URL rather than keeping it.
                        // Relative strings such as "/art/1.jpg" are accepted as relative Uris.
                        Uri.TryCreate(uriString, UriKind.RelativeOrAbsolute, out artUri);
                        AlbumArtUrl = artUri;
                        break;
                    }
                case "icon":
                    {
                        var uriString = reader.ReadElementContentAsString();
                        Uri iconUri;
                        Uri.TryCreate(uriString, UriKind.RelativeOrAbsolute, out iconUri);
                        // Only the address is stored here; the Icon bitmap itself is filled in
                        // later, when an action from ScheduleToGetAVItemImages runs.
                        IconUri = iconUri;
                        break;
                    }
                case "writeStatus":
                    WriteStatus = reader.ReadElementContentAsString();
                    break;
                default:
                    // Unrecognised names are logged and not stored.
                    Logger.TraceWarn("Encountered unknown element: {0}", local);
                    // This advances the reader by a single node so the caller's loop moves on. It
                    // does not skip the element's content, so any child nodes of the unknown
                    // element come next.
                    reader.Read();
                    break;
            }
        }

        /// <summary>
        /// Parses an attribute and sets the appropriate properties
        /// </summary>
        public void ParseAttribute(string attributeName, string value)
        {
            // Attribute names not listed here are ignored without a log entry.
            switch (attributeName)
            {
                case "id":
                    Id = value;
                    break;
                case "parentID":
                    // The value is stored exactly as given; null and "" are accepted.
                    ParentID = value;

                    // Root item: the root container "0" is the only object whose parent is "-1"
                    if ("-1".Equals(value))
                        IsRoot = true;
                    break;
                case "restricted":
                    // An XML boolean: "1" or "true" gives true. Any other text, or null, gives false.
                    Restricted = ("1".Equals(value) || "true".Equals(value));
                    break;
                case "neverPlayable":
                    // Uses the same case-sensitive rule as restricted: "1" or "true" gives true,
                    // while "True" or "0" gives false.
                    NeverPlayable = ("1".Equals(value) || "true".Equals(value));
                    break;
            }
        }

        /// <summary>
        /// Gets a string which represents this object in a human readable format. By default, gets back the Title.
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            // This can return null when no title element was parsed.
            return Title;
        }

        #endregion

        #region Helpers
        /// <summary>
        /// Schedules an action to get an image from a UPnP service through HTTP
        /// </summary>
        /// <param name="actionList"></param>
        /// <param name="avItem"></param>
        /// <param name="uri"></param>
        protected static void ScheduleToGetAVItemImages(ICollection<Action> actionList, AVItemBase avItem, string uri)
        {
            // Schedule a request for an icon
            actionList.Add(() =>
            {
                // Nothing is fetched when this method is called. The lambda is only added to
                // actionList and runs whenever the caller invokes it, on whatever thread does so.
                // It captures avItem and uri, so the item is updated even if it has left the
                // caller's view by then.
                Logger.TraceInfo("Getting image from " + uri);

                // Get the icon off the network and update the child object
                try
                {
                    // IconUri is assigned before the download, so when the fetch fails the item
                    // keeps the new IconUri but its old Icon. A null or relative uri makes the Uri
                    // constructor throw before either property changes, and the catch below logs
                    // it.
                    avItem.IconUri = new Uri(uri);
                    // Both setters raise PropertyChanged on the thread running the action, not
                    // necessarily the thread that created the item.
                    avItem.Icon = Utility.GetImageFromUri(uri);
                }
                catch (Exception ex)
                {
                    // Every exception from building the Uri or fetching the image is logged and
                    // swallowed, so one bad icon does not stop the remaining actions in the list.
                    Logger.TraceErr(ex);
                }
            });
        }
        #endregion

        #region INotifyPropertyChanged Impl

        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(string name)
        {
            // The handler is copied to a local before the null check. If the last subscriber
            // detaches between the check and the call, the copy is still invoked instead of
            // throwing a NullReferenceException.
            var handler = PropertyChanged;
            if (handler != null)
                handler(this, new PropertyChangedEventArgs(name));
        }

        #endregion

        /// <summary>
        /// These backing fields are touched only through the property setters above, which keeps
        /// change notification consistent. Writing a field directly would skip PropertyChanged.
        /// </summary>
        private OpenSource.UPnP.UPnPDevice _device;
        private string _id;
        private bool _restricted;
        private LegacyEntities.IAVItem _parent;
        private string _parentID;
        private Bitmap _icon;
        private Uri _iconUri;
        private string _title;
        private string _description;
        private string _path;
        private bool _isRoot;
        private string _class;
        private string _subject;
        private string _format;
        private string _contributor;
        private string _creator;
        private DateTime _date;
        private string _language;
        private string _publisher;
        private string _relation;
        private string _rights;
        private string _identifier;
        private string _coverage;
        private string _source;
        private string _type;
        private bool _neverPlayable;
        private Uri _albumArtUrl;
        private string _writeStatus;
    }
}
