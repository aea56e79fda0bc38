using System;
using System.Collections.Generic;
using Microsoft.MediaCenter.UI;

namespace tubeCore.Code
{
    /// <summary>
    /// One source of media on the main menu (DLNA is the one kind): its menu entries, its search
    /// and its playback. Description is its name on the menu.
    /// </summary>
    public abstract class ApplicationExperience : ModelItem
    {
        /// <summary>
        /// Unique among the application's channels; its thumbnail on the menu carries the same Id.
        /// </summary>
        public int Id { get; set; }

        /// <summary>
        /// When it was last found; one not found for a while is dropped from the menu.
        /// </summary>
        public DateTime LastUpdated { get; set; }

        public abstract MenuCategory CreateMenuCategory(IModelItemOwner owner);

        public abstract ThumbnailCommand CreateThumbnailCommand(IModelItemOwner owner);

        public abstract IList<SearchResult> Search(string value);

        public abstract void StartPlayback(string mediaPath);

        public abstract void StopPlayback();
    }
}
