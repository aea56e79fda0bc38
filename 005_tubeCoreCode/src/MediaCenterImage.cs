/*
 * Builds Media Center images for icons and for cached thumbnails. Each icon property loads a
 * resource image at 32 by 32 on its first read and reuses it afterwards. Bitmaps are saved as PNG
 * in the thumbnail cache folder under a name made from cachedName, or a new GUID if it is empty,
 * and are returned as file-URI images. An existing cached file is reused without saving again.
 * GetItemTypeIcon maps a favorite's item type to one of the icons and a display name.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Security.Principal;
using Microsoft.MediaCenter.UI;
using mireTec.Shared;
using Image = Microsoft.MediaCenter.UI.Image;
using Size = Microsoft.MediaCenter.UI.Size;
using ItemType = mireTec.Shared.UtilityDataModel.ItemType;

namespace tubeCore.Code
{
    public static class MediaCenterImage
    {
        /// <summary>
        /// Null until the matching property is first read.
        /// </summary>
        private static Image _folder;
        private static Image _movie;
        private static Image _star;
        private static Image _satellite;

        public static Image Folder
        {
            get { return _folder ?? (_folder = GetMediaCenterCompatibleImage("resx://tubeCore/tubeCore.Resources/folder48", 32)); }
        }

        public static Image Movie
        {
            get { return _movie ?? (_movie = GetMediaCenterCompatibleImage("resx://tubeCore/tubeCore.Resources/movie48", 32)); }
        }

        public static Image Star
        {
            get { return _star ?? (_star = GetMediaCenterCompatibleImage("resx://tubeCore/tubeCore.Resources/star_box48", 32)); }
        }

        public static Image Satellite
        {
            get { return _satellite ?? (_satellite = GetMediaCenterCompatibleImage("resx://tubeCore/tubeCore.Resources/satellite48", 32)); }
        }

        public static Image GetMediaCenterCompatibleImage(System.Drawing.Image image, string cachedName = null)
        {
            // A width of -1 turns off resizing in the overload below, which resizes only when
            // newWidth > 0.
            return GetMediaCenterCompatibleImage(image, -1, -1, cachedName);
        }

        public static Image GetMediaCenterCompatibleImage(string uri, int size)
        {
            // The one size value is used for both width and height.
            return new Image(uri, new ImageRequirements(new Size(size, size)));
        }

        public static Image GetMediaCenterCompatibleImage(System.Drawing.Image image, int newWidth, int maxHeight, string cachedName = null)
        {
            Image mediaCenterImage = null;
            string uriPath;
            // With no cachedName a fresh GUID name is made, so the file never exists yet and the
            // image is always saved.
            var filePath = GetImageFilePath(cachedName, out uriPath);

            try
            {
                // When the cached file already exists, the passed image is not resized or saved;
                // the file on disk is used as it is.
                if (!File.Exists(filePath))
                {
                    var imageToSave = newWidth > 0
                                ? Utility.ResizeImage(image, newWidth, maxHeight)
                                : image;

                    // If there is nothing to save, null is returned.
                    if (imageToSave != null)
                    {
                        imageToSave.Save(filePath, ImageFormat.Png);
                        mediaCenterImage = new Image(uriPath);
                    }
                }
                else
                {
                    mediaCenterImage = new Image(uriPath);
                }
            }
            catch (Exception ex)
            {
                // Any failure while resizing, saving or loading is logged, and null is returned
                // instead of the exception.
                Logger.TraceErr(ex);
            }

            return mediaCenterImage;
        }

        public static string GetImageFilePath(string cachedName, out string uriPath)
        {
            var dirInfo = new DirectoryInfo(Utility.ThumbnailCachePath);
            // The cache folder is created on first use, and built-in Users are given read and
            // execute rights to it.
            if (!dirInfo.Exists)
            {
                Logger.TraceWarn("Creating {0}", dirInfo.FullName);
                dirInfo.Create();

                FileAccessSecurity.AllowReadAndExecuteRights(dirInfo.FullName, WellKnownSidType.BuiltinUsersSid);
            }

            cachedName = string.IsNullOrEmpty(cachedName)
                             ? Guid.NewGuid().ToString()
                             : Utility.MakeValidFileName(cachedName, "_");
            // The name is appended directly to FullName with no separator added, e.g. FullName
            // "X\cache\" and name "clip" give "X\cache\clip.png".
            var filePath = string.Format("{0}{1}.png", dirInfo.FullName, cachedName);
            uriPath = string.Format("{0}://{1}", Uri.UriSchemeFile, filePath);
            return filePath;
        }

        public static Image GetItemTypeIcon(ItemType type, out string typeName)
        {
            Image img;
            switch (type)
            {
                case ItemType.Collection:
                    img = MediaCenterImage.Folder;
                    typeName = Resources.Favorites_Type_Collection;
                    break;
                case ItemType.Item:
                    img = MediaCenterImage.Movie;
                    typeName = Resources.Favorites_Type_Item;
                    break;
                case ItemType.Device:
                    img = MediaCenterImage.Star;
                    typeName = Resources.Favorites_Type_Device;
                    break;
                default:
                    // Any other ItemType value throws, so a new item type needs its own case here.
                    throw new ArgumentOutOfRangeException();
            }

            return img;
        }
    }
}
