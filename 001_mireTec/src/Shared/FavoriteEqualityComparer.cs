/*
 * Compares Favorite rows by Path only, ignoring case, so "Video/X" and "video/x" are one favorite.
 */
namespace mireTec.Shared
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// Favorites are the same when their paths are, ignoring case.
    /// </summary>
    public class FavoriteEqualityComparer : IEqualityComparer<Favorite>
    {
        public bool Equals(Favorite x, Favorite y)
        {
            if (ReferenceEquals(x, y)) return true;
            if (ReferenceEquals(x, null) || ReferenceEquals(y, null)) return false;
            return string.Equals(x.Path, y.Path, StringComparison.OrdinalIgnoreCase);
        }

        public int GetHashCode(Favorite obj)
        {
            // Hashes by the same case-insensitive rule as Equals, keeping equal paths in one
            // bucket; a null Path gives 0.
            return obj.Path == null ? 0 : StringComparer.OrdinalIgnoreCase.GetHashCode(obj.Path);
        }
    }
}
