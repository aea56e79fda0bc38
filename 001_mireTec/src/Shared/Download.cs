using System;
using System.CodeDom.Compiler;
using System.Data.Entity.Core.Objects;
using System.Data.Entity.Core.Objects.DataClasses;
using System.Linq;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using OpenSource.UPnP;
using mireTec.DLNA.MediaReceiver.Models.LegacyEntities;

namespace mireTec.Shared {
    [Serializable()]
    [DataContract(IsReference = true)]
    [EdmEntityType(NamespaceName="mireTec.Shared", Name="Download")]
    public class Download : EntityObject {
        private AVItemBase _item;

        public Download() {
            DateTime now = DateTime.Now;
            Updated = now;
            Created = now;
            LastDownloadUpdate = now;
        }

        [GeneratedCode("System.Data.Entity.Design.EntityClassGenerator", "4.0.0.0")]
        private string _Path;
        [EdmScalarProperty(EntityKeyProperty=true, IsNullable=false)]
        [DataMember()]
        public string Path {
            get {
                return _Path;
            }
            set {
                this.ReportPropertyChanging("Path");
                _Path = StructuralObject.SetValidValue(value, false);
                this.ReportPropertyChanged("Path");
            }
        }
        [GeneratedCode("System.Data.Entity.Design.EntityClassGenerator", "4.0.0.0")]
        private string _Title;
        [EdmScalarProperty()]
        [DataMember()]
        public string Title {
            get {
                return _Title;
            }
            set {
                this.ReportPropertyChanging("Title");
                _Title = StructuralObject.SetValidValue(value, true);
                this.ReportPropertyChanged("Title");
            }
        }
        [GeneratedCode("System.Data.Entity.Design.EntityClassGenerator", "4.0.0.0")]
        private DateTime _Updated;
        [EdmScalarProperty(IsNullable=false)]
        [DataMember()]
        public DateTime Updated {
            get {
                return _Updated;
            }
            set {
                this.ReportPropertyChanging("Updated");
                _Updated = StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("Updated");
            }
        }
        /// <summary>Updates: Marks to see if download complete</summary>
        [GeneratedCode("System.Data.Entity.Design.EntityClassGenerator", "4.0.0.0")]
        private double _PercentComplete;
        [EdmScalarProperty(IsNullable=false)]
        [DataMember()]
        public double PercentComplete {
            get {
                return _PercentComplete;
            }
            set {
                this.ReportPropertyChanging("PercentComplete");
                _PercentComplete = StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("PercentComplete");
            }
        }
        [GeneratedCode("System.Data.Entity.Design.EntityClassGenerator", "4.0.0.0")]
        private long _TotalBytes;
        [EdmScalarProperty(IsNullable=false)]
        [DataMember()]
        public long TotalBytes {
            get {
                return _TotalBytes;
            }
            set {
                this.ReportPropertyChanging("TotalBytes");
                _TotalBytes = StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("TotalBytes");
            }
        }
        /// <summary>Updates: For showing download status when we don't know total length</summary>
        [GeneratedCode("System.Data.Entity.Design.EntityClassGenerator", "4.0.0.0")]
        private long _BytesDownloaded;
        [EdmScalarProperty(IsNullable=false)]
        [DataMember()]
        public long BytesDownloaded {
            get {
                return _BytesDownloaded;
            }
            set {
                this.ReportPropertyChanging("BytesDownloaded");
                _BytesDownloaded = StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("BytesDownloaded");
            }
        }
        [GeneratedCode("System.Data.Entity.Design.EntityClassGenerator", "4.0.0.0")]
        private DateTime _LastDownloadUpdate;
        [EdmScalarProperty(IsNullable=false)]
        [DataMember()]
        public DateTime LastDownloadUpdate {
            get {
                return _LastDownloadUpdate;
            }
            set {
                this.ReportPropertyChanging("LastDownloadUpdate");
                _LastDownloadUpdate = StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("LastDownloadUpdate");
            }
        }
        [GeneratedCode("System.Data.Entity.Design.EntityClassGenerator", "4.0.0.0")]
        private bool _IsDownloading;
        [EdmScalarProperty(IsNullable=false)]
        [DataMember()]
        public bool IsDownloading {
            get {
                return _IsDownloading;
            }
            set {
                this.ReportPropertyChanging("IsDownloading");
                _IsDownloading = StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("IsDownloading");
            }
        }
        [GeneratedCode("System.Data.Entity.Design.EntityClassGenerator", "4.0.0.0")]
        private string _FilePath;
        [EdmScalarProperty()]
        [DataMember()]
        public string FilePath {
            get {
                return _FilePath;
            }
            set {
                this.ReportPropertyChanging("FilePath");
                _FilePath = StructuralObject.SetValidValue(value, true);
                this.ReportPropertyChanged("FilePath");
            }
        }
        [GeneratedCode("System.Data.Entity.Design.EntityClassGenerator", "4.0.0.0")]
        private string _Type;
        [EdmScalarProperty()]
        [DataMember()]
        public string Type {
            get {
                return _Type;
            }
            set {
                this.ReportPropertyChanging("Type");
                _Type = StructuralObject.SetValidValue(value, true);
                this.ReportPropertyChanged("Type");
            }
        }
        [GeneratedCode("System.Data.Entity.Design.EntityClassGenerator", "4.0.0.0")]
        private bool _IsReadyForPlayback;
        [EdmScalarProperty(IsNullable=false)]
        [DataMember()]
        public bool IsReadyForPlayback {
            get {
                return _IsReadyForPlayback;
            }
            set {
                this.ReportPropertyChanging("IsReadyForPlayback");
                _IsReadyForPlayback = StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("IsReadyForPlayback");
            }
        }
        [GeneratedCode("System.Data.Entity.Design.EntityClassGenerator", "4.0.0.0")]
        private int _DownloadAttemptedCount;
        [EdmScalarProperty(IsNullable=false)]
        [DataMember()]
        public int DownloadAttemptedCount {
            get {
                return _DownloadAttemptedCount;
            }
            set {
                this.ReportPropertyChanging("DownloadAttemptedCount");
                _DownloadAttemptedCount = StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("DownloadAttemptedCount");
            }
        }
        [GeneratedCode("System.Data.Entity.Design.EntityClassGenerator", "4.0.0.0")]
        private string _ErrorMessage;
        [EdmScalarProperty()]
        [DataMember()]
        public string ErrorMessage {
            get {
                return _ErrorMessage;
            }
            set {
                this.ReportPropertyChanging("ErrorMessage");
                _ErrorMessage = StructuralObject.SetValidValue(value, true);
                this.ReportPropertyChanged("ErrorMessage");
            }
        }
        [GeneratedCode("System.Data.Entity.Design.EntityClassGenerator", "4.0.0.0")]
        private string _PlayOnContentType;
        [EdmScalarProperty()]
        [DataMember()]
        public string PlayOnContentType {
            get {
                return _PlayOnContentType;
            }
            set {
                this.ReportPropertyChanging("PlayOnContentType");
                _PlayOnContentType = StructuralObject.SetValidValue(value, true);
                this.ReportPropertyChanged("PlayOnContentType");
            }
        }
        [GeneratedCode("System.Data.Entity.Design.EntityClassGenerator", "4.0.0.0")]
        private bool _NeedsReset;
        [EdmScalarProperty(IsNullable=false)]
        [DataMember()]
        public bool NeedsReset {
            get {
                return _NeedsReset;
            }
            set {
                this.ReportPropertyChanging("NeedsReset");
                _NeedsReset = StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("NeedsReset");
            }
        }
        [GeneratedCode("System.Data.Entity.Design.EntityClassGenerator", "4.0.0.0")]
        private DateTime _Created;
        [EdmScalarProperty(IsNullable=false)]
        [DataMember()]
        public DateTime Created {
            get {
                return _Created;
            }
            set {
                this.ReportPropertyChanging("Created");
                _Created = StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("Created");
            }
        }
        [GeneratedCode("System.Data.Entity.Design.EntityClassGenerator", "4.0.0.0")]
        public static Download CreateDownload(string path, DateTime updated, double percentComplete, long totalBytes, long bytesDownloaded, DateTime lastDownloadUpdate, bool isDownloading, bool isReadyForPlayback, int downloadAttemptedCount, bool needsReset, DateTime created) {
            Download download = new Download();
            download.Path = path;
            download.Updated = updated;
            download.PercentComplete = percentComplete;
            download.TotalBytes = totalBytes;
            download.BytesDownloaded = bytesDownloaded;
            download.LastDownloadUpdate = lastDownloadUpdate;
            download.IsDownloading = isDownloading;
            download.IsReadyForPlayback = isReadyForPlayback;
            download.DownloadAttemptedCount = downloadAttemptedCount;
            download.NeedsReset = needsReset;
            download.Created = created;
            return download;
        }
        
