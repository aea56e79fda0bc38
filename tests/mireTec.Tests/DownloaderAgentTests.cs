using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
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
    /// on port 52130, in the UPnPDeviceLocations setting) serves Clip.mpg and Gone.mpg; both are queued
    /// as the add-in's Watch Later does, Gone.mpg is then deleted, and the agent is started.
    /// </summary>
    [Collection("Conversion folder")]
    public class DownloaderAgentTests : IClassFixture<DownloaderAgentTests.AgentRun>
    {
        private const string ServerName = "Downloader Test Server";

        private const string ClipPath = "/" + ServerName + "/Clip";

        private const string GonePath = "/" + ServerName + "/Gone";

        [Fact]
        public void AQueuedDownloadIsCompletedByTheAgent()
        {
            Download download = WaitFor(ClipPath, d => Download.IsDownloaded(d.Path));

            Assert.True(download.IsReadyForPlayback);
            Assert.Equal(Utility.MediaStorageFolder.FullName, Path.GetDirectoryName(download.FilePath));
            Assert.True(new FileInfo(download.FilePath).Length > 0);
        }

        [Fact]
        public void AFailedDownloadIsWrittenBack()
        {
            Download download = WaitFor(GonePath, d => !string.IsNullOrEmpty(d.ErrorMessage));

            Assert.Equal("Cannot find media 'Gone'", download.ErrorMessage);
            Assert.Equal(1, download.DownloadAttemptedCount);
            Assert.False(download.IsReadyForPlayback);
        }

        private static Download WaitFor(string path, Func<Download, bool> done)
        {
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
            private readonly string _folder = Path.Combine(Path.GetTempPath(), "mireTec-downloader-" + Guid.NewGuid().ToString("N"));

            private readonly Process _server;

            private readonly DlnaDownloader.Agent.Agent _agent = new DlnaDownloader.Agent.Agent();

            public AgentRun()
            {
                Directory.CreateDirectory(_folder);
                foreach (string name in new[] { "Clip", "Gone" })
                {
                    Process.Start(new ProcessStartInfo("ffmpeg", "-nostdin -y -loglevel error -f lavfi -i testsrc=duration=3:size=160x120 -c:v mpeg2video -f mpegts \"" + Path.Combine(_folder, name + ".mpg") + "\"") { UseShellExecute = false }).WaitForExit();
                }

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

                    context.SaveDataModel(context.Downloads);
                }

                UPnPDevice device = DlnaTests.FindDevice(ServerName, MediaServerModel.GetInstance().Actions.ContentDirectory.OnCreateControlPoint);
                Utility.GetItemFromPath(device, ClipPath).AddToDownloadQueue();
                Utility.GetItemFromPath(device, GonePath).AddToDownloadQueue();
                File.Delete(Path.Combine(_folder, "Gone.mpg"));

                _agent.Start();
            }

            public void Dispose()
            {
                _agent.Stop();
                string file = Download.Get(ClipPath).FilePath;
                if (!string.IsNullOrEmpty(file))
                {
                    File.Delete(file);
                }

                Download.Remove(ClipPath);
                Download.Remove(GonePath);
                _server.Kill();
                _server.WaitForExit();
                _server.Dispose();
                Directory.Delete(_folder, true);
            }
        }
    }
}
