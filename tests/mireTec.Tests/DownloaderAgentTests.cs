/*
 * End-to-end tests that run the downloader agent against a local media server process and check
 * the Download rows it writes. The AgentRun fixture is built once for the class. It renders a
 * three-second MPEG-2 clip for each path with ffmpeg, starts the server on that folder, empties
 * the Downloads table, finds the device, queues Clip and Gone, and runs the agent until Gone
 * records an error. Tests then queue their own paths through the fixture and poll the rows with
 * WaitFor. Dispose stops the agent, deletes downloaded files and rows, kills the server and
 * removes the folder.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using mireTec.DlnaDownloader.Agent;
using mireTec.DLNA.MediaReceiver.Models;
using mireTec.DLNA.MediaReceiver.Models.EventArgs;
using mireTec.Shared;
using mireTec.Shared.Conversion;
using OpenSource.UPnP;
using Xunit;

namespace mireTec.Tests
{
    /// <summary>
    /// The DLNA downloader agent as the service runs it: the media server stand-in (bin/MediaServer.exe
    /// on port 52130, in the UPnPDeviceLocations setting) serves Clip.mpg, Gone.mpg and the other tests'
    /// clips; Clip and Gone are queued as the add-in's Watch Later does, Gone.mpg is then deleted, and
    /// the agent is started. Once Gone has failed the agent is stopped and Gone taken out of the queue,
    /// so that the other tests, which queue their own items, are not held up by its retries.
    /// </summary>
    [Collection("Conversion folder")]
    public class DownloaderAgentTests : IClassFixture<DownloaderAgentTests.AgentRun>
    {
        /// <summary>
        /// The device is found by this friendly name, and the name is also the first segment of
        /// every item path.
        /// </summary>
        private const string ServerName = "Downloader Test Server";

        private const string ClipPath = "/" + ServerName + "/Clip";

        private const string GonePath = "/" + ServerName + "/Gone";

        private const string AgainPath = "/" + ServerName + "/Again";

        private const string DirectPath = "/" + ServerName + "/Direct";

        private const string RemovedPath = "/" + ServerName + "/Removed";

        private const string NextPath = "/" + ServerName + "/Next";

        /// <summary>
        /// Each path's last segment names a clip the fixture renders, and Dispose cleans up rows by
        /// walking this list, so a new test path has to be added here.
        /// </summary>
        private static readonly string[] Paths = { ClipPath, GonePath, AgainPath, DirectPath, RemovedPath, NextPath };

        private readonly AgentRun _run;

        public DownloaderAgentTests(AgentRun run)
        {
            _run = run;
        }

        [Fact]
        public void AQueuedDownloadIsCompletedByTheAgent()
        {
            // Clip was queued by the fixture, so it may already be downloaded before this test
            // polls.
            Download download = WaitFor(ClipPath, d => Download.IsDownloaded(d.Path));

            Assert.True(download.IsReadyForPlayback);
            Assert.Equal(Utility.MediaStorageFolder.FullName, Path.GetDirectoryName(download.FilePath));
            Assert.True(new FileInfo(download.FilePath).Length > 0);
        }

        [Fact]
        public void AFailedDownloadIsWrittenBack()
        {
            // Gone's row was removed from the store after its failure, so this reads the copy the
            // fixture captured at that moment.
            Download download = _run.Gone;

            Assert.Equal("Cannot find media 'Gone'", download.ErrorMessage);
            // One attempt, because the fixture stopped the agent as soon as the error was written.
            Assert.Equal(1, download.DownloadAttemptedCount);
            Assert.False(download.IsReadyForPlayback);
        }

        [Fact]
        public void AnAgentStoppedAndStartedAgainDownloadsAQueuedItem()
        {
            // The fixture's agent has been started and stopped once.
            _run.Queue(AgainPath);
            // Reuses the fixture's agent, so this checks that Start works after Stop; Stop sits in
            // finally so a timeout does not leave it running.
            _run.Agent.Start();
            try
            {
                Assert.True(WaitFor(AgainPath, d => Download.IsDownloaded(d.Path)).IsReadyForPlayback);
            }
            finally
            {
                _run.Agent.Stop();
            }
        }

        [Fact]
        public void ACompletedDownloadIsSavedAsNoLongerDownloading()
        {
            Download download = _run.Queue(DirectPath);
            // Drives the downloader directly, without the agent; the GetDevice handler returns the
            // fixture's device for any name.
            Mpeg2DvrmsDownload downloader = new Mpeg2DvrmsDownload();
            downloader.GetDevice += name => _run.Device;

            downloader.Download(download);

            // These are read from the object passed in, not re-read from the store.
            Assert.Equal(100, download.PercentComplete);
            Assert.False(download.IsDownloading);
            File.Delete(download.FilePath);
            Download.Remove(DirectPath);
        }

        [Fact]
        public void AnItemRemovedFromTheQueueWhileItDownloadsIsLetGo()
        {
            _run.Queue(RemovedPath);
            // A separate agent from the fixture's.
            DlnaDownloader.Agent.Agent agent = new DlnaDownloader.Agent.Agent();
            agent.Start();
            try
            {
                // Waiting for IsDownloading makes the removal happen mid-download; the file path
                // is taken now because the row is gone afterwards.
                string file = WaitFor(RemovedPath, d => d.IsDownloading).FilePath;
                // Remove from Watch Later, while the item downloads.
                Utility.GetItemFromPath(_run.Device, RemovedPath).RemoveFromDownloadQueue();
                // Next is queued after the removal; its completion shows the agent was not held up
                // by the removed item.
                _run.Queue(NextPath);

                Assert.True(WaitFor(NextPath, d => Download.IsDownloaded(d.Path)).IsReadyForPlayback);
                Assert.Null(Download.Get(RemovedPath));
                File.Delete(file);
            }
            finally
            {
                agent.Stop();
            }
        }

        private static Download WaitFor(string path, Func<Download, bool> done)
        {
            // 600 polls of 200 ms give each wait about two minutes before the TimeoutException.
            for (int i = 0; i < 600; i++)
            {
                Download download = Download.Get(path);
                if (done(download))
                {
                    return download;
                }

                Thread.Sleep(200);
            }

            throw new TimeoutException(path + " was not done");
        }

        public class AgentRun : IDisposable
        {
            /// <summary>
            /// A fresh folder for each run, so clips from other runs cannot collide with this one.
            /// </summary>
            private readonly string _folder = Path.Combine(Path.GetTempPath(), "mireTec-downloader-" + Guid.NewGuid().ToString("N"));

            private readonly Process _server;

            public AgentRun()
            {
                Directory.CreateDirectory(_folder);
                foreach (string path in Paths)
                {
                    // Example: "/Downloader Test Server/Clip" becomes Clip.mpg. WaitForExit makes
                    // sure every clip exists before the server starts.
                    Process.Start(new ProcessStartInfo("ffmpeg", "-nostdin -y -loglevel error -f lavfi -i testsrc=duration=3:size=160x120 -c:v mpeg2video -f mpegts \"" + Path.Combine(_folder, path.Split('/').Last() + ".mpg") + "\"") { UseShellExecute = false }).WaitForExit();
                }

                // Arguments: the folder to serve, the port, and the friendly name the device is
                // found by.
                _server = Process.Start(new ProcessStartInfo(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "MediaServer.exe"), "\"" + _folder + "\" 52130 \"" + ServerName + "\"") { UseShellExecute = false, RedirectStandardOutput = true });
                // The server writes its address once it listens.
                _server.StandardOutput.ReadLine();

                // The queue holds only this run's rows.
                using (UtilityDataModel context = UtilityDataModel.NewContext())
                {
                    foreach (Download download in context.Downloads.ToList())
                    {
                        context.DeleteObject(download);
                    }

                    // The deletes only take effect once saved.
                    context.SaveDataModel(context.Downloads);
                }

                Device = DlnaTests.FindDevice(ServerName, MediaServerModel.GetInstance().Actions.ContentDirectory.OnCreateControlPoint);
                Queue(ClipPath);
                Queue(GonePath);
                // Gone is deleted after it is queued, so it is still listed on the server, but its
                // download has no file to fetch and fails.
                File.Delete(Path.Combine(_folder, "Gone.mpg"));

                Agent.Start();
                // Waits for the agent's error text, which marks the end of Gone's first attempt.
                Gone = WaitFor(GonePath, d => !string.IsNullOrEmpty(d.ErrorMessage));
                Agent.Stop();
                // Removing the row keeps the agent in later tests from retrying Gone.
                Download.Remove(GonePath);
            }

            public DlnaDownloader.Agent.Agent Agent { get; } = new DlnaDownloader.Agent.Agent();

            public UPnPDevice Device { get; private set; }

            /// <summary>
            /// Gone's row as the agent left it after its first attempt.
            /// </summary>
            public Download Gone { get; private set; }

            /// <summary>
            /// Queues the item as the add-in's Watch Later does; gives its row as the agent takes it.
            /// </summary>
            public Download Queue(string path)
            {
                Utility.GetItemFromPath(Device, path).AddToDownloadQueue();
                using (UtilityDataModel context = UtilityDataModel.NewContext())
                {
                    // Detached so the row stays usable as a plain object once the context is
                    // disposed.
                    Download download = context.Downloads.First(d => d.Path == path);
                    context.Detach(download);
                    return download;
                }
            }

            public void Dispose()
            {
                // Stopped first so the agent does not write rows while they are being removed.
                Agent.Stop();
                foreach (Download download in Paths.Select(path => Download.Get(path)).Where(d => d != null))
                {
                    // FilePath is empty for a row that never started downloading.
                    if (!string.IsNullOrEmpty(download.FilePath))
                    {
                        File.Delete(download.FilePath);
                    }

                    Download.Remove(download.Path);
                }

                _server.Kill();
                // Waits for the server to exit before its folder is deleted.
                _server.WaitForExit();
                _server.Dispose();
                Directory.Delete(_folder, true);
            }
        }
    }
}
