/*
 * Runs the add-in's media-server jobs (browsing, details and playback, play and stop, a server
 * lost and found, favorites, Watch Later downloads, playlists and settings) through
 * AddInTests.RunShell. The constructor makes four MPEG clips with ffmpeg in a fresh folder, starts
 * MediaServer.exe on port 52150 under a server name unique to the instance, and resets the shared
 * store's trial, favorites and download queue. Dispose kills the server, deletes the folder and
 * removes the store rows that tests may have written under that name. Tests check the shell's
 * printed text, mostly with AssertInOrder, and read stored rows through Download, Favorite and
 * PlaylistPath. RunService and StartServer start the extra programs that some tests need.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using mireTec.Shared;
using mireTec.Shared.LicenseManagement;
using Xunit;

namespace mireTec.Tests
{
    /// <summary>
    /// The add-in's jobs on a media server, run as a user runs them: in the stand-in host's shell
    /// (AddInTests.RunShell), against the media server stand-in on port 52150 (and a second one on
    /// 52152 where a test says so), serving Intro.mpg,
    /// Movies/Clip.mpg and Shows/Ep1.mpg, Ep2.mpg (3 s each, Ep1 10 s) under a new name per test. The shell keeps its
    /// data in the tests' store (testdata), so a test reads what the add-in stored through the
    /// data model; the store is put in a new trial, its favorites and queue emptied, first.
    /// </summary>
    public class AddInJobsTests : IDisposable
    {
        /// <summary>
        /// The random suffix makes the server name, and so every stored path /name/..., unique to
        /// this instance. Rows from earlier runs never match it.
        /// </summary>
        private readonly string _server = "Jobs " + Guid.NewGuid().ToString("N").Substring(0, 8);

        private readonly string _folder = Path.Combine(Path.GetTempPath(), "mireTec-addin-jobs-" + Guid.NewGuid().ToString("N"));

        private readonly Process _mediaServer;

        public AddInJobsTests()
        {
            foreach (string file in new[] { "Intro.mpg", "Movies/Clip.mpg", "Shows/Ep1.mpg", "Shows/Ep2.mpg" })
            {
                // Creates Movies and Shows before ffmpeg writes into them. For Intro.mpg this is
                // the root folder itself.
                Directory.CreateDirectory(Path.GetDirectoryName(Path.Combine(_folder, file)));
                // Ep1 lasts 10 s and the others 3 s. The longer Ep1 gives the play-and-stop and
                // Watch Later tests time to act while it plays, and the shorter clips let playback
                // reach their end quickly.
                Process.Start(new ProcessStartInfo("ffmpeg", "-nostdin -y -loglevel error -f lavfi -i testsrc=duration=" + (file == "Shows/Ep1.mpg" ? 10 : 3) + ":size=160x120 -c:v mpeg2video -f mpegts \"" + Path.Combine(_folder, file) + "\"") { UseShellExecute = false }).WaitForExit();
            }

            // Serves the clip folder on port 52150, the UPnP location in Settings, under this
            // instance's name.
            _mediaServer = Process.Start(new ProcessStartInfo(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "MediaServer.exe"), "\"" + _folder + "\" 52150 \"" + _server + "\"") { UseShellExecute = false, RedirectStandardOutput = true });
            // The stand-in prints its address once it listens.
            Assert.NotNull(_mediaServer.StandardOutput.ReadLine());

            // The full version's jobs: the store is in a new trial, with no favorites and an
            // empty queue, so the pages list only this test's rows.
            LicenseManager.InitializeFirstRunData(DateTime.Now);
            // ToList copies each set before deleting, so nothing is deleted while a query is being
            // read. Both sets are cleared before SaveDataModel writes.
            using (UtilityDataModel context = UtilityDataModel.NewContext())
            {
                foreach (Favorite favorite in context.Favorites.ToList())
                {
                    context.DeleteObject(favorite);
                }

                foreach (Download download in context.Downloads.ToList())
                {
                    context.DeleteObject(download);
                }

                context.SaveDataModel(context.Downloads);
            }
        }

        /// <summary>
        /// Only the UPnP location points at this instance's media server. The test that needs a
        /// second server puts that server's location in front with string.Replace.
        /// </summary>
        private string Settings
        {
            get
            {
                return @"<?xml version=""1.0"" encoding=""utf-8""?>
<configuration>
  <appSettings>
    <add key=""StorageFolder"" value=""testdata"" />
    <add key=""IPAddress"" value=""127.0.0.1"" />
    <add key=""UPnPDeviceLocations"" value=""http://127.0.0.1:52150/description.xml"" />
    <add key=""CloudServiceAddress"" value=""http://127.0.0.1:52151/General.svc"" />
    <add key=""ExternalIPAddressLookup"" value=""http://127.0.0.1:52151/ip"" />
    <add key=""WeatherServiceAddress"" value=""http://127.0.0.1:52151/NDFD.svc"" />
    <add key=""ZipCodeByIPLookup"" value=""http://127.0.0.1:52151/zip"" />
  </appSettings>
</configuration>";
            }
        }

        /// <summary>
        /// The lines that open the server from the main menu once it is listed, with its root
        /// folder shown: [8] Movies, [9] Shows, [10] Intro.
        /// </summary>
        private string[] OpenServer
        {
            // The ? lines name text to wait for, so 8 is chosen only once the server is listed,
            // and the sequence ends once Intro shows in its root folder.
            get { return new[] { "show", "?command \"" + _server + "\"", "8", "show", "?command \"Intro\"" }; }
        }

        [Fact]
        public void BrowseShowsTheServersFoldersAndVideosGoesIntoAFolderAndBack()
        {
            // Goes into Movies ([8]), waits for Clip to show, then goes back to the server's root.
            string text = AddInTests.RunShell("MediaCenterShell.Browse", Settings, OpenServer.Concat(new[] { "8", "show", "?command \"Clip\"", "back" }).ToArray());

            // The root listing, the Movies listing and the return to the root must appear in this
            // order.
            AssertInOrder(text, "Page = tubeCore.Code.GalleryPage \"" + _server + "\"", "[8] Page.Content[0]: command \"Movies\"", "[9] Page.Content[1]: command \"Shows\"", "[10] Page.Content[2]: command \"Intro\"",
                "Page = tubeCore.Code.GalleryPage \"Movies\"", "[8] Page.Content[0]: command \"Clip\"",
                "Page = tubeCore.Code.GalleryPage \"" + _server + "\"");
        }

        [Fact]
        public void DetailsShowTheMetadataPlayThroughTheConverterToTheEndAndKeepThePosition()
        {
            // [10] is Intro. After play, the run waits for the Finished state, then reads the
            // metadata again to get its Resume at line.
            string text = AddInTests.RunShell("MediaCenterShell.Playback", Settings, OpenServer.Concat(new[]
            {
                "10", "call get_Metadata", "1", "show", "?play state: Finished", "call get_Metadata", "?Resume at"
            }).ToArray());

            // The expected date uses the test's own culture, so the match relies on the shell
            // formatting the date the same way.
            string date = File.GetLastWriteTime(Path.Combine(_folder, "Intro.mpg")).ToShortDateString();
            Assert.Contains("called DetailsPage.get_Metadata: \"" + date + "  |  00:00:03", text);
            // An MPEG item on HTTP is converted to WTV by the converter program, then played.
            Assert.Matches(new Regex(@"\* playing Video: /\S+\.wtv"), text);
            // The playback ends by itself at the end of the 3 s video, where the resume point is.
            AssertInOrder(text, "* play state: Playing", "* play state: Finished", "Application.IsPlaying = False", "  |  Resume at 00:00:0");
            // Reads the first Resume at value. For the 3 s clip the stored position must not be
            // past 00:00:03.
            Assert.True(TimeSpan.Parse(Regex.Match(text, @"Resume at (\d\d:\d\d:\d\d)").Groups[1].Value) <= TimeSpan.FromSeconds(3));
        }

        [Fact]
        public void DetailsPlayAndStopAndLeavingWhilePlayingStopsAndGoesBackOnePage()
        {
            // [9] opens Shows and [8] opens Ep1. The run plays, stops, plays again, then leaves
            // the details page while playing and answers Yes to the dialog.
            string text = AddInTests.RunShell("MediaCenterShell.PlayStop", Settings, OpenServer.Concat(new[]
            {
                "9", "show", "?command \"Ep1\"", "8", "show", "?page DetailsPage",
                "call InvokePlay", "show", "?play state: Playing", "call InvokeStop", "show", "?play state: Undefined",
                "call InvokePlay", "show", "?play state: Playing", "call GoBackFromDetailsPage", "dialog Yes", "show", "?page GalleryPage"
            }).ToArray());

            AssertInOrder(text, "called DetailsPage.InvokePlay", "* play state: Playing", "called DetailsPage.InvokeStop", "* play state: Undefined",
                "called DetailsPage.InvokePlay", "* play state: Playing", "dialog \"Video is playing\"");
            // Stopped, and back to the gallery the details were opened from, not the one before it.
            string left = text.Substring(text.IndexOf("dialog \"Video is playing\"", StringComparison.Ordinal));
            Assert.Contains("* play state: Undefined", left);
            Assert.Contains("Page = tubeCore.Code.GalleryPage \"Shows\"", left);
            // The server's root gallery must not come after the dialog, which shows that only one
            // page was gone back.
            Assert.DoesNotContain("GalleryPage \"" + _server + "\"", left);
        }

        [Fact]
        public void AServerGoneIsDroppedFromTheMenuAndOnceBackIsListedAndDroppedAgain()
        {
            // A second server, found first (its location comes first), goes, comes back and goes again.
            string second = "Second " + _server;
            // Puts the second server's location before the first in UPnPDeviceLocations, joined by
            // a semicolon. Only the UPnP location holds port 52150, so the Replace matches nothing
            // else.
            string settings = Settings.Replace("value=\"http://127.0.0.1:52150/", "value=\"http://127.0.0.1:52152/description.xml;http://127.0.0.1:52150/");
            // server is captured by the lambda and reassigned inside it, so the finally block acts
            // on whichever process is current.
            Process server = StartServer(52152, second);
            // Kills the second server on stop and starts it again on any other line it is given.
            // The script's !stop and !start steps match these two cases.
            Action<string> act = line =>
            {
                if (line == "stop")
                {
                    server.Kill();
                    server.WaitForExit();
                }
                else
                {
                    server = StartServer(52152, second);
                }
            };

            string text;
            try
            {
                // A server not found for 45 s is dropped at the next check, every 15 s.
                text = AddInTests.RunShell("MediaCenterShell.Servers", settings, act, "show", "?command \"" + _server + "\"", "?command \"" + second + "\"",
                    "!stop", "show", "?Page.Content.Count = 1", "?Page.Content.Count = 1", "!start", "show", "?Page.Content.Count = 2",
                    "!stop", "show", "?Page.Content.Count = 1", "?Page.Content.Count = 1", "show");
            }
            finally
            {
                // HasExited guards the Kill, because a stop step may already have ended this
                // process.
                if (!server.HasExited)
                {
                    server.Kill();
                }

                server.WaitForExit();
            }

            // Only the output after the last main-menu listing is checked. By then the second
            // server must be gone and the first one still listed.
            string last = text.Substring(text.LastIndexOf("page MainMenu", StringComparison.Ordinal));
            Assert.Contains("Page.Content[0]: command \"" + _server + "\"", last);
            Assert.DoesNotContain(second, last);
        }

        [Fact]
        public void FavoritesAreAddedAndRemovedListedAndOpenedAndAMissingOneIsRemoved()
        {
            // In Movies, Clip is added to the favorites, removed and added again, each step
            // confirmed with Ok. The later steps reach SearchPage, which lists Movies and Clip,
            // and open Clip's details from there.
            string text = AddInTests.RunShell("MediaCenterShell.Favorites", Settings, OpenServer.Concat(new[]
            {
                "8", "show", "?command \"Clip\"",
                "3", "dialog Ok", "call get_IsFavorite", "4", "dialog Ok", "call get_IsFavorite", "3", "dialog Ok",
                "8", "6", "dialog Ok", "13", "show", "?command \"Clip\"", "10", "show", "?page DetailsPage", "call get_PrimaryTitle"
            }).ToArray());

            AssertInOrder(text, "The item was added to your favorites.", "called GalleryPage.get_IsFavorite: True", "The item was removed from your favorites.", "called GalleryPage.get_IsFavorite: False",
                "page SearchPage", "[9] Page.Content[0]: command \"Movies\"", "[10] Page.Content[1]: command \"Clip\"", "page DetailsPage", "called DetailsPage.get_PrimaryTitle: \"Clip\"");

            // Deleting the served file leaves the stored Clip favorite pointing at an item that no
            // longer exists.
            File.Delete(Path.Combine(_folder, "Movies", "Clip.mpg"));
            // The second run opens the Clip favorite, gets the error dialog, answers Yes, and
            // waits until one item is left.
            text = AddInTests.RunShell("MediaCenterShell.Favorites", Settings, "show", "?command \"" + _server + "\"", "13", "show", "?command \"Clip\"", "10", "show", "?can no longer be found", "dialog Yes", "show", "?Page.Content: 1 items");

            Assert.Contains("dialog \"Error\": This item can no longer be found on its media server. Do you want to remove it?", text);
            // Only the missing Clip favorite is removed. The Movies favorite stays, and Dispose
            // removes it.
            Assert.Null(Favorite.Get("/" + _server + "/Movies/Clip"));
            Assert.NotNull(Favorite.Get("/" + _server + "/Movies"));
        }

        [Fact]
        public void WatchLaterQueuesAFolderTheServiceDownloadsItPlaysTheFileResumesAndClearsAnError()
        {
            // Choosing 1 on Shows queues the whole folder after a Yes and an Ok. Shows holds Ep1
            // and Ep2, hence 2 items.
            string text = AddInTests.RunShell("MediaCenterShell.WatchLater", Settings, OpenServer.Concat(new[] { "9", "show", "?command \"Ep2\"", "1", "dialog Yes", "dialog Ok" }).ToArray());
            Assert.Contains("2 items added to the Watch Later queue", text);

            // Ep2 is gone from the server while the service's downloader runs, and back after.
            File.Move(Path.Combine(_folder, "Shows", "Ep2.mpg"), Path.Combine(_folder, "Ep2.keep"));
            // Returns once Ep1 is downloaded and Ep2's row has an error message, or after two
            // minutes.
            RunService(() => Download.IsDownloaded(Path1) && !string.IsNullOrEmpty(Download.Get(Path2).ErrorMessage));
            File.Move(Path.Combine(_folder, "Ep2.keep"), Path.Combine(_folder, "Shows", "Ep2.mpg"));
            // The file paths are read from the rows now, because the next shell run deletes both
            // files.
            string file1 = Download.Get(Path1).FilePath;
            // What a failed download may leave behind, which clearing its error deletes.
            string file2 = Download.Get(Path2).FilePath;
            File.WriteAllText(file2, "partial");

            // Opens the Watch Later list (14) and plays Ep1 from its downloaded file, then
            // continues it from the stored point. It then clears Ep2's download error and finally
            // removes Ep1 from the queue.
            text = AddInTests.RunShell("MediaCenterShell.WatchLater", Settings,
                "show", "?command \"" + _server + "\"", "14", "show", "?Cannot find media",
                "9", "show", "?page DetailsPage", "call get_PrimaryTitle", "1", "show", "?(Playing, 00:00:03)", "5", "call get_Metadata", "?Resume at",
                "1", "dialog Yes", "show", "?play state: Playing", "5", "back",
                "10", "show", "?page DetailsPage", "call get_Alert", "3", "dialog Ok", "call get_Alert", "?Download is scheduled", "back",
                "9", "show", "?page DetailsPage", "3", "dialog Ok", "?NotPlayingCommands.Count");

            AssertInOrder(text, "[9] Page.Content[0]: command \"Ep1\" (Enabled True", "Metadata2 \"Ready for Playback\", DownloadProgress 1)",
                "[10] Page.Content[1]: command \"Ep2\" (Enabled False", "Metadata2 \"Cannot find media 'Ep2'\", DownloadProgress 0)",
                "called DetailsPage.get_PrimaryTitle: \"Ep1\"", "* playing Video: file://" + file1, "Resume at 00:00:0",
                "dialog \"Continue?\": Press [Yes] to Continue playback from 00:00:0", "* play state: Playing",
                "called DetailsPage.get_Alert: \"Cannot find media 'Ep2'\"", "The download error was cleared", "called DetailsPage.get_Alert: \"Download is scheduled\"",
                "The item was removed from the Watch Later queue.");
            // Removed and cleared, each takes its file along; the other row stays.
            Assert.DoesNotContain("could not be deleted", text);
            Assert.False(File.Exists(file1));
            Assert.False(File.Exists(file2));
            Assert.NotNull(Download.Get(Path2));
            // Continued: the first position shown is where it stopped, not the start.
            Match resumed = Regex.Match(text.Substring(text.IndexOf("dialog \"Continue?\"", StringComparison.Ordinal)), @"\(Playing, (\d\d:\d\d:\d\d)\)");
            // At least 3 s, because the first play reached 00:00:03 before it stopped. The matched
            // text becomes the failure message.
            Assert.True(TimeSpan.Parse(resumed.Groups[1].Value) >= TimeSpan.FromSeconds(3), resumed.Value);
        }

        [Fact]
        public void AFolderIsAddedToThePlaylistAndItsImagesAreHiddenAndShown()
        {
            // Both runs first open Shows. reopen leaves Shows, enters it again and prints whether
            // its images are hidden.
            string[] openShows = OpenServer.Concat(new[] { "9", "show", "?Page = tubeCore.Code.GalleryPage \"Shows\"" }).ToArray();
            string[] reopen = { "back", "9", "show", "?Page = tubeCore.Code.GalleryPage \"Shows\"", "get Page.IsImageDisplayDisabled" };

            // Steps 5 and 7 are used in Shows, which is then reopened, and Movies is opened for
            // comparison. Images must be hidden in Shows only, and a playlist row must exist for
            // Shows.
            string text = AddInTests.RunShell("MediaCenterShell.Playlist", Settings, openShows.Concat(new[] { "5", "7" }).Concat(reopen)
                .Concat(new[] { "back", "8", "show", "?Page = tubeCore.Code.GalleryPage \"Movies\"", "get Page.IsImageDisplayDisabled" }).ToArray());
            Assert.NotNull(PlaylistPath.Get("Shows", "/" + _server + "/Shows"));
            AssertInOrder(text, "GalleryPage \"Shows\"", "Page.IsImageDisplayDisabled = True", "GalleryPage \"Movies\"", "Page.IsImageDisplayDisabled = False");

            // Step 6 in Shows must show the images again after reopening.
            text = AddInTests.RunShell("MediaCenterShell.Playlist", Settings, openShows.Concat(new[] { "6" }).Concat(reopen).ToArray());
            Assert.Contains("Page.IsImageDisplayDisabled = False", text);
        }

        [Fact]
        public void SettingsAreChangedAndReadBackAndTheDefaultServerOpensAtTheNextStart()
        {
            // Both RunShellAt calls get this folder, so what the first run saves is there at the
            // second start. The finally block deletes it.
            string home = Path.Combine(Path.GetTempPath(), "mireTec-addin-settings-" + Guid.NewGuid().ToString("N"));
            try
            {
                // Changes five settings, then back and 9 reopen the settings page, so the stored
                // values are printed again.
                string text = AddInTests.RunShellAt(home, "MediaCenterShell.Settings", Settings,
                    "show", "?command \"" + _server + "\"", "9", "choose 2 1", "choose 4 1", "choose 6 1", "choose 8 1", "choose 10 3", "back", "9");

                // first begins at the first opening of the settings page and again at the last, so
                // the defaults and the changed values are both checked.
                string first = text.Substring(text.IndexOf("page SettingsOptionPage", StringComparison.Ordinal));
                string again = text.Substring(text.LastIndexOf("page SettingsOptionPage", StringComparison.Ordinal));
                Assert.Contains("[2] Page.Settings[0].Choice: choice False", first);
                Assert.Contains("[8] Page.Settings[3].Choices: choice \"None\"", first);
                AssertInOrder(again, "[2] Page.Settings[0].Choice: choice True", "[4] Page.Settings[1].Choice: choice True", "[6] Page.Settings[2].Choice: choice True",
                    "[8] Page.Settings[3].Choices: choice \"" + _server + "  Stand-in Media Server\"", "[10] Page.Settings[4].Choices: choice \"64\"");

                // A second start with the same folder. The default server chosen above must open
                // straight after the main menu.
                text = AddInTests.RunShellAt(home, "MediaCenterShell.Settings", Settings, "show", "?page GalleryPage");
                AssertInOrder(text, "page MainMenu", "page GalleryPage", "Page = tubeCore.Code.GalleryPage \"" + _server + "\"");
            }
            finally
            {
                Directory.Delete(home, true);
            }
        }

        public void Dispose()
        {
            // The server is killed and waited for before its folder is deleted. Then every row a
            // test may have written under this instance's name is removed.
            _mediaServer.Kill();
            _mediaServer.WaitForExit();
            _mediaServer.Dispose();
            Directory.Delete(_folder, true);

            foreach (string path in new[] { Path1, Path2 })
            {
                // The downloaded file's path is read from the row before the row is removed.
                Download download = Download.Get(path);
                if (download != null && !string.IsNullOrEmpty(download.FilePath))
                {
                    File.Delete(download.FilePath);
                }

                Download.Remove(path);
            }

            Favorite.Remove("/" + _server + "/Movies");
            PlaylistPath.Remove("/" + _server + "/Shows");
            PathItem.Remove("/" + _server + "/Shows");
        }

        private string Path1
        {
            // The store key of Ep1: the server name, the folder, then the file name without its
            // extension.
            get { return "/" + _server + "/Shows/Ep1"; }
        }

        private string Path2
        {
            get { return "/" + _server + "/Shows/Ep2"; }
        }

        /// <summary>
        /// Runs a copy of the service program on the same store and media server until done holds
        /// (two minutes at most), then stops it as Ctrl-C does.
        /// </summary>
        private void RunService(Func<bool> done)
        {
            string bin = AppDomain.CurrentDomain.BaseDirectory;
            // A renamed copy with its own .config runs the service on this class's Settings,
            // leaving mireTec.Service.exe.config as it is.
            string servicePath = Path.Combine(bin, "mireTec.Service.AddInJobs.exe");
            File.Copy(Path.Combine(bin, "mireTec.Service.exe"), servicePath, true);
            File.WriteAllText(servicePath + ".config", Settings);
            Process service = Process.Start(new ProcessStartInfo(servicePath, "--console") { UseShellExecute = false, RedirectStandardOutput = true });
            try
            {
                // Waits for the service's first output line before polling done.
                service.StandardOutput.ReadLine();
                // Polls done every 500 ms until it holds or two minutes pass. A timeout is not
                // reported here; the caller's assertions fail instead.
                DateTime deadline = DateTime.Now.AddMinutes(2);
                while (!done() && DateTime.Now < deadline)
                {
                    Thread.Sleep(500);
                }
            }
            finally
            {
                // kill -INT sends SIGINT, as Ctrl-C does, so the service can shut down by itself.
                // If it has not exited within 30 s, it is killed outright.
                Process.Start("kill", "-INT " + service.Id).WaitForExit();
                if (!service.WaitForExit(30000))
                {
                    service.Kill();
                }

                service.WaitForExit();
                File.Delete(servicePath);
                File.Delete(servicePath + ".config");
            }
        }

        private Process StartServer(int port, string name)
        {
            // Starts MediaServer.exe on the same clip folder, at the given port and under the
            // given name.
            Process server = Process.Start(new ProcessStartInfo(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "MediaServer.exe"), "\"" + _folder + "\" " + port + " \"" + name + "\"") { UseShellExecute = false, RedirectStandardOutput = true });
            // The stand-in prints its address once it listens.
            Assert.NotNull(server.StandardOutput.ReadLine());
            return server;
        }

        /// <summary>
        /// Searches each part from just past the end of the previous match, so the parts must
        /// appear in order and must not overlap. For example, "ab" then "b" in "abb" match at 0 and
        /// 2, but in "ab" the second part is not found. A failure prints the whole text.
        /// </summary>
        private static void AssertInOrder(string text, params string[] parts)
        {
            int at = 0;
            foreach (string part in parts)
            {
                int found = text.IndexOf(part, at, StringComparison.Ordinal);
                Assert.True(found >= 0, "\"" + part + "\" not found in order in:\n" + text);
                at = found + part.Length;
            }
        }
    }
}
