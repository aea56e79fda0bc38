/*
 * Reports mail-sending, licensing and contact-import events as activity strings; each method
 * formats its arguments into one line and returns whether SendActivity posted it.
 */
using System;
namespace mireTec.Services.Cloud
{
    // ReSharper disable once InconsistentNaming
    internal class TenCentMailActivities : ActivitiesBase, ITenCentMailActivities
    {
        public bool SendMailStarted(string provider, double max24HourSend, double maxSendRatePerSecond,
            double sentLast24Hours)
        {
            // Numbers are formatted with the current culture, so 0.5 may appear as 0,5;
            // SendActivity adds the missing trailing semicolon.
            var data = string.Format("Activity=SendMailStarted;Provider={0};Max24HourSend={1};MaxSendRatePerSecond={2};SendLast24Hours={3}", provider, max24HourSend, maxSendRatePerSecond, sentLast24Hours);
            return this.SendActivity(data);
        }

        public bool SendMailStopped(string provider, long sendCount, int blockedCount, int blackListCount,int reachedQuotaCount, double max24HourSend,
            double maxSendRatePerSecond, double sentLast24Hours)
        {
            // Like SendMailStarted, this line has no trailing semicolon, and SendActivity appends
            // it.
            var data = string.Format("Activity=SendMailStopped;Provider={0};SendCount={1};BlockedCount={2};BlackListCount={3};ReachedQuotaCount={4};Max24HourSend={5};MaxSendRatePerSecond={6};SendLast24Hours={7}", provider, sendCount, blockedCount, blackListCount, reachedQuotaCount, max24HourSend, maxSendRatePerSecond, sentLast24Hours);
            return this.SendActivity(data);
        }

        public bool Licensing(string edition, DateTime installDate)
        {
            // installDate is written in the current culture's default date and time format.
            var data = string.Format("Activity=Licensing;Edition={0};InstallDate={1};", edition, installDate);
            return this.SendActivity(data);
        }

        public bool ImportContactsCompleted(long totalContactsImported)
        {
            var data = string.Format("Activity=ImportContactsCompleted;TotalContactsImported={0};", totalContactsImported);
            return this.SendActivity(data);
        }

        public bool ImportContactsStarted()
        {
            // With no format arguments the text is sent as written.
            var data = string.Format("Activity=ImportContactsStarted;");
            return this.SendActivity(data);
        }
    }
}
