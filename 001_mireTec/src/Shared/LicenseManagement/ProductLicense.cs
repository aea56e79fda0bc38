namespace mireTec.Shared.LicenseManagement
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// A licence key and the features it claims; License2 stores it and LicenseDto carries it.
    /// The key format and the algorithm that makes keys from the product's key lists are hidden
    /// data, not here: no key is made, and no key parses as valid.
    /// </summary>
    [Serializable]
    public class ProductLicense
    {
        /// <summary>
        /// For the serializers.
        /// </summary>
        public ProductLicense()
        {
            LicenseKey = string.Empty;
            ProductFeatures = ProductFeatures.None;
        }

        /// <summary>
        /// A key as entered: compared in capitals, without dashes or spaces.
        /// </summary>
        public ProductLicense(string licenseKey)
            : this()
        {
            LicenseKey = (licenseKey ?? string.Empty).ToUpperInvariant().Replace("-", "").Replace(" ", "");
        }

        public string LicenseKey { get; set; }

        public ProductFeatures ProductFeatures { get; set; }

        public bool IsValid()
        {
            return false;
        }

        /// <summary>
        /// The licence for the name and features from the key list: no key is made, so its key is
        /// empty.
        /// </summary>
        public static ProductLicense GenerateFeatureLicense(string name, ProductFeatures features, IList<Guid> keys)
        {
            return new ProductLicense { ProductFeatures = features };
        }
    }
}
