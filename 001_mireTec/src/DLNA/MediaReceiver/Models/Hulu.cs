using System;
using System.Linq;

namespace mireTec.DLNA.MediaReceiver.Models
{
    /// <summary>
    /// Hulu shows as served through PlayOn.
    /// </summary>
    public static class Hulu
    {
        /// <summary>
        /// The address of a show's thumbnail picture on Hulu's image host, named after the show title
        /// in lower case with '_' for anything other than letters and digits; null for no title.
        /// </summary>
        public static Uri GetHuluShowPictureUri(string showTitle)
        {
            if (string.IsNullOrEmpty(showTitle))
            {
                return null;
            }

            string name = new string(showTitle.ToLowerInvariant().Select(c => char.IsLetterOrDigit(c) ? c : '_').ToArray());
            return new Uri("http://assets.huluim.com/shows/show_thumbnail_" + name + ".jpg");
        }
    }
}
