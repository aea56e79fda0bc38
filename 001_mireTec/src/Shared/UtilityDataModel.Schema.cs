using System.Data.Entity.Core.Metadata.Edm;
using System.Data.Entity.Core.Objects.DataClasses;
using mireTec.Shared;

// Entity Framework finds the entity classes of UtilityDataModel through these attributes: the
// assembly holds attribute-mapped classes, and the two relationships of UtilityDataModel.csdl.
[assembly: EdmSchema]
[assembly: EdmRelationship("mireTec.Shared", "FK_ApplicationName", "Application", RelationshipMultiplicity.One, typeof(Application), "Config", RelationshipMultiplicity.Many, typeof(Config), true)]
[assembly: EdmRelationship("mireTec.Shared", "FK_PlaylistName", "Playlist", RelationshipMultiplicity.ZeroOrOne, typeof(Playlist), "PlaylistPath", RelationshipMultiplicity.Many, typeof(PlaylistPath))]
