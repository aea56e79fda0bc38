namespace mireTec.Shared
{
    using System.Collections.Concurrent;
    using mireTec.DLNA.MediaReceiver.Models.LegacyEntities;

    /// <summary>
    /// What the utility data knows of a media item: its kind, and its rows in the favorites, the
    /// download queue, the playlist and the path items, all keyed by its Path.
    /// </summary>
    public static class AVItemBaseExtensions
    {
        // The file of each row removed from the queue or cleared, by item path, kept until
        // DownloadedFilePath gives it to the caller that deletes the file.
        private static readonly ConcurrentDictionary<string, string> ReleasedFilePaths = new ConcurrentDictionary<string, string>();

        /// <summary>
        /// The kind of an item as the utility data stores it: a device, a collection or an item.
        /// </summary>
        public static UtilityDataModel.ItemType ItemType(this AVItemBase item)
        {
            if (item.IsDevice)
                return UtilityDataModel.ItemType.Device;
            return item.IsCollection ? UtilityDataModel.ItemType.Collection : UtilityDataModel.ItemType.Item;
        }

        public static bool IsFavorite(this AVItemBase item)
        {
            return Favorite.IsFavorite(item.Path);
        }

        public static void AddToFavorites(this AVItemBase item)
        {
            Favorite.Add(item.Path, item.Title, item.ItemType());
        }

        public static void RemoveFromFavorites(this AVItemBase item)
        {
            Favorite.Remove(item.Path);
        }

        public static void AddToDownloadQueue(this AVItemBase item)
        {
            Download.Add(item.Path, item.Title, item.ItemType());
        }

        public static void RemoveFromDownloadQueue(this AVItemBase item)
        {
            KeepFilePath(item);
            Download.Remove(item.Path);
        }

        /// <summary>
        /// The item's row in the download queue, or null when it is not queued.
        /// </summary>
        public static Download GetDownload(this AVItem item)
        {
            return Download.Get(item.Path);
        }

        /// <summary>
        /// Whether the item is in the download queue, pending or done.
        /// </summary>
        public static bool IsDownload(this AVItem item)
        {
            return Download.IsDownload(item.Path);
        }

        /// <summary>
        /// The file the agent downloads the item to; once its row is removed or cleared, the file
        /// it had, given once; null when there is none.
        /// </summary>
        public static string DownloadedFilePath(this AVItem item)
        {
            Download download = item.GetDownload();
            string released;
            if (download != null && !string.IsNullOrEmpty(download.FilePath))
                return download.FilePath;
            return ReleasedFilePaths.TryRemove(item.Path, out released) ? released : null;
        }

        /// <summary>
        /// Resets the item's download row (error, progress and file) so the agent downloads it again.
        /// </summary>
        public static void ClearDownloadError(this AVItem item)
        {
            KeepFilePath(item);
            Download.ClearForDownload(item.Path);
        }

        private static void KeepFilePath(AVItemBase item)
        {
            Download download = Download.Get(item.Path);
            if (download != null && !string.IsNullOrEmpty(download.FilePath))
                ReleasedFilePaths[item.Path] = download.FilePath;
        }

        public static void AddToPlaylist(this AVItemBase item)
        {
            PlaylistPath.Add(item.Path, item.Title, item.ItemType());
        }

        public static void EnableImageDisplay(this AVItemBase item)
        {
            PathItem.EnableImageRetrieval(item);
        }

        public static void DisableImageDisplay(this AVItemBase item)
        {
            PathItem.DisableImageRetrieval(item);
        }
    }
}
