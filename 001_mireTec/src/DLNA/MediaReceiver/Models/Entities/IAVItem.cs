/*
 * Read-only view of a media item browsed from a UPnP device: its identity, parent link, icon,
 * title and metadata fields, plus observable lists of resource and desc elements that can be
 * watched for changes.
 */
using OpenSource.UPnP;
using System;
using System.Collections.ObjectModel;
using System.Drawing;

namespace mireTec.DLNA.MediaReceiver.Models.Entities
{
    public interface IAVItem
    {
        UPnPDevice Device { get; }
        String Id { get; }
        Boolean Restricted { get; }
        /// <summary>
        /// Parent is typed as the legacy item interface, not this one, so walking upward from here
        /// moves into the legacy model.
        /// </summary>
        LegacyEntities.IAVItem Parent { get; }
        String ParentID { get; }
        Bitmap Icon { get; }
        Uri IconUri { get; }
        String Title { get; }
        String Description { get; }
        String Path { get; }
        Boolean HasPath { get; }
        ObservableCollection<ResElement> ResList { get; }
        String Class { get; }
        String Subject { get; }
        String Format { get; }
        String Contributor { get; }
        String Creator { get; }
        DateTime Date { get; }
        String Language { get; }
        String Publisher { get; }
        String Relation { get; }
        String Rights { get; }
        ObservableCollection<DescElement> DescList { get; }

        String Identifier { get; }
        String Coverage { get; }
        String Source { get; }
        String Type { get; }

        Boolean NeverPlayable { get; }

        Uri AlbumArtUrl { get; }
    }
}