        public static Download Get(string path, UtilityDataModel context=null) {
            return UtilityDataModel.SmartContextFunc(context, ctx => ctx.Downloads.FirstOrDefault(d => d.Path == path));
        }

        public static void Add(string path, string title, UtilityDataModel.ItemType type) {
            UtilityDataModel.SmartContextAction(context: null, action: ctx => {
                Download d = Get(path, ctx);
                if(d == null)
                    ctx.AddToDownloads(new Download { Path = path, Title = title, Type = type.ToString() });
                else {
                    d.Title = title;
                    d.Type = type.ToString();
                    d.Updated = DateTime.Now;
                }

                ctx.SaveAndRefreshDataModel(ctx.Downloads, RefreshMode.ClientWins);
            });
        }

        public void Clear() {
            ErrorMessage = string.Empty;
            NeedsReset = false;
            BytesDownloaded = 0;
            TotalBytes = 0;
            DownloadAttemptedCount = 0;
            FilePath = string.Empty;
            IsReadyForPlayback = false;
            LastDownloadUpdate = DateTime.Now;
            Updated = DateTime.Now;
            PercentComplete = 0;
            IsDownloading = false;
        }

        public static void ClearForDownload(string path) {
            UtilityDataModel.SmartContextAction(context: null, action: ctx => {
                Download d = Download.Get(path, ctx);
                if(d != null) {
                    d.Clear();
                    ctx.SaveAndRefreshDataModel(ctx.Downloads, RefreshMode.ClientWins);
                }
            });
        }

