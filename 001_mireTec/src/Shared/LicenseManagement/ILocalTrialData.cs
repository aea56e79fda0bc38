/*
 * Records first run, last run and expiry, serializes to a string, and computes expiry from an
 * install date.
 */
namespace mireTec.Shared.LicenseManagement
{
    using System;

    public interface ILocalTrialData
    {
        DateTime DateTimeOfFirstRun { get; set; }
        DateTime DateTimeOfLastRun { get; set; }
        DateTime ExpirationDate { get; set; }

        string Serialize();

        DateTime CalculateExpirationDate(DateTime installDate);

    }
}
