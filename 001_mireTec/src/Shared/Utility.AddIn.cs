namespace mireTec.Shared
{
    using System;
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.IO;

    /// <summary>
    /// Helpers only the Media Center add-in (tubeCore) calls: its folders, display paths, file
    /// names and images.
    /// </summary>
    public static partial class Utility
    {
        /// <summary>
        /// The Media Center folder of the host (on Windows %windir%\ehome), where its fonts are:
        /// here the host provides it as the folder ehome beside its program.
        /// </summary>
        public static DirectoryInfo ehomeFolder
        {
            get { return new DirectoryInfo(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ehome")); }
        }

        /// <summary>
        /// The add-in's data folder, the one that holds the utility database.
        /// </summary>
        public static string DataPath
        {
            get { return UtilityDataStorageFolder.FullName; }
        }

        /// <summary>
        /// The folder of the converted thumbnails, ending with a separator: the add-in empties it
        /// at start and joins file names straight to it.
        /// </summary>
        public static string ThumbnailCachePath
        {
            get { return Path.Combine(TemporaryStoragePath, "Thumbnails") + Path.DirectorySeparatorChar; }
        }

        /// <summary>
        /// A media server path (separator, server name, folders, title) as shown to the user: the
        /// outer separators dropped and the inner ones replaced, e.g. "/Server/Videos/" with '>'
        /// gives "Server>Videos".
        /// </summary>
        public static string MakeVisiblePath(string path, char replacement)
        {
            return path.Trim(Path.DirectorySeparatorChar).Replace(Path.DirectorySeparatorChar, replacement);
        }

        /// <summary>
        /// The name with each character a file name cannot hold replaced.
        /// </summary>
        public static string MakeValidFileName(string name, string replacement)
        {
            foreach (char c in Path.GetInvalidFileNameChars())
            {
                name = name.Replace(c.ToString(), replacement);
            }

            return name;
        }

        /// <summary>
        /// Deletes the file, or the folder with all it holds; a failure is only logged.
        /// </summary>
        public static void SafeDelete(FileSystemInfo info)
        {
            try
            {
                var directory = info as DirectoryInfo;
                if (directory != null)
                {
                    directory.Delete(true);
                }
                else
                {
                    info.Delete();
                }
            }
            catch (Exception e)
            {
                Logger.TraceErr(e);
            }
        }

        /// <summary>
        /// A copy of the image newWidth wide, its height in proportion, made smaller still when
        /// that height is more than maxHeight. Null for a null image.
        /// </summary>
        public static Image ResizeImage(Image image, int newWidth, int maxHeight)
        {
            if (image == null)
            {
                return null;
            }

            int newHeight = image.Height * newWidth / image.Width;
            if (newHeight > maxHeight)
            {
                newWidth = image.Width * maxHeight / image.Height;
                newHeight = maxHeight;
            }

            var resized = new Bitmap(newWidth, newHeight);
            using (Graphics graphics = Graphics.FromImage(resized))
            {
                graphics.InterpolationMode = InterpolationMode.HighQualityBicubic;
                graphics.DrawImage(image, 0, 0, newWidth, newHeight);
            }

            return resized;
        }
    }
}
