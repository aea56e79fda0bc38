using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using mireTec.Shared;
using mireTec.Shared.LicenseManagement;
using Xunit;

namespace mireTec.Tests
{
    /// <summary>
    /// The add-in's jobs that reach the cloud, run as a user runs them: in the stand-in host's
    /// shell (AddInTests.RunShell), with the cloud stand-in on port 52161 (a new data folder per
    /// test). The shell keeps its data in the tests' store (testdata), so a test sets the stored
    /// trial dates and streaming address through LicenseManager before it starts the shell.
    /// </summary>
    public class AddInCloudJobsTests : IDisposable
    {
        private const string Products = "tubeCoreV2;tubeCore;29.95;2.1.0.0;2024-03-01;";

        /// <summary>
        /// The GUID keeps each test instance's cloud folder apart, so no test sees files that
        /// another one wrote. Dispose deletes the folder recursively.
        /// </summary>
        private readonly string _cloudData = Path.Combine(Path.GetTempPath(), "mireTec-addin-cloud-" + Guid.NewGuid().ToString("N"));

        /// <summary>
        /// The cloud process of this instance. Its standard output is redirected so the constructor
        /// can block on its first line.
        /// </summary>
        private readonly Process _cloud;

        public AddInCloudJobsTests()
        {
            // CloudService.exe and the weather sample are both taken from the test assembly's base
            // directory.
            string bin = AppDomain.CurrentDomain.BaseDirectory;
            Directory.CreateDirectory(Path.Combine(_cloudData, "weather"));
            File.WriteAllText(Path.Combine(_cloudData, "products.txt"), Products);
            // The forecast file is named after postal code 20910, the code that Settings("20910")
            // passes. The weather test expects Partly Sunny from it.
            File.Copy(Path.Combine(bin, "WeatherData", "weather", "20910.xml"), Path.Combine(_cloudData, "weather", "20910.xml"));
            // The data folder is quoted because the temp path may contain spaces. UseShellExecute
            // must be false for RedirectStandardOutput to work.
            _cloud = Process.Start(new ProcessStartInfo(Path.Combine(bin, "CloudService.exe"), "\"" + _cloudData + "\" 52161") { UseShellExecute = false, RedirectStandardOutput = true });

            // The stand-in prints its first line once it is listening.
            _cloud.StandardOutput.ReadLine();
            // Sets the stored first-run date to now in the shared store, so every test starts in a
            // fresh trial. The licensing test's "14 days remaining" follows from this.
            LicenseManager.InitializeFirstRunData(DateTime.Now);
        }

        [Fact]
        public void LicensingPageShowsTheTrialRefusesTheTypedKeyAndShowsTheTrialExpired()
        {
            // Types a name into field [9] and a key into field [10] through the keyboard page,
            // then activates with both. The key is expected to be refused for that name, so the
            // status is still the trial.
            string text = AddInTests.RunShell("MediaCenterShell.Licensing", Settings("20910"),
                "9", "call GoToKeyboard 9 false true", "type 1 Jane Doe", "back",
                "call GoToKeyboard 10 false true", "type 1 ABCDE-12345-FGHIJ-67890", "back",
                "call ActivateLicense \"Jane Doe\" \"ABCDE-12345-FGHIJ-67890\"", "dialog Ok", "call get_LicenseStatus");

            Assert.Contains("page KeyboardPage", text);
            Assert.Contains("[9] UserName: text \"Jane Doe\"", text);
            Assert.Contains("[10] LicenseKey: text \"ABCDE-12345-FGHIJ-67890\"", text);
            Assert.Contains("dialog \"tubeCore\": The license key is not valid for this name.", text);
            Assert.Contains("called Application.get_LicenseStatus: \"Trial (14 days remaining)\"", text);

            // The first run moved 30 days back: the trial ended 16 days ago.
            LicenseManager.InitializeFirstRunData(DateTime.Now.AddDays(-30));
            // A second shell run reads the moved first-run date from the store. The cloud process
            // keeps running between the two runs.
            text = AddInTests.RunShell("MediaCenterShell.Licensing", Settings("20910"), "9", "call get_LicenseStatus");
            Assert.Contains("called Application.get_LicenseStatus: \"Trial expired\"", text);
        }

