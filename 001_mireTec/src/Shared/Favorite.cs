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
    [EdmEntityType(NamespaceName="mireTec.Shared", Name="Favorite")]
    public class Favorite : EntityObject {
        private AVItemBase _item;

        public Favorite()
        {
            Updated = DateTime.Now;
        }
        [GeneratedCode("System.Data.Entity.Design.EntityClassGenerator", "4.0.0.0")]
        private string _Path;
        [DataMember()]
        [EdmScalarProperty(EntityKeyProperty=true, IsNullable=false)]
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
        public static Favorite CreateFavorite(string path, DateTime updated) {
            Favorite favorite = new Favorite();
            favorite.Path = path;
            favorite.Updated = updated;
            return favorite;
        }
        
        public static Favorite Get(string path, UtilityDataModel context=null) {
            return UtilityDataModel.SmartContextFunc(context, ctx => ctx.Favorites.FirstOrDefault(d => d.Path == path));
        }

        public static void Add(string path, string title, UtilityDataModel.ItemType type) {
            UtilityDataModel.SmartContextAction(context: null, action: ctx => {
                Favorite f = Get(path, ctx);
                if(f == null)
                    ctx.AddToFavorites(new Favorite { Path = path, Title = title, Type = type.ToString(), Updated = DateTime.Now });
                else {
                    f.Title = title;
                    f.Type = type.ToString();
                    f.Updated = DateTime.Now;
                }

                ctx.SaveAndRefreshDataModel(ctx.Favorites, RefreshMode.ClientWins);
            });
        }

        public void CopyTo(Favorite favorite) {
            favorite.Path = Path;
            favorite.Title = Title;
            favorite.Type = Type;
            favorite.Updated = Updated;
        }

        /// <summary>
        /// Allows us to munge new info on to existing favorites
        /// </summary>
        public override bool Equals(object obj) {
            if(ReferenceEquals(null, obj)) return false;
            if(ReferenceEquals(this, obj)) return true;
            if(obj.GetType() != typeof(Favorite)) return false;
            return Equals((Favorite)obj);
        }

        public AVItemBase GetItem(UPnPDevice device) {
            return _item ?? (_item = Utility.GetItemFromPath(device, Path));
        }

        public override int GetHashCode() {
            return (Path != null ? StringComparer.OrdinalIgnoreCase.GetHashCode(Path) : 0);
        }

        public static bool IsFavorite(string path) {
            return Get(path) != null;
        }

        public static void Remove(string path) {
            UtilityDataModel.SmartContextAction(context: null, action: ctx => {
                Favorite f = Get(path, ctx);
                if(f != null) {
                    ctx.DeleteObject(f);
                    ctx.SaveAndRefreshDataModel(ctx.Favorites, RefreshMode.ClientWins);
                }
            });
        }

        private bool Equals(Favorite favorite) {
            if(ReferenceEquals(null, favorite)) return false;
            if(ReferenceEquals(this, favorite)) return true;
            return favorite.Path.Equals(Path, StringComparison.OrdinalIgnoreCase);
        }

        public static bool operator ==(Favorite left, Favorite right) {
            return Equals(left, right);
        }

        public static bool operator !=(Favorite left, Favorite right) {
            return !Equals(left, right);
        }
    }
}
