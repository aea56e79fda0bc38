/*
 * Maps an entity for one playlist entry keyed by a file path, carrying an optional title and type
 * name, the time it was last written and a link to its Playlist. Static Add, Get and Remove go
 * through UtilityDataModel, with each lookup run in the context that then saves. Add places new
 * entries in the playlist that Playlist.GetDefault supplies. Equality and hashing use Path
 * ordinally without regard to case. GetItem resolves the path to an AVItemBase for a UPnP device
 * and keeps the first non-null result on the instance.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Data.Entity.Core.Objects;
using System.Data.Entity.Core.Objects.DataClasses;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using OpenSource.UPnP;
using mireTec.DLNA.MediaReceiver.Models.LegacyEntities;

namespace mireTec.Shared
{
    [Serializable]
    [EdmEntityType(NamespaceName = "mireTec.Shared", Name = "PlaylistPath")]
    [DataContract(IsReference = true)]
    public class PlaylistPath : EntityObject
    {
        /// <summary>
        /// Cache for GetItem; it is not a mapped property, so it is not stored with the row.
        /// </summary>
        private AVItemBase _item;
        private string _Path;
        private string _Title;
        private DateTime _Updated;
        private string _Type;

        public PlaylistPath()
        {
            // Stamps the construction time so Updated never stays at DateTime's default; Add and
            // CreatePlaylistPath overwrite it.
            Updated = DateTime.Now;
        }

        /// <summary>
        /// Matches on the path, the key, whatever title the row was stored with; null is returned
        /// when nothing matches.
        /// </summary>
        public static PlaylistPath Get(string title, string path, UtilityDataModel context = null)
        {
            return UtilityDataModel.SmartContextFunc(context, ctx => (from d in ctx.PlaylistPaths where d.Path == path select d).FirstOrDefault());
        }

        /// <summary>
        /// Inserts a new row into the default playlist, or refreshes Title, Type and Updated on the
        /// row already stored with this path. The save runs in both cases.
        /// </summary>
        public static void Add(string path, string title, UtilityDataModel.ItemType type)
        {
            UtilityDataModel.SmartContextAction(null,
                ctx =>
                {
                    // The lookup runs in ctx, so an entity changed in the else branch is tracked
                    // and the save below writes those changes.
                    var playlistPath = PlaylistPath.Get(title, path, ctx);

                    if (playlistPath == null)
                    {
                        // New entries always join the default playlist, fetched in ctx so both
                        // ends of the relationship belong to one context; an existing entry keeps
                        // its playlist. Type stores the enum value's ToString text.
                        ctx.AddToPlaylistPaths(new PlaylistPath
                                                   {
                                                       Playlist = Playlist.GetDefault(ctx),
                                                       Path = path,
                                                       Title = title,
                                                       Type = type.ToString(),
                                                       Updated = DateTime.Now
                                                   });
                    }
                    else
                    {
                        // The row may have been stored under another title.
                        playlistPath.Title = title;
                        // Type and Updated are overwritten too, so Updated records the latest Add
                        // for this path.
                        playlistPath.Type = type.ToString();
                        playlistPath.Updated = DateTime.Now;
                    }

                    ctx.SaveAndRefreshDataModel(ctx.PlaylistPaths, RefreshMode.ClientWins);
                });
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            // An exact type test, so a derived type never equals a PlaylistPath.
            if (obj.GetType() != typeof(PlaylistPath)) return false;
            return Equals((PlaylistPath)obj);
        }

        public override int GetHashCode()
        {
            // Uses the same case-insensitive comparer as Equals, so "C:\Music\a.mp3" and
            // "c:\music\A.MP3" are equal and share a hash; a null Path hashes to 0.
            return Path == null ? 0 : StringComparer.OrdinalIgnoreCase.GetHashCode(Path);
        }

        public AVItemBase GetItem(UPnPDevice device)
        {
            // Resolves once and caches per instance. The device matters only on the first call
            // that yields a non-null item, and later calls with another device return the cached
            // item. A null result is not cached, so the next call tries again.
            return _item ?? (_item = Utility.GetItemFromPath(device, Path));
        }

        public static void Remove(string title, string path)
        {
            // The title is forwarded to Get, which ignores it, so the match is by path alone;
            // nothing is saved when no row matches.
            UtilityDataModel.SmartContextAction(null,
                ctx =>
                {
                    var playlistPath = PlaylistPath.Get(title, path, ctx);

                    if (playlistPath != null)
                    {
                        ctx.DeleteObject(playlistPath);
                        ctx.SaveAndRefreshDataModel(ctx.PlaylistPaths, RefreshMode.ClientWins);
                    }
                });
        }

        /// <summary>
        /// Removes the row stored with this path, whatever its title.
        /// </summary>
        public static void Remove(string path)
        {
            // The "Default" argument only fills the title slot, which the lookup does not use.
            PlaylistPath.Remove("Default", path);
        }

        private bool Equals(PlaylistPath playlistPath)
        {
            if (ReferenceEquals(null, playlistPath)) return false;
            if (ReferenceEquals(this, playlistPath)) return true;
            // Ordinal, case-insensitive comparison of the two paths.
            return playlistPath.Path.Equals(Path, StringComparison.OrdinalIgnoreCase);
        }

        public static bool operator ==(PlaylistPath left, PlaylistPath right)
        {
            // Resolves to the static object.Equals, which handles nulls and same references and
            // then calls the Equals(object) override.
            return (Equals(left, right));
        }

        public static bool operator !=(PlaylistPath left, PlaylistPath right)
        {
            return (!Equals(left, right));
        }

        /// <summary>
        /// Builds an unattached entry with no title, type or playlist set.
        /// </summary>
        public static PlaylistPath CreatePlaylistPath(string path, DateTime updated)
        {
            return new PlaylistPath
                       {
                           Path = path,
                           Updated = updated
                       };
        }

        /// <summary>
        /// Path is the entity key and may not be null; SetValidValue with false throws on null.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty = true, IsNullable = false)]
        [DataMember]
        public string Path
        {
            get { return _Path; }
            set
            {
                ReportPropertyChanging("Path");
                _Path = StructuralObject.SetValidValue(value, false);
                ReportPropertyChanged("Path");
            }
        }

        [EdmScalarProperty]
        [DataMember]
        public string Title
        {
            get { return _Title; }
            set
            {
                ReportPropertyChanging("Title");
                // SetValidValue with true accepts null, so Title, like Type below, may be empty in
                // the row.
                _Title = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("Title");
            }
        }

        [EdmScalarProperty(IsNullable = false)]
        [DataMember]
        public DateTime Updated
        {
            get { return _Updated; }
            set
            {
                ReportPropertyChanging("Updated");
                _Updated = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("Updated");
            }
        }

        [EdmScalarProperty]
        [DataMember]
        public string Type
        {
            get { return _Type; }
            set
            {
                ReportPropertyChanging("Type");
                _Type = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("Type");
            }
        }

        [DataMember]
        [XmlIgnore]
        [SoapIgnore]
        [EdmRelationshipNavigationProperty("mireTec.Shared", "FK_PlaylistName", "Playlist")]
        public Playlist Playlist
        {
            // Reads and writes the Value of the same reference that PlaylistReference returns, so
            // a change through one is seen through the other.
            get { return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Playlist>("mireTec.Shared.FK_PlaylistName", "Playlist").Value; }
            set { ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Playlist>("mireTec.Shared.FK_PlaylistName", "Playlist").Value = value; }
        }

        [DataMember]
        [Browsable(false)]
        public EntityReference<Playlist> PlaylistReference
        {
            // Browsable(false) hides it from designers. A null assignment is ignored, and a
            // non-null one is installed as this entity's reference through
            // InitializeRelatedReference.
            get { return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Playlist>("mireTec.Shared.FK_PlaylistName", "Playlist"); }
            set
            {
                if (value != null)
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<Playlist>("mireTec.Shared.FK_PlaylistName", "Playlist", value);
                }
            }
        }
    }
}
