/*
 * Keeps one database record per path, holding a title, an item-type name, a last-updated time and
 * a flag that switches off image display, as an Entity Framework EntityObject. Static helpers add,
 * update, remove and query these records. Each helper runs its work inside
 * UtilityDataModel.SmartContextAction or SmartContextFunc, finds the record whose Path matches,
 * changes it, and saves through SaveAndRefreshDataModel with ClientWins. DisableImageRetrieval
 * creates the record when it is missing, but EnableImageRetrieval only clears the flag on a record
 * that already exists.
 */
using System;
using System.Linq;
using System.Runtime.Serialization;
using System.Windows.Forms;
using System.Data.Entity.Core.EntityClient;
using System.Data.Entity.Core.Objects;
using System.Data.Entity.Core.Objects.DataClasses;
using mireTec.Shared;
using mireTec.DLNA.MediaReceiver.Models.LegacyEntities;

namespace mireTec.Shared
{
    /// <summary>
    /// Mapped as the EDM entity "PathItem". Because IsReference is true, serialization keeps shared
    /// object references instead of copying them.
    /// </summary>
    [Serializable]
    [DataContract(IsReference = true)]
    [EdmEntityType(NamespaceName = "mireTec.Shared", Name = "PathItem")]
    public class PathItem : EntityObject
    {
        /// <summary>
        /// Backing fields for the mapped properties. Only the property setters write them, so every
        /// change is reported to the object context.
        /// </summary>
        private string _Path;
        private string _Title;
        private string _Type;
        private DateTime _Updated;
        private bool _DisableImageDisplay;

        /// <summary>
        /// Adds a record for the path, or updates the one already there. On update,
        /// DisableImageDisplay is left as it was. Updated always gets the local time from
        /// DateTime.Now.
        /// </summary>
        public static void Add(string path, string title, UtilityDataModel.ItemType type)
        {
            UtilityDataModel.SmartContextAction(null,
            ctx =>
            {
                var item = ctx.PathItems.FirstOrDefault(pi => pi.Path == path);
                if (item == null)
                {
                    ctx.AddToPathItems(new PathItem
                    {
                        Path = path,
                        Title = title,
                        Type = type.ToString(),
                        Updated = DateTime.Now
                    });
                }
                else
                {
                    item.Title = title;
                    item.Type = type.ToString();
                    item.Updated = DateTime.Now;
                }
                // Runs on both branches, so a new record and an edited one are each saved in the
                // same call.
                ctx.SaveAndRefreshDataModel(ctx.PathItems, RefreshMode.ClientWins);
            });
        }
        public static void DisableImageRetrieval(AVItemBase item)
        {
            UtilityDataModel.SmartContextAction(null,
            ctx =>
            {
                // Passing ctx lets GetOrCreate attach or edit the record in this same context, so
                // the save below includes it. The record's Title and Type are also refreshed from
                // the item.
                var pathItem = GetOrCreate(item, ctx);
                pathItem.DisableImageDisplay = true;
                ctx.SaveAndRefreshDataModel(ctx.PathItems, RefreshMode.ClientWins);
            });
        }
        public static void EnableImageRetrieval(AVItemBase item)
        {
            UtilityDataModel.SmartContextAction(null,
            ctx =>
            {
                // When no record exists nothing is saved. A missing record already reads as
                // enabled in IsImageDisplayDisabled.
                var pathItem = ctx.PathItems.FirstOrDefault(pi => pi.Path == item.Path);
                if (pathItem != null)
                {
                    pathItem.DisableImageDisplay = false;
                    ctx.SaveAndRefreshDataModel(ctx.PathItems, RefreshMode.ClientWins);
                }
            });
        }
        /// <summary>
        /// Returns false when the path has no record. The context can be passed in so this lookup
        /// joins a caller's existing context.
        /// </summary>
        public static bool IsImageDisplayDisabled(AVItemBase item, UtilityDataModel context = null)
        {
            return UtilityDataModel.SmartContextFunc(context,
            ctx =>
            {
                var pathItem = ctx.PathItems.FirstOrDefault(pi => pi.Path == item.Path);
                return pathItem != null && pathItem.DisableImageDisplay;
            });
        }
        /// <summary>
        /// Deletes the record for the path. When there is no such record, nothing is deleted and
        /// nothing is saved.
        /// </summary>
        public static void Remove(string path)
        {
            UtilityDataModel.SmartContextAction(null,
            ctx =>
            {
                var item = ctx.PathItems.FirstOrDefault(pi => pi.Path == path);
                if (item != null)
                {
                    ctx.DeleteObject(item);
                    ctx.SaveAndRefreshDataModel(ctx.PathItems, RefreshMode.ClientWins);
                }
            });
        }
        /// <summary>
        /// Returns the tracked record for the item's path, adding it to the context if needed, but
        /// never saves. The caller must save on the same context, as DisableImageRetrieval does.
        /// </summary>
        private static PathItem GetOrCreate(AVItemBase item, UtilityDataModel context = null)
        {
            return UtilityDataModel.SmartContextFunc(context,
            ctx =>
            {
                var pathItem = ctx.PathItems.FirstOrDefault(pi => pi.Path == item.Path);
                if (pathItem == null)
                {
                    pathItem = new PathItem
                    {
                        Path = item.Path,
                        Title = item.Title,
                        Type = item.ItemType().ToString(),
                        Updated = DateTime.Now
                    };
                    ctx.AddToPathItems(pathItem);
                }
                else
                {
                    pathItem.Title = item.Title;
                    pathItem.Type = item.ItemType().ToString();
                    pathItem.Updated = DateTime.Now;
                }
                return pathItem;
            });
        }

