/*
 * Compares Download rows by Path alone, so "Music/A" and "music/a" count as the same row in sets
 * and lookups.
 */
namespace mireTec.Shared
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// Downloads are the same when their paths are, ignoring case.
    /// </summary>
    public class DownloadEqualityComparer : IEqualityComparer<Download>
    {
        public bool Equals(Download x, Download y)
        {
            if (ReferenceEquals(x, y)) return true;
            if (ReferenceEquals(x, null) || ReferenceEquals(y, null)) return false;
            return string.Equals(x.Path, y.Path, StringComparison.OrdinalIgnoreCase);
        }

        public int GetHashCode(Download obj)
        {
            // Same ordinal case-insensitive rule as Equals, so equal paths hash alike; a null Path
            // gives 0.
            return obj.Path == null ? 0 : StringComparer.OrdinalIgnoreCase.GetHashCode(obj.Path);
        }
    }
}
