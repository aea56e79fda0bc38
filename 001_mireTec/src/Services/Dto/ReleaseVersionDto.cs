/*
 * Pairs a product name with a version and release date for display.
 */
using System;

namespace mireTec.Services.Dto
{
    public class ReleaseVersionDto
    {
        public string Version { get; set; }
        public string ProductName { get; set; }
        public DateTime ReleaseDate { get; set; }
        /// <summary>
        /// For ProductName "Editor" and Version "2.1" this gives "Editor v2.1 " plus the date in
        /// the current culture's short date pattern.
        /// </summary>
        public override string ToString()
        {
            return string.Format("{0} v{1} {2}", this.ProductName, this.Version,this.ReleaseDate.ToShortDateString());
        }
    }
}
