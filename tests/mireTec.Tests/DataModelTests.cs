/*
 * Tests the local data model, with rows saved through one UtilityDataModel context and read back
 * through a fresh one: favorites, download-queue entries, playlist paths, settings and the
 * image-display flag. Every test builds its own item path from a new GUID. Rows left in the store
 * by other tests or earlier runs therefore never match the Single and Any lookups. ParseItem gives
 * the item-level tests an AVItem read from a one-item DIDL-Lite listing. The item methods
 * (AddToFavorites, AddToDownloadQueue, AddToPlaylist and the rest) are then checked against the
 * static Favorite, Download and PlaylistPath helpers and against direct context queries.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using mireTec.DLNA.MediaReceiver.Models;
using mireTec.DLNA.MediaReceiver.Models.LegacyEntities;
using mireTec.Shared;
using Xunit;

namespace mireTec.Tests
{
    public class DataModelTests
    {
        [Fact]
        public void SavedRowsAreReadBackThroughANewContext()
        {
            // The GUID makes the path unique, so each Single lookup below finds exactly the rows
            // this test added.
            string path = "/Stand-in Media Server/Videos/" + Guid.NewGuid() + ".mp4";

            using (UtilityDataModel context = UtilityDataModel.NewContext())
            {
                // Type holds the enum's name as text, which is why the read-back check compares it
                // with the string "Item".
                context.AddToFavorites(new Favorite { Path = path, Title = "Trip", Type = UtilityDataModel.ItemType.Item.ToString() });
                context.AddToDownloads(new Download { Path = path, Title = "Trip", TotalBytes = 4096, DownloadAttemptedCount = 2 });
                // Only the Favorites set is passed, yet the test expects a count of 2: the one
                // save writes both the favorite and the download row.
                Assert.Equal(2, context.SaveDataModel(context.Favorites));
            }

            // A second context is used so the values come back from the store rather than from
            // objects the first context still tracks.
            using (UtilityDataModel context = UtilityDataModel.NewContext())
            {
                Favorite favorite = context.Favorites.Single(f => f.Path == path);
                Download download = context.Downloads.Single(d => d.Path == path);
                Assert.Equal("Trip", favorite.Title);
                Assert.Equal("Item", favorite.Type);
                Assert.Equal(4096, download.TotalBytes);
                Assert.Equal(2, download.DownloadAttemptedCount);
                // IsDownloading is never set above, so a freshly saved download is expected to
                // read back as not downloading.
                Assert.False(download.IsDownloading);
            }
        }

        [Fact]
        public void WatcherFiresAfterASave()
        {
            string path = "/Stand-in Media Server/Videos/" + Guid.NewGuid() + ".mp4";
            // Set from the watcher's callback, which may run on another thread; the wait below
            // blocks until then or times out.
            var changed = new ManualResetEventSlim();

            // The watcher is disposed at the end of the block, so its handler cannot fire into
            // later tests.
            using (Utility.CreateUtilityDataWatcher((sender, e) => changed.Set()))
            {
                // Saves through the static helper rather than a context the test holds; the
                // watcher must still notice the change.
                Favorite.Add(path, "Trip", UtilityDataModel.ItemType.Item);

                // Ten seconds allows for the watcher's notification arriving some time after the
                // save returns.
                Assert.True(changed.Wait(TimeSpan.FromSeconds(10)));
            }
        }

        [Fact]
        public void AnItemAddedToFavoritesIsAFavoriteUntilRemoved()
        {
            // A new item with a unique path, so it starts out in no favorites, download or
            // playlist rows.
            AVItem item = ParseItem();

            item.AddToFavorites();
            Assert.True(item.IsFavorite());
            // The item's type is stored as the enum name, so a plain item reads back as "Item".
            Assert.Equal("Item", Favorite.Get(item.Path).Type);

            item.RemoveFromFavorites();
            Assert.False(item.IsFavorite());
        }

        [Fact]
        public void AQueuedItemShowsItsDownloadAndClearDownloadErrorResetsIt()
        {
            AVItem item = ParseItem();

            item.AddToDownloadQueue();
            Assert.True(item.IsDownload());
            // The queued row copies the item's title, which GetDownload hands back.
            Assert.Equal(item.Title, item.GetDownload().Title);

            // A failed attempt, as the agent saves it.
            using (UtilityDataModel context = UtilityDataModel.NewContext())
            {
                // The row is fetched through the context that saves it, so the edits below are
                // tracked and written by SaveDataModel.
                Download download = Download.Get(item.Path, context);
                download.ErrorMessage = "Could not start the download.";
                download.FilePath = "/tmp/download.dvr-ms";
                context.SaveDataModel(context.Downloads);
            }
            // DownloadedFilePath reports the FilePath stored on the row.
            Assert.Equal("/tmp/download.dvr-ms", item.DownloadedFilePath());

            item.ClearDownloadError();
            // Clearing leaves an empty string, not null, in ErrorMessage.
            Assert.Equal(string.Empty, item.GetDownload().ErrorMessage);
            // The file it had is given once more, to the caller that deletes it.
            Assert.Equal("/tmp/download.dvr-ms", item.DownloadedFilePath());
            // After that single hand-over the cleared row reports no file.
            Assert.Null(item.DownloadedFilePath());

            item.RemoveFromDownloadQueue();
            Assert.False(item.IsDownload());
            // Once removed from the queue the item has no row, so both lookups give null.
            Assert.Null(item.GetDownload());
            Assert.Null(item.DownloadedFilePath());
        }

        [Fact]
        public void ASaveOfARowRemovedMeanwhileFails()
        {
            AVItem item = ParseItem();
            item.AddToDownloadQueue();

            using (UtilityDataModel context = UtilityDataModel.NewContext())
            {
                // The row is loaded into this context before the next line deletes it through the
                // item's own save path.
                Download download = Download.Get(item.Path, context);
                item.RemoveFromDownloadQueue();
                download.PercentComplete = 50;

                // Saving a change to a row that no longer exists in the store is expected to throw
                // rather than recreate it.
                Assert.Throws<InvalidOperationException>(() => context.SaveDataModel(context.Downloads));
            }
        }

        [Fact]
        public void AnItemAddedToThePlaylistGoesToTheDefaultPlaylist()
        {
            AVItem item = ParseItem();

            // No playlist is named, and the row is expected to land in the playlist called
            // "Default".
            item.AddToPlaylist();

            using (UtilityDataModel context = UtilityDataModel.NewContext())
            {
                // The query follows the row's Playlist navigation to read the owning playlist's
                // name.
                Assert.Equal("Default", context.PlaylistPaths.Where(p => p.Path == item.Path).Select(p => p.Playlist.Name).Single());
            }
        }

        [Fact]
        public void AnItemAddedToThePlaylistAgainUnderAnotherTitleKeepsOneRow()
        {
            AVItem item = ParseItem();
            item.AddToPlaylist();

            // The same path is added again with a new title; Single below expects the existing row
            // updated, not a second row.
            PlaylistPath.Add(item.Path, "Trip, renamed", UtilityDataModel.ItemType.Item);

            using (UtilityDataModel context = UtilityDataModel.NewContext())
            {
                Assert.Equal("Trip, renamed", context.PlaylistPaths.Single(p => p.Path == item.Path).Title);
            }
        }

        [Fact]
        public void AnItemIsRemovedFromThePlaylistByItsPath()
        {
            AVItem item = ParseItem();
            item.AddToPlaylist();

            // Removal needs only the path; the title and type are not given.
            PlaylistPath.Remove(item.Path);

            using (UtilityDataModel context = UtilityDataModel.NewContext())
            {
                Assert.False(context.PlaylistPaths.Any(p => p.Path == item.Path));
            }
        }

        [Fact]
        public void RowsEqualByPathsThatDifferInCaseHashAlike()
        {
            // Paths differing only in letter case must compare equal and hash alike, so each set
            // keeps just one row.
            Assert.Single(new HashSet<Favorite> { new Favorite { Path = "/Server/Videos/Trip" }, new Favorite { Path = "/server/videos/TRIP" } });
            Assert.Single(new HashSet<PlaylistPath> { new PlaylistPath { Path = "/Server/Videos/Trip" }, new PlaylistPath { Path = "/server/videos/TRIP" } });
        }

        [Fact]
        public void SettingsOfTheSameNameInTwoApplicationsAreDistinct()
        {
            // Same setting name and timestamp source, different application names.
            Config first = Config.CreateConfig("tubeCore", "DebugMode", DateTime.Now);
            Config second = Config.CreateConfig("mireTec Service", "DebugMode", DateTime.Now);

            // The application name is part of a setting's identity, so the two rows differ both in
            // Equals and in hashing.
            Assert.NotEqual(first, second);
            Assert.Equal(2, new HashSet<Config> { first, second }.Count);
        }

        [Fact]
        public void ImageDisplayIsDisabledUntilEnabledAgain()
        {
            AVItem item = ParseItem();
            // The unique path guarantees no earlier disable applies to this item.
            Assert.False(PathItem.IsImageDisplayDisabled(item));

            item.DisableImageDisplay();
            Assert.True(PathItem.IsImageDisplayDisabled(item));

            item.EnableImageDisplay();
            Assert.False(PathItem.IsImageDisplayDisabled(item));
        }

        /// <summary>
        /// A video item read from a DIDL-Lite listing, given the Path a browsed folder gives its children.
        /// </summary>
        private static AVItem ParseItem()
        {
            // The GUID in the title also makes the path below unique to this call.
            string title = "Trip " + Guid.NewGuid();
            // A single video item with id 7 in container 3, using the DIDL-Lite, Dublin Core and
            // UPnP namespaces.
            string didl = "<DIDL-Lite xmlns=\"urn:schemas-upnp-org:metadata-1-0/DIDL-Lite/\" xmlns:dc=\"http://purl.org/dc/elements/1.1/\" xmlns:upnp=\"urn:schemas-upnp-org:metadata-1-0/upnp/\">"
                + "<item id=\"7\" parentID=\"3\" restricted=\"1\"><dc:title>" + title + "</dc:title><upnp:class>object.item.videoItem</upnp:class></item></DIDL-Lite>";
            AVItem item = null;
            // The first callback is ignored and the second captures the parsed item; item is used
            // right after Parse returns, so that callback is expected to have run by then.
            DIDL.Parse(didl, null, (sender, e) => { }, (sender, e) => item = e.Item);
            char sep = Path.DirectorySeparatorChar;
            // Built with the platform separator, in the same server/folder/title form that browsed
            // children get.
            item.Path = sep + "Stand-in Media Server" + sep + "Videos" + sep + title;
            return item;
        }
    }
}
