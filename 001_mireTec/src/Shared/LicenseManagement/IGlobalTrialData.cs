/*
 * Trial data with installation and expiry dates, trial days, a beta flag and license details,
 * serializable to a string and able to generate a license key.
 */
namespace mireTec.Shared.LicenseManagement
{
    using System;

    public interface IGlobalTrialData
    {        
        DateTime InstallationDate { get; set; }
        DateTime VersionExpirationDate { get; set; }
        Int32 TrialDays { get; set; }
        Boolean InBeta { get; set; }
        String LicenseKey { get; set; }
        String LicenseName { get; set; }
        String LicenseEmail { get; set; }

        string Serialize();

        string GenerateLicenseKey();
    }
}
