/*
 * Tests the cloud client against a separate CloudService.exe process, which StartCloud launches
 * with an emptied data folder and the port taken from the CloudServiceAddress setting. The tests
 * then check the files that process writes or the status it returns. xUnit makes a new instance
 * for each test and disposes it afterwards, so each started process is killed before the next
 * test. The service-down test never calls StartCloud, so its calls reach a port where nothing
 * listens.
 */
using System;
using System.Configuration;
using System.Diagnostics;
using System.IO;
using mireTec.DLNA.MediaReceiver.Models.LegacyEntities;
using mireTec.Services.Cloud;
using mireTec.Shared;
using Xunit;

namespace mireTec.Tests
{
    /// <summary>
    /// The cloud client against the cloud stand-in (bin/CloudService.exe), started by each test
    /// that needs it on the port of the CloudServiceAddress setting and stopped after it.
    /// </summary>
    public class CloudTests : IDisposable
    {
        /// <summary>
        /// Resolved under the test bin folder from the CloudDataFolder setting; StartCloud deletes
        /// and recreates it so a test only sees its own records.
        /// </summary>
        private readonly string _dataFolder = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, ConfigurationManager.AppSettings["CloudDataFolder"]);
        /// <summary>
        /// Stays null in tests that never call StartCloud, and Dispose then has nothing to stop.
        /// </summary>
        private Process _cloud;

        [Fact]
        public void ActivityReachesTheCloud()
        {
            StartCloud();

            Assert.True(ActivitiesFactory.A<IMediaActivities>().PlaybackStarted(new AVItem { Path = "/Server/Intro" }));

            // Assert.Single needs exactly one file under Activities; that holds only because
            // StartCloud emptied the folder first.
            string record = File.ReadAllText(Assert.Single(Directory.GetFiles(Path.Combine(_dataFolder, "Activities"))));
            Assert.Contains("Data=Activity=PlaybackStarted;Path=/Server/Intro;Position=00:00:00;ExternalIPAddress=127.0.0.1;", record);
            Assert.Contains("CallerAddress=127.0.0.1", record);
        }

        [Fact]
        public void PaymentIsRefused()
        {
            StartCloud();
            string status;

            using (GeneralClient client = GeneralClient.NewClient())
            {
                Assert.False(client.DoPayment(new CreditCardInformation { PurchaseAmount = "29.95", CardNumber = "4111111111111111" }, out status));
            }

            // The status is comma-separated and its fourth field, index 3, must begin with "Not
            // paid"; a status with fewer than four fields makes this line throw instead of failing
            // the assertion.
            Assert.StartsWith("Not paid", status.Split(',')[3]);
        }

        [Fact]
        public void CallsFailWithoutEndingTheProgramWhenTheServiceIsDown()
        {
            string status;
            string completed = null;

            using (GeneralClient client = GeneralClient.NewClient())
            {
                // Captures the event message so it can be checked after the client is disposed.
                client.OnCheckForUpdateProgressCompleted += (sender, args) => completed = args.Message;

                // With no service running, each call must return false rather than throw;
                // DoPayment still has to set a non-empty status.
                Assert.False(client.DoPayment(new CreditCardInformation(), out status));
                Assert.False(client.CheckForUpdate("tubeCoreV2", new Version(1, 0)));
            }

            Assert.False(string.IsNullOrEmpty(status));
            Assert.Equal("The update check failed.", completed);
        }

        public void Dispose()
        {
            if (_cloud != null)
            {
                // Waiting for exit after Kill releases the port before the next test starts its
                // own process.
                _cloud.Kill();
                _cloud.WaitForExit();
                _cloud.Dispose();
            }
        }

        private void StartCloud()
        {
            if (Directory.Exists(_dataFolder))
            {
                Directory.Delete(_dataFolder, true);
            }

            Directory.CreateDirectory(_dataFolder);
            int port = new Uri(ConfigurationManager.AppSettings["CloudServiceAddress"]).Port;
            // The process arguments are the quoted data folder, then the port, for example
            // "C:\bin\CloudData" 52171.
            var start = new ProcessStartInfo(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "CloudService.exe"), string.Format("\"{0}\" {1}", _dataFolder, port))
            {
                UseShellExecute = false,
                RedirectStandardOutput = true
            };
            _cloud = Process.Start(start);

            // The stand-in prints its first line once it is listening.
            _cloud.StandardOutput.ReadLine();
        }
    }
}