        /// <summary>
        /// Builds a detached entity with only the non-nullable fields set. Title and Type stay
        /// null, which their setters accept.
        /// </summary>
        public static PathItem CreatePathItem(string path, DateTime updated, bool disableImageDisplay)
        {
            return new PathItem
            {
                Path = path,
                Updated = updated,
                DisableImageDisplay = disableImageDisplay
            };
        }

        [EdmScalarProperty(EntityKeyProperty = true, IsNullable = false)]
        [DataMember]
        public string Path
        {
            get
            {
                return _Path;
            }
            set
            {
                ReportPropertyChanging("Path");
                // isNullable is false, so StructuralObject.SetValidValue throws a
                // ConstraintException when given a null key.
                _Path = StructuralObject.SetValidValue(value, false);
                ReportPropertyChanged("Path");
            }
        }

        [EdmScalarProperty]
        [DataMember]
        public string Title
        {
            get
            {
                return _Title;
            }
            set
            {
                ReportPropertyChanging("Title");
                // isNullable is true, so a null title is stored as is.
                _Title = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("Title");
            }
        }

        [EdmScalarProperty]
        [DataMember]
        public string Type
        {
            get
            {
                return _Type;
            }
            set
            {
                ReportPropertyChanging("Type");
                _Type = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("Type");
            }
        }

        [EdmScalarProperty(IsNullable = false)]
        [DataMember]
        public DateTime Updated
        {
            get
            {
                return _Updated;
            }
            set
            {
                ReportPropertyChanging("Updated");
                // DateTime is a value type, so no null check applies here.
                _Updated = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("Updated");
            }
        }

        [EdmScalarProperty(IsNullable = false)]
        [DataMember]
        public bool DisableImageDisplay
        {
            get
            {
                return _DisableImageDisplay;
            }
            set
            {
                ReportPropertyChanging("DisableImageDisplay");
                // Calls ReportPropertyChanging before assigning and ReportPropertyChanged after
                // it. Change tracking relies on this order to record the original value.
                _DisableImageDisplay = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("DisableImageDisplay");
            }
        }
    }
}
