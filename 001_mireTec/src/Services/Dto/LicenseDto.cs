/*
 * Serializable snapshot of license state, filled either from explicit values or copied from an
 * ILicense2. Both filling constructors set the same eleven properties, so whichever is used, the
 * DTO then holds plain settable values that no longer depend on the source object. The empty
 * constructor leaves everything at defaults for callers that fill the properties afterwards.
 */
using System;
using mireTec.Shared;
using mireTec.Shared.LicenseManagement;


namespace mireTec.Services.Dto
{
    [Serializable]
    public class LicenseDto
    {
        /// <summary>
        /// Assigns each argument straight to its property with no checks, so null strings, negative
        /// trial days or out-of-range dates are stored as given.
        /// </summary>
        public LicenseDto(DateTime installationDate, bool isFullVersion, int lastUpdateSequence, string licenseEmail, string licenseKey, string licenseName, eLicenseStatus licenseStatus, string licenseStatusMessage, ProductLicense productLicense, int trialDays, DateTime versionExpirationDate)
        {
            this.InstallationDate = installationDate;
            this.IsFullVersion = isFullVersion;
            this.LastUpdateSequence = lastUpdateSequence;
            this.LicenseEmail = licenseEmail;
            this.LicenseKey = licenseKey;
            this.LicenseName = licenseName;
            this.LicenseStatus = licenseStatus;
            this.LicenseStatusMessage = licenseStatusMessage;
            this.ProductLicense = productLicense;
            this.TrialDays = trialDays;
            this.VersionExpirationDate = versionExpirationDate;
        }



 
        /// <summary>
        /// Leaves every property at its default: strings and ProductLicense null, dates
        /// DateTime.MinValue, numbers zero, IsFullVersion false.
        /// </summary>
        public LicenseDto()
        {
            ;
        }

        /// <summary>
        /// Reads each member of the license once, at construction; a null license throws
        /// NullReferenceException on the first read.
        /// </summary>
        public LicenseDto(ILicense2 license)
        {
            this.InstallationDate = license.InstallationDate;
            this.IsFullVersion = license.IsFullVersion;
            this.LastUpdateSequence = license.LastUpdateSequence;
            this.LicenseEmail = license.LicenseEmail;
            this.LicenseKey = license.LicenseKey;
            this.LicenseName = license.LicenseName;
            this.LicenseStatus = license.LicenseStatus;
            this.LicenseStatusMessage = license.LicenseStatusMessage;
            this.ProductLicense = license.ProductLicense;
            this.TrialDays = license.TrialDays;
            this.VersionExpirationDate = license.VersionExpirationDate;
        }

        // Must be properties to be serialized
        public DateTime InstallationDate { get; set; }
        public bool IsFullVersion { get; set; }
        public int LastUpdateSequence { get; set; }
        public string LicenseEmail { get; set; }
        public string LicenseKey { get; set; }
        public string LicenseName { get; set; }
        public eLicenseStatus LicenseStatus { get; set; }
        public string LicenseStatusMessage { get; set; }
        public ProductLicense ProductLicense { get; set; }
        public int TrialDays { get; set; }
        public DateTime VersionExpirationDate { get; set; }
        

    }
}