        public void CopyTo(Download download) {
            download.BytesDownloaded = BytesDownloaded;
            download.DownloadAttemptedCount = DownloadAttemptedCount;
            download.ErrorMessage = ErrorMessage;
            download.FilePath = FilePath;
            download.IsDownloading = IsDownloading;
            download.IsReadyForPlayback = IsReadyForPlayback;
            download.LastDownloadUpdate = LastDownloadUpdate;
            download.Path = Path;
            download.PercentComplete = PercentComplete;
            download.PlayOnContentType = PlayOnContentType;
            download.Title = Title;
            download.TotalBytes = TotalBytes;
            download.Type = Type;
            download.Updated = Updated;
        }

        public override bool Equals(object obj) {
            if(ReferenceEquals(null, obj)) return false;
            if(ReferenceEquals(this, obj)) return true;
            if(obj.GetType() != typeof(Download)) return false;
            return Equals((Download)obj);
        }

        public AVItemBase GetItem(UPnPDevice device) {
            return _item ?? (_item = Utility.GetItemFromPath(device, Path));
        }

        /// <summary>
        /// Utility: Determines whether item is a download already (even pending ones)
        /// </summary>
        public static bool IsDownload(string path) {
            return Get(path) != null;
        }

        /// <summary>
        /// Utility: Determines whether item is already downloaded (not pending)
        /// </summary>
        public static bool IsDownloaded(string path) {
            return UtilityDataModel.SmartContextFunc(context: null, func: ctx => (from download in ctx.Downloads where download.Path == path select download.IsDownloading == false && Math.Abs(download.PercentComplete - 100) < 0.01).FirstOrDefault());
        }

        public override int GetHashCode() {
            return (_Path != null ? StringComparer.OrdinalIgnoreCase.GetHashCode(_Path) : 0);
        }

        public static void Remove(string path) {
            UtilityDataModel.SmartContextAction(context: null, action: ctx => {
                Download d = Get(path, ctx);
                if(d != null) {
                    ctx.DeleteObject(d);
                    ctx.SaveAndRefreshDataModel(ctx.Downloads, RefreshMode.ClientWins);
                }
            });
        }

        private bool Equals(Download download) {
            if(ReferenceEquals(null, download)) return false;
            if(ReferenceEquals(this, download)) return true;
            return download.Path.Equals(Path, StringComparison.OrdinalIgnoreCase);
        }

        public static bool operator ==(Download left, Download right) {
            return Equals(left, right);
        }

        public static bool operator !=(Download left, Download right) {
            return !Equals(left, right);
        }
    }
}
