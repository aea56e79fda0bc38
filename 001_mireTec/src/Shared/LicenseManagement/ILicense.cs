/*
 * License data (dates, trial days, key, name, email, update sequence) that raises property change
 * notifications. ILicense2 adds the current ProductLicense, its status, message and full-version
 * flag, and key generation from a name, features and Guid keys. It also adds UpdateLicenseStatus,
 * which refreshes and returns the status, and ActivateLicense, which takes a name, key and Guid
 * keys and returns a Boolean.
 */
namespace mireTec.Shared.LicenseManagement
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;

    public interface ILicense : INotifyPropertyChanged
    {
        DateTime InstallationDate { get; set; }
        DateTime VersionExpirationDate { get; set; }
        Int32 TrialDays { get; set; }
        String LicenseKey { get; set; }
        String LicenseName { get; set; }
        String LicenseEmail { get; set; }
        Int32 LastUpdateSequence { get; set; }

        string Serialize();

        string GenerateLicenseKey(String name, String email, IList<Guid> keys);
    }

    public interface ILicense2 : ILicense, INotifyPropertyChanged
    {
        ProductLicense ProductLicense { get; }

        eLicenseStatus LicenseStatus { get; }

        String LicenseStatusMessage { get; }

        Boolean IsFullVersion { get; }

        ProductLicense GenerateLicenseKey(string name, ProductFeatures features, IList<Guid> keys);

        eLicenseStatus UpdateLicenseStatus();

        Boolean ActivateLicense(String licenseName, String licenseKey, IList<Guid> keys);
    }
}
