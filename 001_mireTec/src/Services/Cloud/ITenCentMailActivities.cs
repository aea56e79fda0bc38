/*
 * Contract for reporting contact-import and mail-send runs, with their send quotas and counts,
 * plus edition and install date; every member returns a bool.
 */
using System;

namespace mireTec.Services.Cloud
{
    public interface ITenCentMailActivities : IActivities
    {
        bool ImportContactsCompleted(Int64 totalContactsImported);
        bool ImportContactsStarted();
        bool SendMailStarted(string provider, Double max24HourSend, Double maxSendRatePerSecond, Double sentLast24Hours);
        bool Licensing(string edition, DateTime installDate);
        /// <summary>
        /// Takes the same three quota values as SendMailStarted, alongside the final counts.
        /// </summary>
        bool SendMailStopped(string provider, Int64 sendCount, Int32 blockedCount, Int32 blackListCount, Int32 reachedQuotaCount, Double max24HourSend, Double maxSendRatePerSecond, Double sentLast24Hours);
    }
}
