/*
 * Compares search results by the Favorite each one holds. Both equality and hashing go to
 * FavoriteEqualityComparer so they agree, which Except in FavoritesPage needs.
 */
using System.Collections.Generic;
using mireTec.Shared;

namespace tubeCore.Code
{
    class FavoritesSearchResultEqualityComparer : IEqualityComparer<SearchResult>
    {
        private FavoriteEqualityComparer Comparer { get; set; } 

        public FavoritesSearchResultEqualityComparer()
        {
            Comparer = new FavoriteEqualityComparer();
        }

        public bool Equals(SearchResult x, SearchResult y)
        {
            // Throws InvalidCastException if either Item is not a Favorite.
            return Comparer.Equals((Favorite)x.Item, (Favorite)y.Item);
        }

        public int GetHashCode(SearchResult obj)
        {
            return Comparer.GetHashCode((Favorite) obj.Item);
        }
    }
}