        [Fact]
        public void PurchaseChecksTheCardAndIsAnsweredUnpaid()
        {
            // Three rounds of the card form. The first card number differs from the later one only
            // in its last digit, and only the CardNumber error is read. The second round sets no
            // CVV2, so the CVV2 error is read too. The third round is complete and goes on to the
            // confirm page and ExecutePurchase. ExpYear is always next year, so the expiry is
            // never in the past.
            string text = AddInTests.RunShell("MediaCenterShell.Purchase", Settings("20910"),
                "14",
                "set Application.CreditCardInfo.CardNumber 4111 1111 1111 1112",
                "set Application.CreditCardInfo.ExpMonth 12",
                "set Application.CreditCardInfo.ExpYear " + (DateTime.Now.Year + 1),
                "set Application.CreditCardInfo.CVV2 123",
                "call GoToConfirmPurchasePage", "get Application.CreditCardFormErr.CardNumber",
                "set Application.CreditCardInfo.CardNumber 4111 1111 1111 1111",
                "set Application.CreditCardInfo.ExpMonth 12",
                "set Application.CreditCardInfo.ExpYear " + (DateTime.Now.Year + 1),
                "call GoToConfirmPurchasePage", "get Application.CreditCardFormErr.CardNumber", "get Application.CreditCardFormErr.CVV2",
                "set Application.CreditCardInfo.CardNumber 4111 1111 1111 1111",
                "set Application.CreditCardInfo.ExpMonth 12",
                "set Application.CreditCardInfo.ExpYear " + (DateTime.Now.Year + 1),
                "set Application.CreditCardInfo.CVV2 123",
                "call GoToConfirmPurchasePage", "call ExecutePurchase", "show", "?did not go through");

            Assert.Contains("purchaseAmount = \"29.95\"", text);
            // The month, year and card-type choices start at their first entries, and the year
            // list starts at the current year.
            Assert.Contains("CardExpMonthChoice: choice \"01\" of (0) \"01\" (1) \"02\"", text);
            Assert.Contains("CardExpYearChoice: choice \"" + DateTime.Now.Year + "\"", text);
            Assert.Contains("CardCreditCardTypeChoice: choice \"MasterCard\" of (0) \"MasterCard\" (1) \"Visa\" (2) \"Amex\" (3) \"Discover\"", text);
            // Collects the printed form-error lines in output order: the first round's CardNumber,
            // then the second round's CardNumber and CVV2. Trim drops any carriage return left by
            // splitting on '\n' alone.
            string[] errors = text.Split('\n').Where(l => l.StartsWith("Application.CreditCardFormErr.", StringComparison.Ordinal)).Select(l => l.Trim()).ToArray();
            Assert.Equal(new[] { "Application.CreditCardFormErr.CardNumber = True", "Application.CreditCardFormErr.CardNumber = False", "Application.CreditCardFormErr.CVV2 = True" }, errors);
            Assert.Contains("page ConfirmCreditCardInfoPage", text);
            Assert.Contains("cardType = \"Visa\"", text);
            // The cloud program takes no payments, so the purchase is expected to end with its
            // refusal text.
            Assert.Contains("Message = \"The purchase did not go through: Not paid: the stand-in cloud service takes no payments.\"", text);

            // No price for the product: the card form is not offered.
            File.WriteAllText(Path.Combine(_cloudData, "products.txt"), string.Empty);
            // Only the start line is sent here. The page reached straight after it shows whether
            // the card form was offered.
            text = AddInTests.RunShell("MediaCenterShell.Purchase", Settings("20910"), "14");
            Assert.Contains("page CreditCardEditNotAvailablePage", text);
        }

