/*
 * Shows the rows of the Downloads table as a list of results and keeps that list in step with the
 * database. The page fills its content once at construction and again each time the watcher from
 * Utility.CreateUtilityDataWatcher fires, both times through Actions.SafeInvoke. Each sync locks
 * the list and, for each row, updates the result whose download has the same path, ignoring case,
 * or adds a new one. It then removes results whose download is no longer present, so rows keep
 * their objects across syncs. Invoking a result opens its download through Actions.GoToItem.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Microsoft.MediaCenter.UI;
using mireTec.Shared;

namespace tubeCore.Code
{
   /// <summary>
   /// Page that lists the download queue.
   /// </summary>
   public class DownloadQueuePage : SearchPage
   {
      /// <summary>
      /// Held in a field for the life of the page; its callback reruns the sync whenever it fires.
      /// </summary>
      private readonly FileSystemWatcher _watcher;

      /// <summary>
      /// Constructor for the <see cref="DownloadQueuePage"/> class.
      /// </summary>
      public DownloadQueuePage( IModelItemOwner owner )
         : base(owner)
      {
         AllowFilters = false;
         Content = new ArrayListDataSet( this );
         Description = Resources.DownloadQueue_Page_Title;
         // The first sync does not wait for a file change.
         Actions.SafeInvoke( args =>
                             {
                                SyncContentList( Content );
                             }, null );

         _watcher = Utility.CreateUtilityDataWatcher( delegate
                                                      {
                                                         Actions.SafeInvoke( 
                                                            delegate( object args )
                                                            {
                                                               SyncContentList( Content );
                                                            }, null );
      });
        }

        private static void SyncContentList(IList content)
        {
            // The lock keeps the initial sync and any watcher-triggered sync from running at once,
            // since both work on the same Content list.
            lock (content)
            {
                try
                {
                    // Ids are given to updated and new rows alike in the order of the Downloads
                    // table, renumbered from zero on each sync, so they match the row positions.
                    int count = 0;

                    using (UtilityDataModel model = UtilityDataModel.NewContext())
                    {
                        var results = new List<SearchResult>();

                        foreach (Download item in model.Downloads)
                        {
                            // item.Type must be an ItemType member name; any other string makes
                            // Enum.Parse throw, and the catch below logs it, leaving results added
                            // so far in place and skipping the removal step.
                            UtilityDataModel.ItemType mediaType
                               = (UtilityDataModel.ItemType)Enum.Parse( typeof( UtilityDataModel.ItemType ),
                                                                        item.Type );

                            string typeName;
                            Image image
                               = MediaCenterImage.GetItemTypeIcon( mediaType, out typeName );

                            string path = item.Path;
                            // Strips the title from the end of the path, e.g. path C:\Videos\clip
                            // with title clip becomes C:\Videos\, before MakeVisiblePath applies
                            // the first character of the replacement resource.
                            if ( path.EndsWith( item.Title ) )
                            {
                                int i = path.LastIndexOf( item.Title );
                                path = path.Remove( i, item.Title.Length );
                            }

                            path = Utility.MakeVisiblePath( path, Resources.Path_Replacement_Character[0] );

                            string message;
                           // An error message takes priority; otherwise the text shows readiness,
                           // or stays empty while the download is not ready.
                           if (!string.IsNullOrEmpty(item.ErrorMessage))
                           {
                              message = item.ErrorMessage;
                           }
                           else
                           {
                              message = item.IsReadyForPlayback ? "Ready for Playback" : string.Empty;
                           }

                           // Matching is by the download's path, ignoring case; each existing
                           // result's Item is cast to Download, so every entry in Content must
                           // hold one.
                           SearchResult searchResult
                               = content.Cast<SearchResult>()
                                        .Select( sr => new
                                                       {
                                                          sr,
                                                          dl = (Download)sr.Item
                                                       }).Where(e => e.dl.Path.Equals( item.Path, StringComparison.OrdinalIgnoreCase))
                                        .Select(e => e.sr).FirstOrDefault();

                            if (searchResult == null)
                            {
                                // The constructor receives the same count that the initializer
                                // then assigns to Id before increasing it.
                                searchResult = new SearchResult( count )
                                                  {
                                                      Description = item.Title,
                                                      Type = typeName,
                                                      Metadata1 = path,
                                                      Metadata2 = message,
                                                      Id = count++,
                                                      DownloadProgress = (float)item.PercentComplete / 100F,
                                                      Item = item,
                                                      Image = image,
                                                      Enabled = item.IsReadyForPlayback
                                                  };

                                // The handler is attached only when the result is created, so
                                // updating an existing result never adds a second subscription.
                                searchResult.Invoked += Invoke;

                                content.Add( searchResult );
                            }
                            else
                            {
                                searchResult.Description = item.Title;
                                searchResult.Type = typeName;
                                searchResult.Metadata1 = path;
                                searchResult.Metadata2 = message;
                                searchResult.Id = count++;
                                searchResult.DownloadProgress = (float)item.PercentComplete / 100F;
                                searchResult.Item = item;
                                searchResult.Image = image;
                                // Enabled follows readiness, as it does for new results.
                                searchResult.Enabled = item.IsReadyForPlayback;
                            }

                            results.Add( searchResult );
                        }

                        // Remove all the rest
                        var resultsToRemove
                           = content.Cast<SearchResult>().ToList().Except( results, new DownloadsSearchResultEqualityComparer() );

                        // The ToList copy is taken before anything is removed, so Content is not
                        // changed while it is being enumerated; results whose Download matches
                        // none from this sync under DownloadEqualityComparer are removed.
                        foreach ( SearchResult r in resultsToRemove )
                        {
                            content.Remove( r );
                        }
                    }
                }
                catch (Exception ex)
                {
                    Logger.TraceErr( ex, true );
                }
            }
        }

        private static void Invoke( object sender,
                                    EventArgs eventArgs )
        {
            var searchResult = (SearchResult)sender;
            var download = (Download)searchResult.Item;

            Actions.GoToItem( searchResult, new Actions.ActionItem( download ) );
        }
    }

    class DownloadsSearchResultEqualityComparer : IEqualityComparer<SearchResult>
    {
        #region Properties

        /// <summary>
        /// Results are compared through DownloadEqualityComparer on their wrapped Download items,
        /// so two results are equal exactly when their downloads are.
        /// </summary>
        private DownloadEqualityComparer Comparer { get; set; }

        #endregion

        #region Constructors

        public DownloadsSearchResultEqualityComparer()
        {
            Comparer = new DownloadEqualityComparer();
        }
        #endregion

        #region Implementation of IEqualityComparer<in SearchResult>
        public bool Equals( SearchResult x,
                            SearchResult y )
        {
            // Both arguments must hold a Download in Item, or the cast throws.
            return Comparer.Equals( (Download)x.Item, (Download)y.Item );
        }

        public int GetHashCode( SearchResult obj )
        {
            return Comparer.GetHashCode( (Download)obj.Item );
        }
        #endregion
    }
}
