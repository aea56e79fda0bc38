/*
 * Holds the metadata of one UPnP ContentDirectory object and fills it from XML attributes and
 * child elements. ParseAttribute reads the id, parent and flag attributes. Two ParseElement
 * overloads, one for XElement and one for XmlReader, map each child element onto a property, and
 * res and desc children are appended to their lists. Each setter raises PropertyChanged only when
 * the value differs. The constructor subscribes the instance's own virtual handler, so subclasses
 * see every change. When an albumArtURI or icon element holds a URI, the item is put on one static
 * queue shared by all items, which downloads the picture through one shared WebClient and stores
 * it in Icon.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Net;
using System.Threading;
using System.Xml;
using System.Xml.Linq;
using mireTec.Shared;

namespace mireTec.DLNA.MediaReceiver.Models.LegacyEntities
{
    /// <summary>
    /// Setters compare with != before storing. For strings and Uri this is a value comparison,
    /// because both types overload the operator, so assigning an equal address raises no event. For
    /// Bitmap and IAVItem it is a reference comparison.
    /// </summary>
    public abstract class AVItemBase : IAVItem, INotifyPropertyChanged
    {
        /// <summary>
        /// Unlike most properties here, the setter is public. ParseAttribute sets it from the
        /// "restricted" attribute.
        /// </summary>
        public bool Restricted
        {
            get { return _restricted; }
            set
            {
                if (_restricted != value)
                {
                    _restricted = value;
                    OnPropertyChanged("Restricted");
                }
            }
        }

        /// <summary>
        /// Set from the storageUsed element. Bad text gives 0 in the XElement overload but throws
        /// in the XmlReader overload.
        /// </summary>
        public long StorageUsed
        {
            get { return _storageUsed; }
            set
            {
                if (_storageUsed != value)
                {
                    _storageUsed = value;
                    OnPropertyChanged("StorageUsed");
                }
            }
        }

        /// <summary>
        ///   URL-адреса зображення обкладинки.
        /// </summary>
        public Uri AlbumArtUrl
        {
            get { return _albumArtUrl; }
            // Setting this alone starts no download. Only the parse paths also call
            // ScheduleToGetAVItemImages.
            protected internal set
            {
                if (_albumArtUrl != value)
                {
                    _albumArtUrl = value;
                    OnPropertyChanged("AlbumArtUrl");
                }
            }
        }

        public string Class
        {
            // Holds the raw text of the class element, such as a dotted name that starts with
            // "object.". No check is made on the value.
            get { return _class; }
            protected internal set
            {
                if (_class != value)
                {
                    _class = value;
                    OnPropertyChanged("Class");
                }
            }
        }

        public string Contributor
        {
            get { return _contributor; }
            protected internal set
            {
                if (_contributor != value)
                {
                    _contributor = value;
                    OnPropertyChanged("Contributor");
                }
            }
        }

        public string Coverage
        {
            get { return _coverage; }
            protected internal set
            {
                if (_coverage != value)
                {
                    _coverage = value;
                    OnPropertyChanged("Coverage");
                }
            }
        }

        public string Creator
        {
            get { return _creator; }
            protected internal set
            {
                if (_creator != value)
                {
                    _creator = value;
                    OnPropertyChanged("Creator");
                }
            }
        }

        /// <summary>
        ///   Дата, коли файл було створено.
        /// </summary>
        public DateTime Date
        {
            // Keeps DateTime's default value until a date element parses. There is no null to mark
            // that the date is missing.
            get { return _date; }
            protected internal set
            {
                if (_date != value)
                {
                    _date = value;
                    OnPropertyChanged("Date");
                }
            }
        }

        /// <summary>
        /// Gets the description elements.
        /// </summary>
        /// <value>The DC list.</value>
        public ObservableCollection<DescElement> DescList { get; private set; }

        /// <summary>
        ///   Описую файл.
        /// </summary>
        public virtual string Description
        {
            get { return _description; }
            protected internal set
            {
                if (_description != value)
                {
                    _description = value;
                    OnPropertyChanged("Description");
                }
            }
        }

        /// <summary>
        ///   Gets or sets the device.
        /// </summary>
        /// <value>The device.</value>
        public OpenSource.UPnP.UPnPDevice Device
        {
            // The parse methods never set this; it is only assigned from other code in the
            // assembly or from subclasses.
            get { return _device; }
            protected internal set
            {
                if (_device != value)
                {
                    _device = value;
                    OnPropertyChanged("Device");
                }
            }
        }

        public string Format
        {
            get { return _format; }
            protected internal set
            {
                if (_format != value)
                {
                    _format = value;
                    OnPropertyChanged("Format");
                }
            }
        }

        /// <summary>
        ///   Gets a value indicating whether this instance has path.
        /// </summary>
        /// <value><c>true</c> if this instance has path; otherwise, <c>false</c>.</value>
        public bool HasPath
        {
            // Derived from Path, so it has no field of its own. Null and "" both count as no path.
            get { return !String.IsNullOrEmpty(Path); }
        }

        /// <summary>
        ///   Gets or sets the icon.
        /// </summary>
        /// <value>The icon.</value>
        public virtual Bitmap Icon
        {
            get { return _icon; }
            // RequestIcon writes this after a download and ReplaceIcon writes it directly. A new
            // Bitmap is always a new reference, so each successful download raises the event.
            protected internal set
            {
                if (_icon != value)
                {
                    _icon = value;
                    OnPropertyChanged("Icon");
                }
            }
        }

        /// <summary>
        ///   Gets or sets the icon URI.
        /// </summary>
        /// <value>The icon URI.</value>
        public virtual Uri IconUri
        {
            get { return _iconUri; }
            // Set from the icon element. RequestIcon reads it only when AlbumArtUrl is null.
            protected internal set
            {
                if (_iconUri != value)
                {
                    _iconUri = value;
                    OnPropertyChanged("IconUri");
                }
            }
        }

        /// <summary>
        ///   [Атрибут] Ідентифікатор файлу
        /// </summary>
        public string Id
        {
            get { return _id; }
            // Comes from the "id" attribute. ParentId of child objects is compared against the
            // same kind of string.
            protected internal set
            {
                if (_id != value)
                {
                    _id = value;
                    OnPropertyChanged("Id");
                }
            }
        }

        /// <summary>
        ///   [Елемент] Ідентифікація елемента.
        /// </summary>
        public string Identifier
        {
            get { return _identifier; }
            protected internal set
            {
                if (_identifier != value)
                {
                    _identifier = value;
                    OnPropertyChanged("Identifier");
                }
            }
        }

        /// <summary>
        ///   Gets or sets a value indicating whether this instance is root.
        /// </summary>
        /// <value><c>true</c> if this instance is root; otherwise, <c>false</c>.</value>
        public bool IsRoot
        {
            // Public setter. ParseAttribute sets it to true when parentID is "-1", and it never
            // clears it.
            get { return _isRoot; }
            set
            {
                if (_isRoot != value)
                {
                    _isRoot = value;
                    OnPropertyChanged("IsRoot");
                }
            }
        }

        /// <summary>
        ///   Родной язык.
        /// </summary>
        public string Language
        {
            get { return _language; }
            protected internal set
            {
                if (_language != value)
                {
                    _language = value;
                    OnPropertyChanged("Language");
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is never playable.
        /// </summary>
        /// <value><c>true</c> if this instance is never playable; otherwise, <c>false</c>.</value>
        public bool NeverPlayable
        {
            get { return _neverPlayable; }
            protected internal set
            {
                if (_neverPlayable != value)
                {
                    _neverPlayable = value;
                    OnPropertyChanged("NeverPlayable");
                }
            }
        }

        /// <summary>
        /// Gets or sets the parent element.
        /// </summary>
        /// <value>The parent element.</value>
        public IAVItem Parent
        {
            // An object reference set from outside. ParentId is the string read from XML, and
            // nothing here keeps the two in step.
            get { return _parent; }
            set
            {
                if (_parent != value)
                {
                    _parent = value;
                    OnPropertyChanged("Parent");
                }
            }
        }

        /// <summary>
        ///   [Атрибут] Ідентифікатор батьківського елемента
        /// </summary>
        public string ParentId
        {
            get { return _parentId; }
            protected internal set
            {
                if (_parentId != value)
                {
                    _parentId = value;
                    OnPropertyChanged("ParentId");
                }
            }
        }

        /// <summary>
        /// Путь в каталоге.
        /// </summary>
        /// <value>The path.</value>
        public string Path
        {
            get { return _path; }
            // Path is not filled from XML; outside code sets it.
            set
            {
                if (_path != value)
                {
                    _path = value;
                    OnPropertyChanged("Path");
                    // HasPath has no setter of its own, so its change is raised here. Without this
                    // line, listeners bound to HasPath would never refresh.
                    OnPropertyChanged("HasPath");
                }
            }
        }

        public string Publisher
        {
            get { return _publisher; }
            protected internal set
            {
                if (_publisher != value)
                {
                    _publisher = value;
                    OnPropertyChanged("Publisher");
                }
            }
        }

        public string Relation
        {
            get { return _relation; }
            protected internal set
            {
                if (_relation != value)
                {
                    _relation = value;
                    OnPropertyChanged("Relation");
                }
            }
        }

        /// <summary>
        ///   ресурсы. Аудио, Видео, сама папка, прям ссылка на ресурс
        /// </summary>
        /// <value>The resource list.</value>
        public ObservableCollection<ResElement> ResList { get; private set; }

        /// <summary>
        ///   Права
        /// </summary>
        public string Rights
        {
            get { return _rights; }
            protected internal set
            {
                if (_rights != value)
                {
                    _rights = value;
                    OnPropertyChanged("Rights");
                }
            }
        }

        /// <summary>
        ///   источник
        /// </summary>
        public string Source
        {
            get { return _source; }
            protected internal set
            {
                if (_source != value)
                {
                    _source = value;
                    OnPropertyChanged("Source");
                }
            }
        }

        /// <summary>
        ///   Gets or sets the subject.
        /// </summary>
        /// <value>The subject.</value>
        public string Subject
        {
            get { return _subject; }
            protected internal set
            {
                if (_subject != value)
                {
                    _subject = value;
                    OnPropertyChanged("Subject");
                }
            }
        }

        /// <summary>
        ///   [Элемент], название
        /// </summary>
        public virtual string Title
        {
            // ToString returns this value, so it is null until a title element is parsed.
            get { return _title; }
            protected internal set
            {
                if (_title != value)
                {
                    _title = value;
                    OnPropertyChanged("Title");
                }
            }
        }

        /// <summary>
        ///   Тип файла
        /// </summary>
        public string Type
        {
            get { return _type; }
            protected internal set
            {
                if (_type != value)
                {
                    _type = value;
                    OnPropertyChanged("Type");
                }
            }
        }

        /// <summary>
        ///   Неопределенно
        /// </summary>
        public string WriteStatus
        {
            get { return _writeStatus; }
            protected internal set
            {
                if (_writeStatus != value)
                {
                    _writeStatus = value;
                    OnPropertyChanged("WriteStatus");
                }
            }
        }

        /// <summary>
        /// Static, so one queue serves every instance of every subclass. Downloads for all items
        /// are queued here in the order their image elements are parsed.
        /// </summary>
        static readonly ThreadedActionQueueFast<AVItemBase> ThreadedActionQueue =
            new ThreadedActionQueueFast<AVItemBase>("ScheduleToGetAVItemImages", 16384, ThreadPriority.BelowNormal);

        /// <summary>
        /// One WebClient shared by every call to RequestImageFromUri.
        /// </summary>
        static readonly WebClient ImageFromUriWebClient = new WebClient();

        /// <summary>
        /// Subscribes before any property is assigned, so the virtual handler sees every change
        /// made later, including ones made in subclass constructors. ResList and DescList are
        /// assigned only here, so they are never null after construction.
        /// </summary>
        protected AVItemBase()
        {
            PropertyChanged += OnPropertyChanged;

            ResList = new ObservableCollection<ResElement>();
            DescList = new ObservableCollection<DescElement>();
        }

        #region IUPnPCollection Members

        /// <summary>
        ///   Imports the desc.
        /// </summary>
        /// <param name = "element">The element.</param>
        public void ImportDesc(XElement element)
        {
            // Each desc element adds a new entry. Duplicates are kept and nothing is replaced.
            DescList.Add(DescElement.Parse(element));
        }

        /// <summary>
        /// Imports the desc.
        /// </summary>
        /// <param name="reader">The reader.</param>
        public void ImportDesc(XmlReader reader)
        {
            DescList.Add(DescElement.Parse(reader));
        }

        /// <summary>
        ///   Imports the res.
        /// </summary>
        /// <param name = "element">The element.</param>
        public void ImportRes(XElement element)
        {
            // An object may carry several res elements, for example one per format. Each is
            // appended, so the list keeps document order.
            ResList.Add(ResElement.Parse(element));
        }

        /// <summary>
        /// Imports the res.
        /// </summary>
        /// <param name="reader">The reader.</param>
        public void ImportRes(XmlReader reader)
        {
            ResList.Add(ResElement.Parse(reader));
        }

        /// <summary>
        ///   Parses the attribute.
        /// </summary>
        /// <param name = "attributeName">Name of the attribute.</param>
        /// <param name = "value">The value.</param>
        public void ParseAttribute(string attributeName, string value)
        {
            // Names must match exactly, case included. Unknown attributes are ignored without
            // logging, unlike unknown elements in ParseElement.
            switch (attributeName)
            {
                case "id":
                    Id = value; break;
                case "parentID":
                    ParentId = value;
                    // The root container "0" is the only object whose parent is "-1". IsRoot is
                    // never set back to false here, so it stays true once set.
                    if (value == "-1")
                        IsRoot = true;
                    break;
                case "restricted":
                    // An XML boolean: "1" or "true" is true; any other text becomes false.
                    Restricted = (value == "1" || value == "true"); break;
                case "neverPlayable":
                    // Uses the same rule as restricted: only "1" or "true" give true, so "True" or
                    // "yes" become false.
                    NeverPlayable = (value == "1" || value == "true"); break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Parses the element.
        /// </summary>
        /// <param name="element">The element.</param>
        // ReSharper disable CyclomaticComplexity
        public void ParseElement(XElement element)
        {
            // Matching uses the local name, so the prefix is dropped. dc:title and upnp:class
            // reach "title" and "class", and equal local names from two namespaces land in the
            // same case.
            string name = element.Name.LocalName;
            string temp;
            Uri uri;
            long storageUsed;

            // XElement.Value joins the text of all descendants. It is read once here even for res
            // and desc, which use the whole element instead.
            string value = element.Value;

            switch (name)
            {
                case "title":
                    Title = value;
                    break;

                case "contributor":
                    Contributor = value;
                    break;

                case "class":
                    Class = value;
                    break;

                case "coverage":
                    Coverage = value;
                    break;

                case "creator":
                    Creator = value;
                    break;

                case "date":
                    temp = value;

                    if ((temp).IndexOf(',') == 3) // has day of week first with a comma
                        temp = temp.Substring(5, temp.Length - 9);

                    // Servers write English month names and Gregorian years, so the text is read
                    // with the invariant culture, whatever the current one. DateTime.Parse throws
                    // FormatException on unparsable text. The exception is not caught here, so it
                    // leaves ParseElement.
                    Date = DateTime.Parse(temp, CultureInfo.InvariantCulture);
                    break;

                case "description":
                    Description = value;
                    break;

                case "format":
                    Format = value;
                    break;

                case "identifier":
                    Identifier = value;
                    break;

                case "language":
                    Language = value;
                    break;

                case "publisher":
                    Publisher = value;
                    break;

                case "relation":
                    Relation = value;
                    break;

                case "rights":
                    Rights = value;
                    break;

                case "source":
                    Source = value;
                    break;

                case "subject":
                    Subject = value;
                    break;

                case "storageUsed":
                    // If parsing fails, TryParse leaves storageUsed at 0, so a missing or
                    // non-numeric storageUsed becomes 0 rather than an error.
                    long.TryParse(value, out storageUsed);
                    StorageUsed = storageUsed;
                    break;

                case "type":
                    Type = value;
                    break;

                case "desc":
                    // The whole element goes to DescElement.Parse, so any nested content stays
                    // with the entry instead of going through the Value read above.
                    ImportDesc(element);
                    break;

                case "res":
                    ImportRes(element);
                    break;

                case "albumArtURI":
                    // Text that does not form a URI leaves AlbumArtUrl unchanged and schedules no
                    // download. RelativeOrAbsolute means relative text also passes this check.
                    if (Uri.TryCreate(value, UriKind.RelativeOrAbsolute, out uri))
                    {
                        AlbumArtUrl = uri;
                        // One queue entry is made per image element. An object with both
                        // albumArtURI and icon is queued twice, and each run prefers the album
                        // art.
                        ScheduleToGetAVItemImages(this);
                    }

                    break;

                case "icon":
                    if (Uri.TryCreate(value, UriKind.RelativeOrAbsolute, out uri))
                    {
                        IconUri = uri;
                        ScheduleToGetAVItemImages(this);
                    }

                    break;

                case "writeStatus":
                    WriteStatus = value;
                    break;

                default:
                    // Unknown elements are logged and dropped. Their values are not stored
                    // anywhere.
                    Logger.TraceWarn("Encountered unknown element: {0}", name);
                    break;
            }
        }

        /// <summary>
        ///   Parses the element.
        /// </summary>
        /// <param name = "reader">The reader.</param>
        public void ParseElement(XmlReader reader)
        {
            // The reader must be on the element's start tag. Each ReadElementContentAs call
            // consumes the whole element, so the caller must not advance the reader again after
            // these cases. The default case reads nothing, so the reader stays on the unknown
            // element.
            string name = reader.LocalName;
            string temp;
            Uri uri;

            switch (name)
            {
                case "title":
                    // ReadElementContentAsString throws XmlException if the element has child
                    // elements, so only text content works here.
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
                    // Applies the same weekday trim and invariant-culture parse as the XElement
                    // overload, with the same exceptions.
                    temp = reader.ReadElementContentAsString();

                    if ((temp).IndexOf(',') == 3) // has day of week first with a comma
                        temp = temp.Substring(5, temp.Length - 9);

                    Date = DateTime.Parse(temp, CultureInfo.InvariantCulture);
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

                case "storageUsed":
                    // ReadElementContentAsLong throws on non-numeric text, while the XElement
                    // overload stores 0 instead.
                    StorageUsed = reader.ReadElementContentAsLong();
                    break;

                case "type":
                    Type = reader.ReadElementContentAsString();
                    break;

                case "desc":
                    // The reader is handed on still positioned on the desc element. How far it is
                    // advanced depends on DescElement.Parse.
                    ImportDesc(reader);
                    break;

                case "res":
                    ImportRes(reader);
                    break;

                case "albumArtURI":
                    // The text is read first because ReadElementContentAsString moves the reader
                    // past the element, whether or not a URI results.
                    temp = reader.ReadElementContentAsString();
                    if (Uri.TryCreate(temp, UriKind.RelativeOrAbsolute, out uri))
                    {
                        AlbumArtUrl = uri;
                        ScheduleToGetAVItemImages(this);
                    }

                    break;

                case "icon":
                    temp = reader.ReadElementContentAsString();
                    if (Uri.TryCreate(temp, UriKind.RelativeOrAbsolute, out uri))
                    {
                        IconUri = uri;
                        ScheduleToGetAVItemImages(this);
                    }

                    break;

                case "writeStatus":
                    WriteStatus =reader.ReadElementContentAsString();
                    break;

                default:
                    Logger.TraceWarn("Encountered unknown element: {0}",name);
                    break;
            }
        }

        #endregion

        #region Required methods for all Collections

        /// <summary>
        ///   возвращаем заголовок
        /// </summary>
        public override string ToString()
        {
            // Returns null when no title has been parsed.
            return Title;
        }

        #endregion

        #region IAVItem Members

        public abstract bool IsCollection { get; }
        public abstract bool IsDevice { get; }

        #endregion

        #region INotifyPropertyChanged Members

        /// <summary>
        /// Occurs when a property value changes.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raises the <see cref="E:PropertyChanged"/> event.
        /// </summary>
        /// <param name="name">The name.</param>
        protected void OnPropertyChanged(string name)
        {
            // Raises the event with this object as sender. The constructor's own subscription
            // means the virtual OnPropertyChanged(object, PropertyChangedEventArgs) below runs for
            // each change.
            if ((PropertyChanged != null))
                PropertyChanged(this, new PropertyChangedEventArgs(name));
        }

        #endregion

        /// <summary>
        /// Empty hook with the same name but a different signature from the raiser above. Overrides
        /// receive every property change of the instance, one call per name raised.
        /// </summary>
        protected virtual void OnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
        }

        protected static void ScheduleToGetAVItemImages(AVItemBase avItemBase)
        {
            // Returns at once. RequestIcon runs later, when the queue processes this entry.
            ThreadedActionQueue.Enqueue(avItemBase, RequestIcon);
        }

        /// <summary>
        /// Exits early when neither address is set, so scheduling an item without image URIs costs
        /// one check.
        /// </summary>
        private static void RequestIcon(AVItemBase item)
        {
            // Get the icon/album if not null

            if ((item.AlbumArtUrl == null)
                && (item.IconUri == null))
                return;

            try
            {
                Uri uri = null;

                // Album art wins. IconUri is used only when AlbumArtUrl is null.
                if (item.AlbumArtUrl != null)
                {
                    uri = item.AlbumArtUrl;
                }
                else if (item.IconUri != null)
                {
                    uri = item.IconUri;
                }

                if (uri != null)
                {
                    Logger.TraceInfo("Getting image from " + uri.AbsoluteUri);
                    Bitmap bitmap = RequestImageFromUri(uri.AbsoluteUri);
                    // A failed download returns null and leaves any earlier Icon in place.
                    if (bitmap != null)
                    {
                        item.Icon = bitmap;
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.TraceErr(ex);
            }
        }

        /// <summary>
        /// Returns a Bitmap, or null on any failure; it never throws. Callers must check for null.
        /// </summary>
        public static Bitmap RequestImageFromUri(string uri)
        {
            Bitmap bitmap;

            Logger.TraceInfo("Getting image from uri " + uri);

            try
            {
                // The true argument asks GDI+ to apply embedded color management while decoding.
                using (var imageStream = ImageFromUriWebClient.OpenRead(uri))
                using (var image = imageStream != null ? new Bitmap(imageStream, true) : null)
                {
                    // A copy, as a Bitmap read from a stream needs the stream as long as it lives.
                    bitmap = image != null ? new Bitmap(image) : null;
                }
            }
            catch (WebException ex)
            {
                // HTTP error replies, such as a missing image, get a one-line message. Other
                // failures, such as connection or name errors, are logged with the full exception.
                if (ex.Status == WebExceptionStatus.ProtocolError)
                {
                    Logger.Trace0(ex.Message);
                }
                else
                {
                    Logger.TraceErr(ex);
                }

                bitmap = null;
            }
            catch (Exception e)
            {
                Logger.TraceErr(e);

                bitmap = null;
            }

            return bitmap;
        }

        /// <summary>
        /// Public entry to the protected raiser, so outside code can announce a change, for example
        /// after altering an object that a property returns.
        /// </summary>
        public void FirePropertyChanged(string property)
        {
            OnPropertyChanged(property);
        }

        #region IAVItem Members

        /// <summary>
        /// Backing fields keep their type defaults until set: null for references, false, 0 and
        /// DateTime's default value.
        /// </summary>
        private OpenSource.UPnP.UPnPDevice _device;
        private Uri _albumArtUrl;
        private string _class;
        private string _contributor;
        private string _coverage;
        private string _creator;
        private DateTime _date;
        private string _description;
        private string _format;
        private Bitmap _icon;
        private Uri _iconUri;
        private string _id;
        private string _identifier;
        private bool _isRoot;
        private string _language;
        private bool _neverPlayable;
        private IAVItem _parent;
        private string _parentId;
        private string _path;
        private string _publisher;
        private string _relation;
        private bool _restricted;
        private string _rights;
        private string _source;
        private long _storageUsed;
        private string _subject;
        private string _title;
        private string _type;
        private string _writeStatus;

        /// <summary>
        /// Заменить иконку, загрузив изображение по указанному адресу.
        /// </summary>
        /// <param name="item">The item.</param>
        /// <param name="iconUri">The icon URI.</param>
        public static void ReplaceIcon(AVItemBase item, Uri iconUri)
        {
            // Unlike the parse paths, this downloads at once on the caller's thread and does not
            // use the queue. iconUri must not be null, since AbsoluteUri is read from it.
            item.IconUri = iconUri;
            // Icon takes whatever Utility.GetImageFromUri returns, even null, so a failed load can
            // clear an earlier icon, while RequestIcon keeps it.
            item.Icon = Utility.GetImageFromUri(iconUri.AbsoluteUri);
        }
        #endregion
    }
}
