namespace mireTec.Shared
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.IO;
    using mireTec.DLNA.MediaReceiver.Models.LegacyEntities;

    /// <summary>
    /// The resume points of played items: the playback monitor sets the position while an item
    /// plays and saves it when playback ends, into a small file per item (named by the item's
    /// Guid) in the Resume folder of the storage folder, so it outlives the program.
    /// </summary>
    public static partial class Utility
    {
        private static readonly Dictionary<Guid, KeyValuePair<TimeSpan, string>> ResumePoints = new Dictionary<Guid, KeyValuePair<TimeSpan, string>>();

        private static string GetResumeFilePath(AVItem item)
        {
            return Path.Combine(SystemStoragePath, "Resume", item.Guid + ".resume");
        }

        /// <summary>
        /// Keeps the position reached in an item, with the local file it was played from (none
        /// when it plays from its server). Nothing is written until SavePlaybackResumeDataToStorage.
        /// </summary>
        public static void SetPlaybackResumeData(AVItem item, TimeSpan position)
        {
            string path = item.PlaybackUri != null && item.PlaybackUri.IsFile ? item.PlaybackUri.LocalPath : string.Empty;
            lock (ResumePoints)
            {
                ResumePoints[item.Guid] = new KeyValuePair<TimeSpan, string>(position, path);
            }
        }

        /// <summary>
        /// Moves the position kept for an item into its resume file.
        /// </summary>
        public static void SavePlaybackResumeDataToStorage(AVItem item)
        {
            lock (ResumePoints)
            {
                KeyValuePair<TimeSpan, string> point;
                if (!ResumePoints.TryGetValue(item.Guid, out point))
                {
                    return;
                }

                string file = GetResumeFilePath(item);
                Directory.CreateDirectory(Path.GetDirectoryName(file));
                File.WriteAllLines(file, new[] { point.Key.Ticks.ToString(CultureInfo.InvariantCulture), point.Value });
                ResumePoints.Remove(item.Guid);
            }
        }

        /// <summary>
        /// The saved position of an item and the file it refers to, or null when there is none.
        /// </summary>
        public static TimeSpan? GetPlaybackResumeData(AVItem item, out string resumePath)
        {
            KeyValuePair<TimeSpan, string> point;
            lock (ResumePoints)
            {
                if (ResumePoints.TryGetValue(item.Guid, out point))
                {
                    resumePath = point.Value;
                    return point.Key;
                }
            }

            string file = GetResumeFilePath(item);
            if (!File.Exists(file))
            {
                resumePath = null;
                return null;
            }

            string[] lines = File.ReadAllLines(file);
            resumePath = lines.Length > 1 ? lines[1] : string.Empty;
            return TimeSpan.FromTicks(long.Parse(lines[0], CultureInfo.InvariantCulture));
        }

        /// <summary>
        /// Forgets the resume point of an item, kept and saved.
        /// </summary>
        internal static void ClearPlaybackResumeData(AVItem item)
        {
            lock (ResumePoints)
            {
                ResumePoints.Remove(item.Guid);
            }

            string file = GetResumeFilePath(item);
            if (File.Exists(file))
            {
                File.Delete(file);
            }
        }
    }

    /// <summary>
    /// The resume point of an item, as Utility keeps it.
    /// </summary>
    public static class AVItemResumeExtensions
    {
        public static bool CanResume(this AVItem item)
        {
            string resumePath;
            return Utility.GetPlaybackResumeData(item, out resumePath) != null;
        }

        /// <summary>
        /// Where playback resumes, TimeSpan.Zero when there is no resume point.
        /// </summary>
        public static TimeSpan PlaybackStartPosition(this AVItem item)
        {
            string resumePath;
            return Utility.GetPlaybackResumeData(item, out resumePath) ?? TimeSpan.Zero;
        }

        public static void ResetStartPosition(this AVItem item)
        {
            Utility.ClearPlaybackResumeData(item);
        }
    }
}