        [Fact]
        public void UpdateCheckAnnouncementAndLogFile()
        {
            // The service's log, in the store both programs share.
            Directory.CreateDirectory(Path.GetDirectoryName(Utility.LogFilePath));
            // One known line in the shared log file lets the test compare the uploaded copy with
            // it exactly.
            File.WriteAllText(Utility.LogFilePath, "a line of the service's log");
            string text;
            try
            {
                text = AddInTests.RunShell("MediaCenterShell.Update", Settings("20910"),
                    "8", "choose 4 1", "show", "14", "call get_AnnouncementText", "?\"Your trial", "call CheckForUpdate", "dialog Ok", "call SendLogFile");
            }
            finally
            {
                // Deleted even when the shell run throws, so the shared store does not keep this
                // test's log.
                File.Delete(Utility.LogFilePath);
            }

            Assert.Contains("[4] Page.Settings[1].Choice: choice True", text);
            // In the trial the menu announces the trial's end; a new version is announced only
            // when there is no trial notice, that is, in a licensed copy.
            Assert.Contains("called Application.get_AnnouncementText: \"Your trial ends in 14 days.\"", text);
            // Both the dialog and UpdateStatus name the product and the version from products.txt.
            Assert.Contains("dialog \"Update\": A new version is available: tubeCoreV2 v2.1.0.0", text);
            Assert.Contains("Application.UpdateStatus = \"A new version is available: tubeCoreV2 v2.1.0.0", text);
            Assert.Contains("Application.SendLogFileStatus = \"The log file has been sent.\"", text);
            // SendLogFile is expected to leave exactly one file under the cloud's Logs folder that
            // holds the log's text. Assert.Single fails on zero files and on more than one.
            Assert.Equal("a line of the service's log", File.ReadAllText(Assert.Single(Directory.GetFiles(Path.Combine(_cloudData, "Logs")))));

            // The stand-in's latest version is the add-in's own.
            Version version = AssemblyName.GetAssemblyName(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "tubeCore.dll")).Version;
            File.WriteAllText(Path.Combine(_cloudData, "products.txt"), Products.Replace("2.1.0.0", version.ToString()));
            text = AddInTests.RunShell("MediaCenterShell.Update", Settings("20910"), "call CheckForUpdate");
            Assert.Contains("Application.UpdateStatus = \"You have the latest version.\"", text);
        }

        [Fact]
        public async Task TestingPageTestsTheNetworkAtTheStreamingAddressAndPlaysTheTestVideos()
        {
            // Stored through LicenseManager before the shell starts, because the shell reads the
            // streaming address and port from the shared store. Port 52163 is none of the ports in
            // Settings.
            LicenseManager.Instance.ServerStreamingAddress = "127.0.0.1";
            LicenseManager.Instance.StreamingPort = 52163;
            var listener = new HttpListener();
            listener.Prefixes.Add("http://127.0.0.1:52163/tubeCore/");
            listener.Start();
            // Answers one request only and returns its path, so the test can check which page the
            // network test fetched. If no request comes, closing the listener makes GetContext
            // throw, and awaiting served rethrows that error.
            Task<string> served = Task.Run(() =>
            {
                HttpListenerContext context = listener.GetContext();
                byte[] page = Encoding.UTF8.GetBytes("<html><body>tubeCore</body></html>");
                context.Response.OutputStream.Write(page, 0, page.Length);
                context.Response.Close();
                return context.Request.Url.AbsolutePath;
            });
            string text;
            try
            {
                text = AddInTests.RunShell("MediaCenterShell.Testing", Settings("20910"),
                    "call GoToTestingPage", "call NetworkConnectionTest", "call MPEGVideoTest", "call WMVVideoTest", "call WMV9VideoTest");
            }
            finally
            {
                // Closed after the shell ends, whether or not the shell threw, so the port is
                // freed.
                listener.Close();
            }

            Assert.Equal("/tubeCore/default.htm", await served);
            Assert.Contains("Model.NetworkConnectionStatus = \"The network connection works.\"", text);
            // The video tests are checked only by the URLs the shell reports playing, built from
            // the stored address, the port and /tubeCore/. The listener answers only the first
            // request, so no video data is checked.
            Assert.Contains("playing Video: http://127.0.0.1:52163/tubeCore/videotest.mpg", text);
            Assert.Contains("Model.PlaybackStatus = \"Playing\"", text);
            Assert.Contains("playing Video: http://127.0.0.1:52163/tubeCore/videotest.wmv", text);
            Assert.Contains("playing Video: http://127.0.0.1:52163/tubeCore/videotest9.wmv", text);
        }

