namespace mireTec.Shared
{
    using System;
    using System.Data.Entity.Core.Objects;
    using System.IO;
    using System.Linq;
    using System.Reflection;

    /// <summary>
    /// Utility members of the data model: the change signal of the utility data, and the resources
    /// and files the SQLite bootstrap reads.
    /// </summary>
    public static partial class Utility
    {
        private const string UtilityDataChangedFileName = "UtilityData.changed";

        /// <summary>
        /// The file whose change tells every process that the utility data has changed.
        /// </summary>
        private static string UtilityDataChangedPath
        {
            get { return Path.Combine(UtilityDataStorageFolder.FullName, UtilityDataChangedFileName); }
        }

        /// <summary>
        /// Watches the change signal of the utility data: the handler is called, in this or
        /// another process, after TriggerUtilityDataWatchers.
        /// </summary>
        public static FileSystemWatcher CreateUtilityDataWatcher(FileSystemEventHandler handler)
        {
            UtilityDataStorageFolder.Create();
            var watcher = new FileSystemWatcher(UtilityDataStorageFolder.FullName, UtilityDataChangedFileName)
                {
                    NotifyFilter = NotifyFilters.LastWrite | NotifyFilters.FileName
                };
            watcher.Changed += handler;
            watcher.Created += handler;
            watcher.EnableRaisingEvents = true;
            return watcher;
        }

        /// <summary>
        /// Signals the watchers of every process that the utility data has changed.
        /// </summary>
        public static void TriggerUtilityDataWatchers()
        {
            UtilityDataStorageFolder.Create();
            File.WriteAllText(UtilityDataChangedPath, DateTime.Now.Ticks.ToString());
        }

        /// <summary>
        /// Marks every download as no longer downloading, so that none stays flagged once the
        /// downloader has stopped.
        /// </summary>
        public static void ClearAllDownloads()
        {
            UtilityDataModel.SmartContextAction(null, ctx =>
            {
                foreach (var download in ctx.Downloads.Where(d => d.IsDownloading))
                {
                    download.IsDownloading = false;
                }
                ctx.SaveAndRefreshDataModel(ctx.Downloads, RefreshMode.ClientWins);
            });
        }

        /// <summary>
        /// The bytes of a resource of this library, or null when it has no such resource.
        /// </summary>
        public static byte[] ReadResource(string resourceName)
        {
            using (Stream stream = typeof(Utility).Assembly.GetManifestResourceStream(resourceName))
            {
                if (stream == null)
                    return null;

                using (var memory = new MemoryStream())
                {
                    stream.CopyTo(memory);
                    return memory.ToArray();
                }
            }
        }

        /// <summary>
        /// Loads the assembly held in a resource of this library, or null when it has no such
        /// resource.
        /// </summary>
        public static Assembly LoadAssemblyResource(string resourceName)
        {
            byte[] bytes = ReadResource(resourceName);
            return bytes == null ? null : Assembly.Load(bytes);
        }

        /// <summary>
        /// Whether both files exist and hold the same bytes.
        /// </summary>
        public static bool FileCompare(string firstPath, string secondPath)
        {
            return File.Exists(firstPath) && File.Exists(secondPath) &&
                   File.ReadAllBytes(firstPath).SequenceEqual(File.ReadAllBytes(secondPath));
        }
    }
}
