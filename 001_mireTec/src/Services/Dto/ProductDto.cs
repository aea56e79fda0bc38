/*
 * Plain settable description of a sellable product: names, descriptive texts, prices, an optional
 * sale window, feature codes, a download link and release data.
 */
using System;

namespace mireTec.Services.Dto
{
    public class ProductDto
    {
        public string Name { get; set; }
        public string FriendlyName { get; set; }
        public string LicenseProductName { get; set; }
        public string Description { get; set; }
        public string SummaryDescription { get; set; }
        public string LongDescription { get; set; }
        public decimal Price { get; set; }
        public decimal UsagePrice { get; set; }
        public string PriceTagLine { get; set; }
        public string PriceMotivator { get; set; }
        /// <summary>
        /// Nothing ties SalePrice to the sale window or checks that SaleStarts precedes SaleEnds.
        /// </summary>
        public decimal SalePrice { get; set; }
        public DateTime SaleStarts { get; set; }
        public DateTime SaleEnds { get; set; }
        public string SaleNotes { get; set; }
        public string FeatureCodes { get; set; }
        public Uri DownloadLink { get; set; }
        public string Version { get; set; }
        public DateTime ReleaseDate { get; set; } 

        #region Overrides of Object

        /// <summary>
        /// Shows only FriendlyName; when it is null, string.Format substitutes an empty string, so
        /// the result is "" rather than null.
        /// </summary>
        public override string ToString()
        {
            return string.Format("{0}", this.FriendlyName);
        }

        #endregion
    }
}
