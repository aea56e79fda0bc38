using System;
using System.Linq;
using System.Threading;
using mireTec.Shared;
using Xunit;

namespace mireTec.Tests
{
    public class DataModelTests
    {
        [Fact]
        public void SavedRowsAreReadBackThroughANewContext()
        {
            string path = "/Stand-in Media Server/Videos/" + Guid.NewGuid() + ".mp4";

            using (UtilityDataModel context = UtilityDataModel.NewContext())
            {
                context.AddToFavorites(new Favorite { Path = path, Title = "Trip", Type = UtilityDataModel.ItemType.Item.ToString() });
                context.AddToDownloads(new Download { Path = path, Title = "Trip", TotalBytes = 4096, DownloadAttemptedCount = 2 });
                Assert.Equal(2, context.SaveDataModel(context.Favorites));
            }

            using (UtilityDataModel context = UtilityDataModel.NewContext())
            {
                Favorite favorite = context.Favorites.Single(f => f.Path == path);
                Download download = context.Downloads.Single(d => d.Path == path);
                Assert.Equal("Trip", favorite.Title);
                Assert.Equal("Item", favorite.Type);
                Assert.Equal(4096, download.TotalBytes);
                Assert.Equal(2, download.DownloadAttemptedCount);
                Assert.False(download.IsDownloading);
            }
        }

        [Fact]
        public void WatcherFiresAfterASave()
        {
            string path = "/Stand-in Media Server/Videos/" + Guid.NewGuid() + ".mp4";
            var changed = new ManualResetEventSlim();

            using (Utility.CreateUtilityDataWatcher((sender, e) => changed.Set()))
            {
                Favorite.Add(path, "Trip", UtilityDataModel.ItemType.Item);

                Assert.True(changed.Wait(TimeSpan.FromSeconds(10)));
            }
        }
    }
}
