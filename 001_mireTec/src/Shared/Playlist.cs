/*
 * Maps an entity for a named playlist, with static helpers that find, create and delete playlists
 * by name through UtilityDataModel. GetDefault finds or creates the playlist named "Default", and
 * PlaylistPath.Add uses it to place new entries. Get accepts an optional context so a lookup can
 * run in the same context the caller saves with. Equality and hashing use Name compared ordinally
 * without regard to case. PlaylistPaths exposes the entries related to a playlist through
 * FK_PlaylistName.
 */
using System;
using System.Data;
using System.Linq;
using System.Data.Entity.Core.Objects;
using System.Data.Entity.Core.Objects.DataClasses;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace mireTec.Shared
{
    [Serializable]
    [DataContract(IsReference = true)]
    [EdmEntityType(NamespaceName = "mireTec.Shared", Name = "Playlist")]
    public class Playlist : EntityObject
    {
        /// <summary>
        /// Name of the playlist that GetDefault finds or creates.
        /// </summary>
        const string DefaultPlaylistName = "Default";

        private string _Name;

        public Playlist()
        {
        }

        public static Playlist Get(string name, UtilityDataModel context = null)
        {
            return UtilityDataModel.SmartContextFunc(context, ctx => (from d in ctx.Playlists where d.Name == name select d).FirstOrDefault());
        }

        public static void Add(string name)
        {
            // Unlike Application.Add, this returns nothing and saves whether or not a row was
            // added.
            UtilityDataModel.SmartContextAction(null, ctx =>
            {
                var playlist = Playlist.Get(name, ctx);

                if (playlist == null)
                {
                    ctx.AddToPlaylists(Playlist.CreatePlaylist(name));
                }

                ctx.SaveAndRefreshDataModel(ctx.Playlists, RefreshMode.ClientWins);
            });
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            // An exact type test, so a derived type never equals a Playlist.
            if (obj.GetType() != typeof(Playlist)) return false;
            return Equals((Playlist)obj);
        }

        public override int GetHashCode()
        {
            // Hashes with the same case-insensitive comparer Equals uses, so "Rock" and "ROCK" are
            // equal and share a hash; a null Name hashes to 0.
            return Name == null ? 0 : StringComparer.OrdinalIgnoreCase.GetHashCode(Name);
        }

        public static void Remove(string name)
        {
            // The lookup runs in ctx so DeleteObject acts on an entity that ctx tracks; nothing is
            // saved when the name is not found.
            UtilityDataModel.SmartContextAction(null, ctx => 
            {
                var playlist = Playlist.Get(name, ctx);

                if (playlist != null)
                {
                    ctx.DeleteObject(playlist);
                    ctx.SaveAndRefreshDataModel(ctx.Playlists, RefreshMode.ClientWins);
                }
            });

        }

        private bool Equals(Playlist playlist)
        {
            if (ReferenceEquals(null, playlist)) return false;
            if (ReferenceEquals(this, playlist)) return true;
            // Ordinal, case-insensitive comparison of the two names.
            return playlist.Name.Equals(Name, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Returns the entity as ctx sees it, so a caller can relate new rows to it within that
        /// same context, as PlaylistPath.Add does.
        /// </summary>
        internal static Playlist GetDefault(UtilityDataModel context = null)
        {
            return UtilityDataModel.SmartContextFunc(context, ctx =>
            {
                var defaultPlaylist = (from playlist in ctx.Playlists where playlist.Name == DefaultPlaylistName select playlist).FirstOrDefault();

                if (defaultPlaylist == null)
                {
                    ctx.AddToPlaylists(Playlist.CreatePlaylist(DefaultPlaylistName));
                    ctx.SaveAndRefreshDataModel(ctx.Playlists, RefreshMode.ClientWins);
                    // Queries again after saving; if this still finds nothing, the check below
                    // turns that into a DataException instead of returning null.
                    defaultPlaylist = (from playlist in ctx.Playlists where playlist.Name == DefaultPlaylistName select playlist).FirstOrDefault();
                }

                if (defaultPlaylist == null)
                {
                    throw new DataException("Could not find or create a Default row in Playlist table.");
                }

                return defaultPlaylist;
            });
        }

        public static bool operator ==(Playlist left, Playlist right)
        {
            // Resolves to the static object.Equals, which handles nulls and same references and
            // then calls the Equals(object) override.
            return (Equals(left, right));
        }

        public static bool operator !=(Playlist left, Playlist right)
        {
            return (!Equals(left, right));
        }

        /// <summary>
        /// Builds an unattached instance with only Name set.
        /// </summary>
        public static Playlist CreatePlaylist(string name)
        {
            return new Playlist
                       {
                           Name = name
                       };
        }

        /// <summary>
        /// Name is the entity key and may not be null; SetValidValue with false throws on null.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty = true, IsNullable = false)]
        [DataMember]
        public string Name
        {
            get { return _Name; }
            set
            {
                ReportPropertyChanging("Name");
                _Name = StructuralObject.SetValidValue(value, false);
                ReportPropertyChanged("Name");
            }
        }

        /// <summary>
        /// The many side of FK_PlaylistName, whose other end PlaylistPath.Playlist and
        /// PlaylistReference expose. A null assignment is ignored.
        /// </summary>
        [SoapIgnore]
        [XmlIgnore]
        [DataMember]
        [EdmRelationshipNavigationProperty("mireTec.Shared", "FK_PlaylistName", "PlaylistPath")]
        public EntityCollection<PlaylistPath> PlaylistPaths
        {
            get { return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<PlaylistPath>("mireTec.Shared.FK_PlaylistName", "PlaylistPath"); }
            set
            {
                if (value != null)
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<PlaylistPath>("mireTec.Shared.FK_PlaylistName", "PlaylistPath", value);
                }
            }
        }
    }
}
