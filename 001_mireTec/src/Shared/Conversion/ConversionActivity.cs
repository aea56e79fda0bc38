using System;
using System.IO;

namespace mireTec.Shared.Conversion
{
    /// <summary>
    /// The progress record of one conversion, written by the converter program and read by the
    /// launchers and the downloader, across processes. It stood on a named memory map (see
    /// FileMap); named maps are process-local under Mono, so it is kept in the file
    /// name.activity in the conversion folder instead. The writer replaces the whole file at
    /// once, so a reader never sees half a record.
    /// </summary>
    public class ConversionActivity
    {
        public const string ACTIVITY_EXTENSION = ".activity";

        private readonly string _filePath;

        public ConversionActivity(long total, long current, long fileSize, int percent, string source, string output)
        {
            DownloadTotal = total;
            DownloadCurrent = current;
            CurrentFileSize = fileSize;
            PercentComplete = percent;
            Source = source;
            Output = output;
        }

        private ConversionActivity(string filePath)
        {
            _filePath = filePath;
        }

        public long DownloadTotal { get; set; }
        public long DownloadCurrent { get; set; }
        public long CurrentFileSize { get; set; }
        public int PercentComplete { get; set; }
        public bool IsDownloading { get; set; }
        public string Source { get; set; }
        public string Output { get; set; }

        public static ConversionActivity CreateReader(string name, bool global)
        {
            return CreateReader(name, 4096, global);
        }

        /// <summary>
        /// A reader of the record called name. The size and namespace of the map no longer
        /// matter: the file is seen by every process. Like a new map, a new reader starts with
        /// no record, so one left over from an earlier conversion of the same name is removed.
        /// </summary>
        public static ConversionActivity CreateReader(string name, int size, bool global)
        {
            ConversionActivity reader = new ConversionActivity(Path.Combine(MessageConstants.ConversionFileStoragePath, name + ACTIVITY_EXTENSION));
            if (File.Exists(reader._filePath))
            {
                File.Delete(reader._filePath);
            }

            return reader;
        }

        /// <summary>
        /// The converter's side: the record called name in the given conversion folder.
        /// </summary>
        public static ConversionActivity CreateWriter(string directory, string name, string source, string output)
        {
            // A named map needs no folder; its file does.
            Directory.CreateDirectory(directory);
            ConversionActivity writer = new ConversionActivity(Path.Combine(directory, name + ACTIVITY_EXTENSION));
            writer.Source = source;
            writer.Output = output;
            return writer;
        }

        /// <summary>
        /// Reads the record again; false while the converter has not written one yet.
        /// </summary>
        public bool Refresh()
        {
            if (!File.Exists(_filePath))
            {
                return false;
            }

            try
            {
                using (BinaryReader reader = new BinaryReader(File.Open(_filePath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite | FileShare.Delete)))
                {
                    DownloadTotal = reader.ReadInt64();
                    DownloadCurrent = reader.ReadInt64();
                    CurrentFileSize = reader.ReadInt64();
                    PercentComplete = reader.ReadInt32();
                    IsDownloading = reader.ReadBoolean();
                    Source = reader.ReadString();
                    Output = reader.ReadString();
                }

                return true;
            }
            catch (IOException e)
            {
                Logger.TraceErr(e);
                return false;
            }
        }

        /// <summary>
        /// Publishes the record: written beside the file, then put in its place.
        /// </summary>
        public void Write()
        {
            string temporaryPath = _filePath + ".tmp";

            using (BinaryWriter writer = new BinaryWriter(File.Create(temporaryPath)))
            {
                writer.Write(DownloadTotal);
                writer.Write(DownloadCurrent);
                writer.Write(CurrentFileSize);
                writer.Write(PercentComplete);
                writer.Write(IsDownloading);
                writer.Write(Source ?? string.Empty);
                writer.Write(Output ?? string.Empty);
            }

            if (File.Exists(_filePath))
            {
                File.Replace(temporaryPath, _filePath, null);
            }
            else
            {
                File.Move(temporaryPath, _filePath);
            }
        }
    }
}
