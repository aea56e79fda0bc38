/*
 * Older read-only item model for browsed media: it adds IsCollection, IsDevice, a settable IsRoot
 * and WriteStatus, and its Parent is of this same type, so a tree of devices, containers and items
 * can be walked from any node.
 */
using OpenSource.UPnP;
using System;
using System.Collections.ObjectModel;
using System.Drawing;

namespace mireTec.DLNA.MediaReceiver.Models.LegacyEntities
{
    public interface IAVItem
    {
        UPnPDevice Device { get; }
        String Id { get; }

        IAVItem Parent { get; }

        String ParentId { get; }

        /// <summary>
        /// Very often the DLNA_PROFILE.THUMB is scaled too big or the image is not rectangular for being displayed nicely in a Grid or DataTable
        /// </summary>
        Bitmap Icon { get; }

        Uri IconUri { get; }

        String Title { get; }

        String Description { get; }

        String Path { get; }

        Boolean HasPath { get; }

        Boolean IsCollection { get; }

        Boolean IsDevice { get; }

        /// <summary>
        /// IsRoot is the only member with a setter, so a node's root flag can change after the item
        /// exists.
        /// </summary>
        Boolean IsRoot { get; set; }

        Boolean NeverPlayable { get; }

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

        Uri AlbumArtUrl { get; }

        String WriteStatus { get; }

        #region Attributes

        String Format { get; }

        String Class { get; }

        String Subject { get; }

        /// <summary>
        /// ResList and DescList are observable collections, so bound views update when entries are
        /// added or removed.
        /// </summary>
        ObservableCollection<ResElement> ResList { get; }

        #endregion
    }
}