        [Fact]
        public void WeatherIsForTheHostsPostalCodeElseForTheZipCodeByIP()
        {
            // The look-up by address gives a ZIP code with no forecast: the weather shown comes
            // from the host's postal code.
            File.WriteAllText(Path.Combine(_cloudData, "zipbyip.txt"), "127.0.0.1 99999");
            string text = AddInTests.RunShell("MediaCenterShell.Weather", Settings("20910"), "get Application.WeatherInfo.Current", "?Partly Sunny");
            Assert.Contains("Application.WeatherInfo.Current = \"Partly Sunny\"", text);

            // Now the look-up by address gives 20910, and Settings(null) leaves PostalCode empty.
            // The same forecast can then only come through the look-up by address.
            File.WriteAllText(Path.Combine(_cloudData, "zipbyip.txt"), "127.0.0.1 20910");
            text = AddInTests.RunShell("MediaCenterShell.Weather", Settings(null), "get Application.WeatherInfo.Current", "?Partly Sunny");
            Assert.Contains("Application.WeatherInfo.Current = \"Partly Sunny\"", text);
        }

        [Fact]
        public void HelloPlaybackAndDownloadReportsAreRecorded()
        {
            // A new server name each time: its item has no resume point or queue row from an earlier run.
            string serverName = "Activity Test Server " + Guid.NewGuid().ToString("N").Substring(0, 8);
            // The item's key in the store: a slash, the server name, then Clip, the file's name
            // without its .mpg extension.
            string path = "/" + serverName + "/Clip";
            string bin = AppDomain.CurrentDomain.BaseDirectory;
            // A fresh media folder for each run. It is deleted in the finally block.
            string folder = Path.Combine(Path.GetTempPath(), "mireTec-activity-" + Guid.NewGuid().ToString("N"));
            // The service runs from a renamed copy, so the .config written next to it can carry
            // this test's Settings without touching mireTec.Service.exe.config.
            string servicePath = Path.Combine(bin, "mireTec.Service.Activity.exe");
            Directory.CreateDirectory(folder);
            // ffmpeg writes a 5 s, 160x120 MPEG-2 clip. WaitForExit makes sure the file is
            // complete before the media server starts serving it.
            Process.Start(new ProcessStartInfo("ffmpeg", "-nostdin -y -loglevel error -f lavfi -i testsrc=duration=5:size=160x120 -c:v mpeg2video -f mpeg \"" + Path.Combine(folder, "Clip.mpg") + "\"") { UseShellExecute = false }).WaitForExit();
            File.Copy(Path.Combine(bin, "mireTec.Service.exe"), servicePath, true);
            File.WriteAllText(servicePath + ".config", Settings(null));

            // The queue holds only this run's row.
            using (UtilityDataModel context = UtilityDataModel.NewContext())
            {
                // ToList copies the rows first, so nothing is deleted while the query is being
                // read.
                foreach (Download row in context.Downloads.ToList())
                {
                    context.DeleteObject(row);
                }

                context.SaveDataModel(context.Downloads);
            }

            // Serves the folder on port 52160 under serverName. That port is the UPnP device
            // location that Settings lists.
            Process server = Process.Start(new ProcessStartInfo(Path.Combine(bin, "MediaServer.exe"), "\"" + folder + "\" 52160 \"" + serverName + "\"") { UseShellExecute = false, RedirectStandardOutput = true });
            Process service = null;
            string text;
            // Starts empty so the polling condition can be checked before any report file has been
            // read.
            string[] activities = new string[0];
            try
            {
                // Blocks until the media server prints its first line, as the constructor does for
                // the cloud.
                server.StandardOutput.ReadLine();
                // Opens the server, then Clip, plays it, and queues it for Watch Later (the dialog
                // asserted below). The activity reports later refer to this item by its path.
                text = AddInTests.RunShell("MediaCenterShell.Activity", Settings("20910"),
                    "show", "?Page.Content[0]: command \"" + serverName + "\"", "8",
                    "show", "?Page.Content[0]: command \"Clip\"", "8",
                    "1", "show", "?playing Video", "3", "2", "dialog Ok");

                // The service's downloader takes the item queued by Watch later when it starts.
                service = Process.Start(new ProcessStartInfo(servicePath, "--console") { UseShellExecute = false, RedirectStandardOutput = true });
                // Polls every 500 ms, up to 120 times (about 60 s), until a DownloadStopped report
                // appears. Each pass rereads every report file in file-name order and keeps each
                // file's first Data= line. First throws if a file has no such line.
                for (int i = 0; i < 120 && !activities.Any(a => a.StartsWith("Data=Activity=DownloadStopped;", StringComparison.Ordinal)); i++)
                {
                    Thread.Sleep(500);
                    activities = Directory.GetFiles(Path.Combine(_cloudData, "Activities")).OrderBy(f => f)
                        .Select(f => File.ReadAllLines(f).First(l => l.StartsWith("Data=", StringComparison.Ordinal))).ToArray();
                }
            }
            finally
            {
                // service is still null when the shell run threw before the service was started.
                if (service != null)
                {
                    service.Kill();
                    service.WaitForExit();
                }

                server.Kill();
                server.WaitForExit();
                Directory.Delete(folder, true);
                File.Delete(servicePath);
                File.Delete(servicePath + ".config");
                // The downloaded file's path comes from the queue row, so it is read before the
                // row is removed.
                Download download = Download.Get(path);
                if (download != null && !string.IsNullOrEmpty(download.FilePath))
                {
                    File.Delete(download.FilePath);
                }

                Download.Remove(path);
            }

            Assert.Contains("dialog \"Watch Later\": The item was added to the Watch Later queue.", text);
            // The report file that is first by name must be the Hello report.
            Assert.StartsWith("Data=Activity=Hello;", activities[0]);
            Assert.Contains("Data=Activity=PlaybackStarted;Path=" + path + ";Position=00:00:00;ExternalIPAddress=127.0.0.1;", activities);
            // Matched by prefix only, because the test does not fix the remaining fields of
            // PlaybackStopped.
            Assert.Contains(activities, a => a.StartsWith("Data=Activity=PlaybackStopped;Path=" + path + ";", StringComparison.Ordinal));
            Assert.Contains("Data=Activity=DownloadStarted;Path=" + path + ";ExternalIPAddress=127.0.0.1;", activities);
            Assert.Contains("Data=Activity=DownloadStopped;Path=" + path + ";ExternalIPAddress=127.0.0.1;", activities);
        }

