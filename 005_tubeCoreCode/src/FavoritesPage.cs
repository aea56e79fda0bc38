/*
 * Keeps the page's list of search results in step with the favorites stored in the utility data
 * model. The constructor syncs the list once, then runs the same sync again from the callback
 * passed to Utility.CreateUtilityDataWatcher, both through Actions.SafeInvoke. Each sync locks the
 * list and matches each stored favorite to an existing result by path, ignoring case. A match is
 * updated and a favorite with no match gets a new result, and results whose favorite is gone are
 * removed using FavoritesSearchResultEqualityComparer. Invoking a result opens its favorite
 * through Actions.GoToItem.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Microsoft.MediaCenter.UI;
using mireTec.Shared;
using ItemType = mireTec.Shared.UtilityDataModel.ItemType;

namespace tubeCore.Code
{
    class FavoritesPage : SearchPage
    {
        /// <summary>
        /// Held in a field so the page keeps a reference to the watcher created in its constructor.
        /// </summary>
        private readonly FileSystemWatcher _watcher;

        public FavoritesPage(IModelItemOwner owner) : base(owner)
        {
            AllowFilters = false;
            Content = new ArrayListDataSet();
            Description = Resources.Favorites_Page_Title;

            // First sync; the list starts empty, so every stored favorite is added as a new
            // result.
            Actions.SafeInvoke(args => SyncContentList(Content), null);

            _watcher = Utility.CreateUtilityDataWatcher((sender, e) =>
            {
                // Each callback re-syncs the whole Content list; the lock in SyncContentList stops
                // it from running at the same time as another sync of the same list.
                Actions.SafeInvoke(args => SyncContentList(Content), null);
            });
        }

        /// <summary>
        /// Updates content in place rather than rebuilding it, so existing result objects and their
        /// Invoked handlers survive a sync. Every element already in content is cast to
        /// SearchResult holding a Favorite, and any other element throws InvalidCastException.
        /// </summary>
        private static void SyncContentList(IList content)
        {
            lock(content)
            {
                // Ids start from zero on each sync and advance once per favorite, whether the
                // result is new or reused, so they match the row positions.
                var count = 0;

                using (var context = UtilityDataModel.NewContext())
                {
                    var newItems = new List<SearchResult>();

                    foreach (var item in context.Favorites)
                    {
                        // Enum.Parse throws if the stored type text is not an ItemType name, and
                        // GetItemTypeIcon throws for any type other than Collection, Item or
                        // Device.
                        var type = (ItemType)Enum.Parse(typeof(ItemType), item.Type);
                        string typeName;
                        var img = MediaCenterImage.GetItemTypeIcon(type, out typeName);

                        var path = item.Path;
                        // Strips a trailing title to show the containing location, e.g. path
                        // "a/b/Clip" with title "Clip" becomes "a/b/"; LastIndexOf finds that
                        // trailing copy because EndsWith held.
                        if(path.EndsWith(item.Title))
                        {
                            var itemStart = path.LastIndexOf(item.Title);
                            path = path.Remove(itemStart, item.Title.Length);
                        }
                        path = Utility.MakeVisiblePath(path, Resources.Path_Replacement_Character[0]);

                        // Matching uses the untrimmed item.Path, not the display path built above,
                        // and takes the first result whose path matches.
                        var result = content.Cast<SearchResult>().Select(sr => new { sr, Favorite = (Favorite)sr.Item })
                                            .Where(e => e.Favorite.Path.Equals(item.Path, StringComparison.OrdinalIgnoreCase))
                                            .Select(e => e.sr).FirstOrDefault();

                        if(result == null)
                        {
                            // The constructor gets count before the initializer's count++ runs, so
                            // the constructor argument and Id hold the same value.
                            result = new SearchResult(count)
                                         {
                                             Description = item.Title,
                                             Type = typeName,
                                             Metadata1 = path,
                                             Id = count++,
                                             DownloadProgress = 0.0f,
                                             Item = item,
                                             Image = img
                                         };

                            // Subscribed only when the result is created, so a result reused on
                            // later syncs is never subscribed twice.
                            result.Invoked += Invoke;
                            content.Add(result);
                        }
                        else
                        {
                            result.Description = item.Title;
                            result.Type = typeName;
                            result.Metadata1 = path;
                            result.Id = count++;
                            result.DownloadProgress = 0.0f;
                            result.Item = item;
                            result.Image = img;
                        }

                        newItems.Add(result);
                    }

                    //Remove everything in Content that is not in newItems
                    var toRemove = content.Cast<SearchResult>().ToList().Except(newItems, new FavoritesSearchResultEqualityComparer());
                    foreach (var result in toRemove)
                    {
                        content.Remove(result);
                    }
                }
            }
        }
        
        private static void Invoke(object sender, EventArgs eventArgs)
        {
            // Relies on the sender being the SearchResult that raised Invoked, holding a Favorite.
            var result = (SearchResult)sender;
            var item = (Favorite)result.Item;

            Actions.GoToItem(result, new Actions.ActionItem(item));
        }
    }
}
