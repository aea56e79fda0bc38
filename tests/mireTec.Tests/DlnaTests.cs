/*
 * Tests the media receiver against a real UPnP media server process that MediaServerFixture starts
 * once for the whole class. It serves a temporary folder holding one item, one folder with two
 * episodes and one empty folder. Most tests first call FindDevice, which subscribes to the
 * ContentDirectory's NewDeviceFound event, starts discovery and waits for the server's friendly
 * name. The tests then browse through a ContentDirectoryController driven by TestView, resolve
 * paths with Utility.GetItemFromPath, or run the model's download and buffering actions, each time
 * waiting on a completion event bounded by Timeout. Other tests parse DIDL items under a
 * non-English culture and exercise both action-queue classes directly.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using System.Xml;
using System.Xml.Linq;
using System.Threading.Tasks;
using mireTec.DLNA.MediaReceiver.Controllers;
using mireTec.DLNA.MediaReceiver.Models;
using mireTec.DLNA.MediaReceiver.Models.EventArgs;
using mireTec.DLNA.MediaReceiver.Models.Interfaces;
using mireTec.DLNA.MediaReceiver.Models.LegacyEntities;
using mireTec.Shared;
using mireTec.Shared.Interfaces;
using OpenSource.UPnP;
using Xunit;

namespace mireTec.Tests
{
    /// <summary>
    /// Browses the media server stand-in (bin/MediaServer.exe on port 52110, the address in the
    /// UPnPDeviceLocations setting) serving a temporary folder.
    /// </summary>
    public class DlnaTests : IClassFixture<DlnaTests.MediaServerFixture>
    {
        /// <summary>
        /// The friendly name passed to the server process; FindDevice matches reported devices
        /// against it, and item paths start with it.
        /// </summary>
        private const string ServerName = "Test Media Server";

        /// <summary>
        /// Upper bound for every wait on discovery, browsing, downloads and queue actions, so a
        /// failure reports instead of hanging.
        /// </summary>
        private static readonly TimeSpan Timeout = TimeSpan.FromSeconds(30);

        /// <summary>
        /// Paths join the server name, folders and titles with the platform separator, so expected
        /// paths are built with it too.
        /// </summary>
        private static readonly string Sep = Path.DirectorySeparatorChar.ToString();

        [Fact]
        public void ControllerFindsTheServerBrowsesItsFoldersAndActivatesAnItem()
        {
            var view = new TestView();
            using (var controller = new ContentDirectoryController(view))
            {
                // Requesting a view for null is the discovery action here: it is expected to get
                // the controller to report the server.
                UPnPDevice device = FindDevice(() => view.Request(null));

                List<AVItemBase> root = Browse(controller, view, device);
                // The two folders come before the item, each listed under its title.
                Assert.Equal(new[] { "Empty", "Shows", "Intro" }, root.Select(e => e.Title));
                var intro = (AVItem)root[2];
                Assert.True(intro.IsVideo);
                // The size reported is the 1000 bytes the fixture wrote to Intro.mpg.
                Assert.Equal(1000UL, intro.Size);
                Assert.Equal("video/mpeg", intro.PlaybackMimeType);
                // The playback address uses the loopback host and port 52110 the fixture started
                // the server on.
                Assert.Equal("http://127.0.0.1:52110/media/Intro.mpg", intro.PlaybackUri.AbsoluteUri);
                // An item's path is separator, server name, separator, title, with no file
                // extension.
                Assert.Equal(Sep + ServerName + Sep + "Intro", intro.Path);

                var shows = (AVItemCollection)root[1];
                Assert.Equal(Sep + ServerName + Sep + "Shows", shows.Path);
                // Browsing a folder object rather than the device lists the folder's children.
                List<AVItemBase> episodes = Browse(controller, view, shows);
                Assert.Equal(new[] { "Episode 1", "Episode 2" }, episodes.Select(e => e.Title));
                // A child's path is its folder's path plus separator and title.
                Assert.Equal(shows.Path + Sep + "Episode 2", episodes[1].Path);
                // After browsing into Shows, the first entry of the controller's view stack holds
                // that same folder object.
                Assert.Same(shows, controller.CurrentViewStack[0].Item);

                AVItem activated = null;
                controller.ItemActivated += (sender, e) => activated = e.Item;
                // Requesting a view of an item rather than a container raises ItemActivated with
                // that same object.
                view.Request(episodes[0]);
                Assert.Same(episodes[0], activated);
            }
        }

        [Fact]
        public void AnEmptyFolderShowsTheNoItemsEntry()
        {
            // The ContentDirectory's control-point creation serves as the discovery action,
            // without going through a controller.
            UPnPDevice device = FindDevice(MediaServerModel.GetInstance().Actions.ContentDirectory.OnCreateControlPoint);
            var empty = (AVItemCollection)Utility.GetItemFromPath(device, device.Path() + Sep + "Empty");
            var view = new TestView();
            // This controller is built with a device already known, so browsing needs no view
            // request for the root.
            using (var controller = new ContentDirectoryController(view, false, device))
            {

                AVItemBase firstItem = null;
                controller.OpenContainerView += (sender, e) => firstItem = e.FirstItem;
                AVItemBase entry = Assert.Single(Browse(controller, view, empty));

                // For an empty folder the controller opens the view with AVItem.Empty as its first
                // item.
                Assert.Same(AVItem.Empty, firstItem);
                Assert.Equal("No items", entry.Title);
                // The placeholder entry is titled "No items" and is not a video.
                Assert.False(((AVItem)entry).IsVideo);
            }
        }

        [Fact]
        public void GetItemFromPathFindsAnItemAndReportsAMissingPath()
        {
            UPnPDevice device = FindDevice(MediaServerModel.GetInstance().Actions.ContentDirectory.OnCreateControlPoint);
            string path = device.Path() + Sep + "Shows" + Sep + "Episode 2";

            // The device name is read back as the path's first segment.
            Assert.Equal(ServerName, Utility.GetDeviceNameFromPath(path));
            var item = Assert.IsType<AVItem>(Utility.GetItemFromPath(device, path));
            Assert.Equal("Episode 2", item.Title);
            Assert.Equal(path, item.Path);
            // The 3000 bytes written for Episode 2.mpg.
            Assert.Equal(3000UL, item.Size);

            // A path with no matching item gives null rather than throwing.
            Assert.Null(Utility.GetItemFromPath(device, device.Path() + Sep + "Shows" + Sep + "Episode 9"));
        }

        [Fact]
        public void QueuingAFolderQueuesEachOfItsItemsUnderItsOwnPath()
        {
            UPnPDevice device = FindDevice(MediaServerModel.GetInstance().Actions.ContentDirectory.OnCreateControlPoint);
            // The folder object returned here is enumerable over its children.
            var shows = (AVItemCollection)Utility.GetItemFromPath(device, device.Path() + Sep + "Shows");

            // As the add-in queues a folder: each direct item of it.
            foreach (AVItem episode in shows.OfType<AVItem>())
            {
                episode.AddToDownloadQueue();
            }
            // Each episode is queued under its own full path inside the folder.
            Assert.True(Download.IsDownload(shows.Path + Sep + "Episode 1"));
            Assert.Equal("Item", Download.Get(shows.Path + Sep + "Episode 2").Type);
            // Only the items are queued; the folder's own path gets no download row.
            Assert.False(Download.IsDownload(shows.Path));

            foreach (AVItem episode in shows.OfType<AVItem>())
            {
                episode.RemoveFromDownloadQueue();
            }
            Assert.False(Download.IsDownload(shows.Path + Sep + "Episode 1"));
        }

        [Fact]
        public void AWeekdayDateIsReadUnderANonEnglishCulture()
        {
            // Under ar-SA the default calendar and day names are not the Gregorian English ones,
            // so the English weekday date must be read independently of the thread culture.
            AVItem item = InCulture("ar-SA", () => AVItem.Parse(XElement.Parse("<item id=\"1\" parentID=\"0\"><date>Tue, 15 Nov 1994 08:12:31 GMT</date></item>"), null));

            // The GMT time is expected as the same clock values, 08:12:31.
            Assert.Equal(new DateTime(1994, 11, 15, 8, 12, 31), item.Date);
        }

        [Fact]
        public void AWeekdayDateIsReadFromAReaderUnderANonEnglishCulture()
        {
            // An item with no date, so the reader path below is the only thing that sets it.
            AVItem item = AVItem.Parse(XElement.Parse("<item id=\"1\" parentID=\"0\" />"), null);
            InCulture("ar-SA", () => ParseElement(item, "<date>Tue, 15 Nov 1994 08:12:31 GMT</date>"));

            Assert.Equal(new DateTime(1994, 11, 15, 8, 12, 31), item.Date);
        }

        [Fact]
        public void ADescReadFromAReaderKeepsItsText()
        {
            AVItem item = AVItem.Parse(XElement.Parse("<item id=\"1\" parentID=\"0\" />"), null);
            // The first desc carries id and nameSpace attributes; the second has neither.
            ParseElement(item, "<desc id=\"cds\" nameSpace=\"urn:schemas-dlna-org:metadata-1-0/\">DLNA.ORG_PN=MPEG_PS_NTSC</desc>");
            ParseElement(item, "<desc>plain</desc>");

            Assert.Equal("cds", item.DescList[0].Id);
            // Each desc keeps its text content in order, whether or not it had attributes.
            Assert.Equal(new[] { "DLNA.ORG_PN=MPEG_PS_NTSC", "plain" }, item.DescList.Select(d => d.Value));
        }

        /// <summary>
        /// Runs the parse with the test thread in the given culture.
        /// </summary>
        private static T InCulture<T>(string culture, Func<T> parse)
        {
            CultureInfo current = Thread.CurrentThread.CurrentCulture;
            // Only the current thread's culture changes, which is the thread running parse.
            Thread.CurrentThread.CurrentCulture = new CultureInfo(culture);
            try
            {
                return parse();
            }
            finally
            {
                // Restored in finally so the culture never leaks into other tests run later on
                // this thread.
                Thread.CurrentThread.CurrentCulture = current;
            }
        }

        /// <summary>
        /// Puts a reader on the element's text and hands it to the item, as a DIDL reader does.
        /// </summary>
        private static AVItem ParseElement(AVItem item, string xml)
        {
            using (XmlReader reader = XmlReader.Create(new StringReader(xml)))
            {
                // Moves past the XML declaration and whitespace, if any, onto the element's start
                // tag, where ParseElement begins reading.
                reader.MoveToContent();
                item.ParseElement(reader);
            }

            // Returned so a call can serve as the Func passed to InCulture.
            return item;
        }

        // The action queues that browsing (ThreadedActionQueue), downloads (ThreadedActionQueue)
        // and item images (ThreadedActionQueueFast) run on.
        private static IThreadedActionQueue<object> NewQueue(bool fast)
        {
            // The cast gives both branches of the conditional a common type.
            return fast ? new ThreadedActionQueueFast<object>("Test") : (IThreadedActionQueue<object>)new ThreadedActionQueue<object>("Test");
        }

        [Theory, InlineData(false), InlineData(true)]
        public void AnActionQueueGoesOnAfterAnActionThrows(bool fast)
        {
            using (var queue = NewQueue(fast))
            {
                var ran = new ManualResetEvent(false);
                // This action throws; the next one only runs if the queue survives the exception.
                queue.Enqueue(o => { throw new InvalidOperationException("action failed"); });
                queue.Enqueue(o => ran.Set());
                // The queue is disposed only after the second action has run or the wait has timed
                // out.
                Assert.True(ran.WaitOne(Timeout));
            }
        }

        [Theory, InlineData(false), InlineData(true)]
        public void EnqueueDoesNotWaitForTheRunningAction(bool fast)
        {
            using (var queue = NewQueue(fast))
            {
                var started = new ManualResetEvent(false);
                var release = new ManualResetEvent(false);
                // This action signals that it is running, then blocks until released.
                queue.Enqueue(o => { started.Set(); release.WaitOne(Timeout); });
                Assert.True(started.WaitOne(Timeout));
                // A second enqueue from another thread must return within 2000 ms while the first
                // action is still blocked.
                Assert.True(Task.Run(() => queue.Enqueue(o => { })).Wait(2000));
                // Frees the blocked action so it can finish before the queue is disposed.
                release.Set();
            }
        }

        [Fact]
        public void TheFastQueueRunsEachItemEnqueuedFromSeveralThreads()
        {
            using (var queue = new ThreadedActionQueueFast<object>("Test", 1 << 17))
            {
                int ran = 0;
                // Four producers each enqueue 25000 actions, 100000 in all, racing on the same
                // queue.
                var producers = Enumerable.Range(0, 4).Select(p => Task.Run(() =>
                {
                    // Interlocked.Increment keeps concurrent increments from being lost.
                    for (int i = 0; i < 25000; i++) queue.Enqueue(o => Interlocked.Increment(ref ran));
                })).ToArray();
                Task.WaitAll(producers);
                // Spins until every action has run or Timeout passes; Volatile.Read sees
                // increments made on the queue's threads.
                SpinWait.SpinUntil(() => Volatile.Read(ref ran) >= 100000, Timeout);
                // Exactly 100000: none lost and none run twice.
                Assert.Equal(100000, ran);
            }
        }

        /// <summary>
        /// Runs the action that starts discovery and waits for the stand-in server to be reported.
        /// </summary>
        private static UPnPDevice FindDevice(Action discover)
        {
            return FindDevice(ServerName, discover);
        }

        /// <summary>
        /// Runs the action that starts discovery and waits for the server of that name to be reported.
        /// </summary>
        internal static UPnPDevice FindDevice(string serverName, Action discover)
        {
            // Set by the handler, which may run on another thread, before done is signalled.
            UPnPDevice found = null;
            var done = new ManualResetEvent(false);
            EventHandler<NewDeviceFoundEventArgs> handler = (sender, e) =>
            {
                // Only the named server counts; any other device reported during discovery is
                // ignored.
                if (e.Device.FriendlyName == serverName)
                {
                    found = e.Device;
                    done.Set();
                }
            };

            // Subscribed before discovery starts so a device reported at once is not missed.
            MediaServerModel.GetInstance().Actions.ContentDirectory.NewDeviceFound += handler;
            try
            {
                discover();
                Assert.True(done.WaitOne(Timeout), "the media server was not found");
            }
            finally
            {
                // Removed in finally because the model is a shared instance; otherwise handlers
                // from earlier calls would pile up.
                MediaServerModel.GetInstance().Actions.ContentDirectory.NewDeviceFound -= handler;
            }

            return found;
        }

        /// <summary>
        /// Asks the view for the device or folder and returns the entries added to it.
        /// </summary>
        private static List<AVItemBase> Browse(ContentDirectoryController controller, TestView view, object target)
        {
            // Folders and items go into one list in the order the controller reports them.
            var entries = new List<AVItemBase>();
            var done = new ManualResetEvent(false);
            EventHandler<AddContainerToViewEventArgs> onContainer = (sender, e) => entries.Add(e.Container);
            EventHandler<AddItemToViewEventArgs> onItem = (sender, e) => entries.Add(e.Item);
            EventHandler<AddingItemsCompleteEventArgs> onComplete = (sender, e) => done.Set();
            controller.AddContainerToView += onContainer;
            controller.AddItemToView += onItem;
            controller.AddingItemsComplete += onComplete;
            try
            {
                view.Request(target);
                // AddingItemsComplete marks the end of the listing; the list is read only after
                // it.
                Assert.True(done.WaitOne(Timeout), "browsing did not complete");
            }
            finally
            {
                // Unsubscribed so later browses on the same controller do not add to this list.
                controller.AddContainerToView -= onContainer;
                controller.AddItemToView -= onItem;
                controller.AddingItemsComplete -= onComplete;
            }

            return entries;
        }

        /// <summary>
        /// A minimal view whose only job is to raise ViewRequested, which the controller handles to
        /// browse or activate.
        /// </summary>
        private class TestView : IMediaReceiverView
        {
            public event EventHandler<RequestViewEventArgs> ViewRequested;

            public void Request(object item)
            {
                // The second event argument is always null here.
                ViewRequested(this, new RequestViewEventArgs(item, null));
            }
        }

        /// <summary>
        /// Starts the stand-in server on a temporary folder: Intro.mpg, Shows/Episode 1.mpg,
        /// Shows/Episode 2.mpg and an Empty folder; stops it and deletes the folder afterwards.
        /// </summary>
        public class MediaServerFixture : IDisposable
        {
            /// <summary>
            /// The GUID in "N" form gives each fixture its own folder under the temporary path.
            /// </summary>
            private readonly string _folder = Path.Combine(Path.GetTempPath(), "mireTec-dlna-" + Guid.NewGuid().ToString("N"));

            private readonly Process _server;

            public MediaServerFixture()
            {
                Directory.CreateDirectory(Path.Combine(_folder, "Shows"));
                Directory.CreateDirectory(Path.Combine(_folder, "Empty"));
                // Zero-filled files; their lengths of 1000, 2000 and 3000 bytes are the sizes the
                // tests check.
                File.WriteAllBytes(Path.Combine(_folder, "Intro.mpg"), new byte[1000]);
                File.WriteAllBytes(Path.Combine(_folder, "Shows", "Episode 1.mpg"), new byte[2000]);
                File.WriteAllBytes(Path.Combine(_folder, "Shows", "Episode 2.mpg"), new byte[3000]);

                // Arguments are the quoted folder, port 52110 and the quoted server name; the
                // executable sits beside the test assembly.
                var start = new ProcessStartInfo(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "MediaServer.exe"), "\"" + _folder + "\" 52110 \"" + ServerName + "\"")
                {
                    UseShellExecute = false,
                    RedirectStandardOutput = true
                };
                _server = Process.Start(start);
                // The server writes its address once it listens.
                _server.StandardOutput.ReadLine();
            }

            public void Dispose()
            {
                // The server is killed, then waited on, so its files are no longer in use when the
                // folder is deleted recursively.
                _server.Kill();
                _server.WaitForExit();
                _server.Dispose();
                Directory.Delete(_folder, true);
            }
        }

        // The media receiver's download and buffering actions on the stand-in's Intro (1000 bytes,
        // no duration).

        [Fact]
        public void ADownloadReportsItsCompletionWithTheWholeFile()
        {
            Guid id = Guid.NewGuid();
            // A null error means success; the file lands in the media temporary folder under the
            // download's GUID with the .mpg extension.
            Assert.Null(DownloadToCompletion(Intro(), id, "whole"));
            Assert.Equal(1000, new FileInfo(TemporaryMedia(id)).Length);
            File.Delete(TemporaryMedia(id));
        }

        [Fact]
        public void DownloadsWithoutAUserStateRunOneAfterAnother()
        {
            Guid first = Guid.NewGuid(), second = Guid.NewGuid();
            // With a null user state the completion handler matches any completion whose state is
            // also null; the second download starts only after the first has completed.
            Assert.Null(DownloadToCompletion(Intro(), first, null));
            Assert.Null(DownloadToCompletion(Intro(), second, null));
            File.Delete(TemporaryMedia(first));
            File.Delete(TemporaryMedia(second));
        }

        [Fact]
        public void ADownloadWithAnEmptyGuidReportsItsErrorAsItsCompletion()
        {
            // An empty GUID is not thrown by DownloadAsync; it comes back as an ArgumentException
            // in the completion's Error.
            Assert.IsType<ArgumentException>(DownloadToCompletion(Intro(), Guid.Empty, "empty"));
        }

        [Fact]
        public void ADownloadFromAnAddressWithAQueryIsStoredWithTheMediaExtension()
        {
            // An item read straight from a res element whose address ends in a query string.
            AVItem item = AVItem.Parse(XElement.Parse("<item id=\"q\"><res size=\"1000\">http://127.0.0.1:52110/media/Intro.mpg?start=0</res></item>"), null);
            Guid id = Guid.NewGuid();
            Assert.Null(DownloadToCompletion(item, id, "query"));
            // The query does not become part of the name; the file is still the GUID with .mpg.
            Assert.True(File.Exists(TemporaryMedia(id)));
            File.Delete(TemporaryMedia(id));
        }

        [Fact]
        public void BufferingAnItemWithoutDurationUsesTheDefaultBufferSize()
        {
            ulong bufferSize;
            BufferLocalIntro(LocalIntro(), out bufferSize);
            // Intro has no duration, so the buffer size in use is the 500-byte default set in
            // BufferLocalIntro.
            Assert.Equal(500UL, bufferSize);
        }

        [Fact]
        public void BufferingALocalFileHandsOverThatFile()
        {
            string local = LocalIntro();
            ulong bufferSize;
            // The media file handed over is the local copy itself, found by its full name even
            // though that name contains spaces.
            Assert.Equal(local, BufferLocalIntro(local, out bufferSize).MediaFile.FullName);
        }

        private static AVItem Intro()
        {
            UPnPDevice device = FindDevice(MediaServerModel.GetInstance().Actions.ContentDirectory.OnCreateControlPoint);
            return (AVItem)Utility.GetItemFromPath(device, device.Path() + Sep + "Intro");
        }

        private static string TemporaryMedia(Guid id)
        {
            // Where a download with this GUID is expected to be stored.
            return Path.Combine(Utility.MediaTemporaryFolder.FullName, id + ".mpg");
        }

        /// <summary>
        /// Downloads the item with the model's download action and returns the error its completion reports.
        /// </summary>
        private static Exception DownloadToCompletion(AVItem item, Guid id, object userState)
        {
            IDownloadAction action = MediaServerModel.GetInstance().Actions.Download;
            Exception error = null;
            var done = new ManualResetEvent(false);
            EventHandler<DownloadCompleteEventArgs> onCompleted = (sender, e) =>
            {
                // object.Equals handles a null user state on either side; completions of other
                // downloads are skipped.
                if (Equals(e.UserState, userState))
                {
                    error = e.Error;
                    done.Set();
                }
            };
            action.DownloadCompleted += onCompleted;
            try
            {
                // Started after subscribing, so a download that completes quickly still raises the
                // handler.
                action.DownloadAsync(item, id, userState);
                Assert.True(done.WaitOne(Timeout), "the download did not complete");
            }
            finally
            {
                action.DownloadCompleted -= onCompleted;
            }

            return error;
        }

        /// <summary>
        /// A copy of Intro in a local file whose name has a space.
        /// </summary>
        private static string LocalIntro()
        {
            // The space in the name checks that paths with spaces pass through buffering
            // unchanged.
            string local = Path.Combine(Path.GetTempPath(), "mireTec local " + Guid.NewGuid().ToString("N") + ".mpg");
            File.WriteAllBytes(local, new byte[1000]);
            return local;
        }

        /// <summary>
        /// Buffers Intro from the local copy, as the add-in plays a downloaded item, with a default
        /// buffer size of 500 bytes; gives the buffer size in use when buffering is complete.
        /// </summary>
        private static BufferingCompleteEventArgs BufferLocalIntro(string local, out ulong bufferSize)
        {
            AVItem item = Intro();
            // Points Intro's playback address at the local copy, so buffering reads the file
            // instead of the server.
            AVItem.ReplacePlaybackUri(item, local);
            IBufferingAction buffering = MediaServerModel.GetInstance().Actions.Buffering;
            // The action is shared through the model instance, so this default stays in place
            // after the call.
            buffering.DefaultBufferSizeInBytes = 500;
            BufferingCompleteEventArgs buffered = null;
            ulong size = 0;
            var done = new ManualResetEvent(false);
            EventHandler<BufferingCompleteEventArgs> onBuffered = (sender, e) =>
            {
                buffered = e;
                // Read inside the handler so the value is the buffer size in use at the moment
                // buffering is complete.
                size = buffering.BufferSizeInBytes;
            };
            EventHandler<DownloadCompleteEventArgs> onCompleted = (sender, e) => done.Set();
            buffering.BufferingComplete += onBuffered;
            buffering.DownloadAction.DownloadCompleted += onCompleted;
            try
            {
                buffering.StartBuffering(item, Guid.NewGuid(), TimeSpan.FromSeconds(10));
                // The wait is on the download action's completion, which follows buffering.
                Assert.True(done.WaitOne(Timeout), "buffering did not complete");
            }
            finally
            {
                buffering.BufferingComplete -= onBuffered;
                buffering.DownloadAction.DownloadCompleted -= onCompleted;
                // The local copy is deleted whatever the outcome.
                File.Delete(local);
            }

            bufferSize = size;
            return buffered;
        }
    }
}