        public void Dispose()
        {
            // The cloud process is killed and waited for before its folder is deleted, since a
            // running process could still hold files there.
            _cloud.Kill();
            _cloud.WaitForExit();
            _cloud.Dispose();
            Directory.Delete(_cloudData, true);
        }

        /// <summary>
        /// The shell's (and the service's) settings: the tests' store, the cloud stand-in of the test,
        /// the media server on port 52160 (running only in the activity test) and the user's postal
        /// code, if any.
        /// </summary>
        private static string Settings(string postalCode)
        {
            // The same text serves as the shell's configuration and as the copied service's
            // .config. A null postalCode becomes an empty PostalCode value through string
            // concatenation.
            return @"<?xml version=""1.0"" encoding=""utf-8""?>
<configuration>
  <appSettings>
    <add key=""StorageFolder"" value=""testdata"" />
    <add key=""IPAddress"" value=""127.0.0.1"" />
    <add key=""UPnPDeviceLocations"" value=""http://127.0.0.1:52160/description.xml"" />
    <add key=""CloudServiceAddress"" value=""http://127.0.0.1:52161/General.svc"" />
    <add key=""ExternalIPAddressLookup"" value=""http://127.0.0.1:52161/ip"" />
    <add key=""WeatherServiceAddress"" value=""http://127.0.0.1:52161/NDFD.svc"" />
    <add key=""ZipCodeByIPLookup"" value=""http://127.0.0.1:52161/zip"" />
    <add key=""NotificationServicePort"" value=""52162"" />
    <add key=""PostalCode"" value=""" + postalCode + @""" />
  </appSettings>
</configuration>";
        }
    }
}
