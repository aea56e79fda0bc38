/*
 * Runs the conversion launcher and the resume-point helpers against real processes. WithClip makes
 * a 3 s MPEG2 clip with ffmpeg in a fresh temporary folder and starts the media server executable
 * on that folder. It then finds the device by name, resolves the Clip item and passes it to the
 * test, and finally kills the server and deletes the folder. Each conversion test waits on one
 * ManualResetEvent that either the ready callback or OnConversionStopped sets, so a conversion
 * that stops early also ends the wait. The resume test needs no server and works on a parsed item.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using System.Xml.Linq;
using mireTec.DLNA.MediaReceiver.Models;
using mireTec.DLNA.MediaReceiver.Models.EventArgs;
using mireTec.DLNA.MediaReceiver.Models.LegacyEntities;
using mireTec.Shared;
using mireTec.Shared.Conversion;
using OpenSource.UPnP;
using Xunit;

namespace mireTec.Tests
{
    /// <summary>
    /// The conversion launchers: a DLNA item of the media server stand-in (bin/MediaServer.exe on
    /// the port of the UPnPDeviceLocations setting) converted through the converter stand-in, and
    /// the resume point of an item.
    /// </summary>
    public class LauncherTests
    {
        /// <summary>
        /// The same name is passed to the server process and used by FindDevice, so the two must
        /// match for the lookup to succeed.
        /// </summary>
        private const string ServerName = "Launcher Test Server";

        [Fact]
        public void CommandLineLauncherConvertsADlnaItemForStorage()
        {
            WithClip(item =>
            {
                // As the downloader agent does: the file is written to the media storage folder.
                var ready = new ManualResetEvent(false);
                string readyPath = null;
                // readyPath keeps the path the ready callback reports, so it can be compared with
                // GetPlaybackFile afterwards; ForStorageOnly is the mode whose output is checked
                // against the media storage folder.
                var launcher = new LaunchMpeg2DvrmsCommandLine((sender, e) => { readyPath = e.MediaPath; ready.Set(); }) { ForStorageOnly = true };
                // Setting the same event on stop lets a conversion that ends without becoming
                // ready release the wait at once, so the assertions below fail instead of the test
                // hanging for 90 s.
                launcher.OnConversionStopped = (sender, e) => ready.Set();
                Assert.True(launcher.StartConversion(item, "state"));

                Assert.True(ready.WaitOne(TimeSpan.FromSeconds(90)), "the conversion did not finish");
                FileInfo output = launcher.GetPlaybackFile();
                Assert.Equal(output.FullName, readyPath);
                Assert.Equal(Utility.MediaStorageFolder.FullName, output.DirectoryName);
                Assert.True(output.Length > 0);
                Assert.False(launcher.GetDownloadedStatus().IsDownloading);
                // The output lies in the shared storage folder, not the temporary folder WithClip
                // deletes, so the test removes it itself.
                output.Delete();
            });
        }

        [Fact]
        public void StoppingAPlaybackConversionDeletesItsFileAndKeepsOtherItemsConversions()
        {
            // A random-named .wtv file in the shared temporary folder, which stopping this item's
            // conversion must leave in place.
            string other = Path.Combine(Utility.MediaTemporaryFolder.FullName, Guid.NewGuid() + ".wtv");
            File.WriteAllText(other, "another item's conversion");
            try
            {
                WithClip(item =>
                {
                    var ready = new ManualResetEvent(false);
                    var launcher = new LaunchMpeg2DvrmsCommandLine((sender, e) => ready.Set());
                    launcher.OnConversionStopped = (sender, e) => ready.Set();
                    Assert.True(launcher.StartConversion(item, null));
                    Assert.True(ready.WaitOne(TimeSpan.FromSeconds(90)), "the conversion did not finish");
                    Assert.True(launcher.GetPlaybackFile().Exists);

                    // With true as the first argument the stop is expected to delete this item's
                    // playback file; the next two asserts check that it is gone and the unrelated
                    // file remains.
                    launcher.StopConversion(true, null);
                    Assert.False(launcher.GetPlaybackFile().Exists);
                    Assert.True(File.Exists(other));
                });
            }
            finally
            {
                // Runs even when WithClip or an assert throws, so the extra file never outlives
                // the test.
                File.Delete(other);
            }
        }

        [Fact]
        public void ResumePointIsSavedReadAndReset()
        {
            // A new Guid id gives an item with no resume data saved by earlier runs, which is why
            // CanResume starts false.
            AVItem item = AVItem.Parse(XElement.Parse("<item id=\"" + Guid.NewGuid() + "\" />"), null);
            Assert.False(item.CanResume());

            Utility.SetPlaybackResumeData(item, TimeSpan.FromSeconds(75));
            // The position is set on the item and then saved; CanResume and PlaybackStartPosition
            // below read back 75 s.
            Utility.SavePlaybackResumeDataToStorage(item);

            Assert.True(item.CanResume());
            Assert.Equal(TimeSpan.FromSeconds(75), item.PlaybackStartPosition());

            item.ResetStartPosition();
            Assert.False(item.CanResume());
            Assert.Equal(TimeSpan.Zero, item.PlaybackStartPosition());
        }

        /// <summary>
        /// Runs the test on the item Clip, a 3 s MPEG2 video served by the media server stand-in.
        /// </summary>
        private static void WithClip(Action<AVItem> test)
        {
            string folder = Path.Combine(Path.GetTempPath(), "mireTec-launcher-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            // WaitForExit makes sure Clip.mpg is complete before the server starts serving the
            // folder; its output is not redirected because nothing reads it.
            Run("ffmpeg", "-nostdin -y -loglevel error -f lavfi -i testsrc=duration=3:size=160x120 -c:v mpeg2video -f mpegts \"" + Path.Combine(folder, "Clip.mpg") + "\"", false).WaitForExit();
            // Arguments are the folder, the port and the friendly name; output is redirected so
            // the first line can be awaited.
            Process server = Run(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "MediaServer.exe"), "\"" + folder + "\" 52110 \"" + ServerName + "\"", true);
            try
            {
                // The server writes its address once it listens.
                server.StandardOutput.ReadLine();
                UPnPDevice device = DlnaTests.FindDevice(ServerName, MediaServerModel.GetInstance().Actions.ContentDirectory.OnCreateControlPoint);
                // The path is the device path, a separator and the file name without its
                // extension.
                test((AVItem)Utility.GetItemFromPath(device, device.Path() + Path.DirectorySeparatorChar + "Clip"));
            }
            finally
            {
                // Kill then WaitForExit, so the server has ended before its folder is deleted.
                server.Kill();
                server.WaitForExit();
                server.Dispose();
                Directory.Delete(folder, true);
            }
        }

        private static Process Run(string program, string arguments, bool readOutput)
        {
            // UseShellExecute must be false for RedirectStandardOutput to work.
            return Process.Start(new ProcessStartInfo(program, arguments) { UseShellExecute = false, RedirectStandardOutput = readOutput });
        }
    }
}
