using System;
using Microsoft.MediaCenter.UI;
using Microsoft.MediaCenter.Media;
using Microsoft.Win32;
using OpenSource.UPnP;
using mireTec;
using mireTec.DLNA.MediaReceiver.Controllers;

namespace tubeCore.Code
{
    public interface IControllerHandler
    {
        // DLNA: 
        // Current instance of DLNA representing a UPnPDevice
        DLNA DLNA { set; }

        void Initialize(UPnPDevice device);
        void Invoke();
        /// <summary>
        /// Overload that passes the raising event's arguments through; the parameterless Invoke
        /// receives none.
        /// </summary>
        void Invoke(RequestViewEventArgs e);

        // Owner: is the current xml element that's raising an event
        ModelItem Owner { set; }
    }

    /// <summary>
    /// A class implementing several of these interfaces can satisfy every Path member with one
    /// public property, so they all share one value.
    /// </summary>
    public interface IPlaylistable
    {
        bool IsInPlaylist { get; set; }
        string PlaylistName { get; set; }
        string Path { get; set; }

        Command AddToPlaylist { get; set; }
        Command RemoveFromPlaylist { get; set; }

        bool IsPlaylistable { get; set; }
    }

    public interface IFavoritable
    {
        bool IsFavorite { get; set; }
        string Path { get; set; }

        Command AddToFavorites { get; set; }
        Command RemoveFromFavorites { get; set; }

        bool IsFavoritable { get; set; }
    }

    public interface IDownloadable
    {
        string Path { get; set; }

        Command AddToDownloads { get; set; }
        Command RemoveFromDownloads { get; set; }

        bool IsDownloadable { get; set; }
        bool IsDownloading { get; set; }
        /// <summary>
        /// An int, so download progress is reported only in whole steps.
        /// </summary>
        int PercentComplete { get; set; }
    }

    public interface IDisableImageDisplay
    {
        string Path { get; set; }

        Command EnableImageDisplay { get; set; }
        Command DisableImageDisplay { get; set; }

        bool IsImageDisplayDisabled { get; set; }
        bool IsImageDisableable { get; set; }
    }

    // Defines a named item with an image (used by Settings items)
    public interface INameImagePair
    {
        // Name: the name/caption of the item
        string Name { get; }

        // Image: The image of the item, used with lists (list tile)
        Image Image { get; }
    }
    
    public interface IRegistryValue
    {
        string Name { get; }
        string Description { get; }
        RegistryKey Key { get; }
        string RegistryValueName { get; }
        eRegistryValueType Type { get; }
        bool Visible { get; set; }
        /// <summary>
        /// Typed as object, so callers must cast according to Type.
        /// </summary>
        object Value { get; set; }
    }
    /// <summary>
    /// The four kinds of value a registry setting can hold; IRegistryValue.Type reports which one
    /// applies.
    /// </summary>
    public enum eRegistryValueType
    {
        Boolean,
        String,
        Enum,
        UInt
    }
}
