using System;
using System.Collections.Generic;
using System.Diagnostics;
using mireTec.Shared;
using mireTec.Shared.LicenseManagement;
using Xunit;

namespace mireTec.Tests
{
    public class LicenseTests
    {
        /// <summary>
        /// The add-in's status rule (Application.GetLicenseStatus): Licensed only when the key made
        /// for the stored name is the stored key, else Trial while days are left, else Expired.
        /// </summary>
        [Fact]
        public void ANewStoreIsInItsTrialUntilTheTrialDatePasses()
        {
            // A new store: no trial, licence or streaming address rows yet.
            Config.Remove(Constants.ApplicationName, "Binary2");
            Config.Remove(Constants.ApplicationName, "Binary3");
            Config.Remove(Constants.ApplicationName, "ServerStreamingAddress");
            LicenseManager manager = LicenseManager.Load();
            manager.GetLicense().LicenseKey = "ABCDE-12345-FGHIJ-67890";

            // No key list (the cloud stand-in gives none, the hidden ones are absent): a made-up
            // key is not the key made for the name, so the trial's days decide.
            Assert.NotEqual(manager.GetLicense().LicenseKey, manager.GetLicense().GenerateLicenseKey("Jane Doe", null, new List<Guid>()));
            Assert.Equal(14, DaysLeft(manager));
            Assert.Equal("127.0.0.1", manager.ServerStreamingAddress);

            // The first run moved 30 days back: the trial ended 16 days ago.
            LicenseManager.InitializeFirstRunData(DateTime.Now.AddDays(-30));
            Assert.Equal(-16, DaysLeft(LicenseManager.Load()));
        }

        [Fact]
        public void SavedSettingsAreReadBackByANewManager()
        {
            int port = new Random().Next(1024, 65535);

            LicenseManager.Instance.LoggingEnabled = false;
            LicenseManager.Instance.TraceLevel = TraceLevel.Verbose;
            LicenseManager.Instance.StreamingPort = port;

            LicenseManager loaded = LicenseManager.Load();
            Assert.False(loaded.LoggingEnabled);
            Assert.Equal(TraceLevel.Verbose, loaded.TraceLevel);
            Assert.Equal(port, loaded.StreamingPort);
        }

        private static double DaysLeft(LicenseManager manager)
        {
            return (manager.GetLocalTrialData().ExpirationDate.Date - DateTime.Now.Date).TotalDays;
        }
    }
}
