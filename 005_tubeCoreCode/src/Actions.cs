/*
 * Gathers the app's UI actions: it toggles the busy indicator, adds or removes items from the
 * download queue and favorites with a notice afterwards, and opens a stored download or favorite
 * by resolving its path to a media server item. Work that may run off the Media Center application
 * thread goes through SafeInvoke, which runs a handler at once on that thread and otherwise posts
 * it there. InvokeItem moves the lookup onto a pool thread and then posts the gallery-item
 * creation and its invocation in turn, with one captured command variable shared by the two
 * handlers. ActionItem wraps either a download or a favorite so the navigation code can treat both
 * by path.
 */
using System;
using System.Linq;
using System.Threading;
using Microsoft.MediaCenter.UI;
using mireTec.DLNA.MediaReceiver.Models.LegacyEntities;
using mireTec.Shared;

namespace tubeCore.Code
{
    internal static class Actions
    {
        #region Busy icon on the bottom right

        /// <summary>
        /// The flag is set on the app thread, at once when called there, else posted to it in call
        /// order, so a Busy and the NotBusy after it cannot change places.
        /// </summary>
        public static void Busy()
        {
            SafeInvoke(args => { Application.Current.IsBusy = true; }, null);
        }

        /// <summary>
        /// Counterpart of Busy; every caller in this class calls it after the work it brackets,
        /// including the path-not-found branch of InternalInvokeItem.
        /// </summary>
        public static void NotBusy()
        {
            SafeInvoke(args => { Application.Current.IsBusy = false; }, null);
        }

        #endregion

        #region Code that displays messages about favorites and queue

        /// <summary>
        /// A single AVItem is queued without a prompt; an AVItemCollection asks first and then
        /// queues each AVItem inside it. A null item, or an AVItemBase that is neither type, does
        /// nothing.
        /// </summary>
        public static void AddToDownloadQueue(AVItemBase item)
        {
            if(item == null) return;

            if(item is AVItem)
            {
                Busy();
                item.AddToDownloadQueue();
                NotBusy();
                Application.Current.MessageBox(Resources.Downloads_Added_Message, Resources.Downloads_Message_Caption, 5, true);
            }
            if(item is AVItemCollection)
            {
                var holder = (AVItemCollection)item;
                // The prompt shows holder.Count, which counts every child, while the later count
                // covers only AVItem children, so the two numbers may differ.
                if(Application.Current.MessageBoxYN(string.Format("Do you want to add all {0} of these items to the Watch Later queue?", holder.Count), Resources.Downloads_Message_Caption)) 
                {
                    Busy();
                    var count = 0;
                    // OfType skips children that are not AVItem, such as nested collections, and
                    // nothing recurses into them.
                    foreach(var subitem in holder.OfType<AVItem>())
                    {
                        subitem.AddToDownloadQueue();
                        count++;
                    }
                    NotBusy();
                    // Reports the number actually queued; e.g. a collection of three AVItem
                    // entries and one entry of another type asks about 4 and reports 3.
                    Application.Current.MessageBox(string.Format("{0} items added to the Watch Later queue", count),Resources.Downloads_Message_Caption, 5, true);
                }
            }
        }

        /// <summary>
        /// Mirrors AddToDownloadQueue with the same null, single-item and collection branches,
        /// calling the remove methods instead.
        /// </summary>
        public static void RemoveFromDownloadQueue(AVItemBase item)
        {
            if(item == null) return;

            if(item is AVItem)
            {
                Busy();
                item.RemoveFromDownloadQueue();
                NotBusy();
                Application.Current.MessageBox(Resources.Downloads_Removed_Message, Resources.Downloads_Message_Caption, 5, true);
            }
            if(item is AVItemCollection)
            {
                var holder = (AVItemCollection)item;
                if(Application.Current.MessageBoxYN(string.Format("Do you want to remove all {0} of these items from the Watch Later queue?", holder.Count), Resources.Downloads_Message_Caption)) 
                {
                    Busy();
                    var count = 0;
                    foreach(var subitem in holder.OfType<AVItem>())
                    {
                        subitem.RemoveFromDownloadQueue();
                        count++;
                    }
                    NotBusy();
                    Application.Current.MessageBox(string.Format("{0} items removed from the Watch Later queue", count), Resources.Downloads_Message_Caption, 5, true);
                }
            }
        }


        /// <summary>
        /// Unlike the queue methods, favorites use no type check and no busy indicator; any
        /// AVItemBase, collection or not, is passed straight to its own AddToFavorites.
        /// </summary>
        public static void AddToFavorites(AVItemBase item)
        {
            if(item == null) return;

            item.AddToFavorites();
            Application.Current.MessageBox(Resources.Favorites_Added_Message, Resources.Favorites_Message_Caption, 5, true);
        }

        public static void RemoveFromFavorites(AVItemBase item)
        {
            if(item == null) return;

            item.RemoveFromFavorites();
            Application.Current.MessageBox(Resources.Favorites_Removed_Message, Resources.Favorites_Message_Caption, 5, true);
        }


        /// <summary>
        /// Takes AVItem only; a null item shows no message.
        /// </summary>
        public static void ClearDownloadError(AVItem item)
        {
            if(item == null) return;

            item.ClearDownloadError();
            Application.Current.MessageBox(Resources.Downloads_Error_Cleared, Resources.Downloads_Message_Caption, 5, true);
        }

        /// <summary>
        /// The only action in this region that shows no message afterwards.
        /// </summary>
        public static void AddToPlaylistProc(AVItemBase item)
        {
            if (item == null) return;
            item.AddToPlaylist();
        }

        #endregion

        #region Launchers

        /// <summary>
        /// Shorthand for the two-argument overload with null args.
        /// </summary>
        public static void SafeInvoke(DeferredHandler action)
        {
            SafeInvoke(action, null);
        }

        /// <summary>
        /// Runs action synchronously when already on the application thread, so its effects are
        /// visible when this returns. From any other thread it is posted via DeferredInvoke with a
        /// one-tick delay, and this returns before it runs.
        /// </summary>
        public static void SafeInvoke(DeferredHandler action, Object args)
        {
            if(Microsoft.MediaCenter.UI.Application.IsApplicationThread)
            {
                action(args);
            }
            else
                Microsoft.MediaCenter.UI.Application.DeferredInvoke(action, args, TimeSpan.FromTicks(1));
        }

        /// <summary>
        /// Starts a new dedicated thread for each call, sleeps there for the delay if it is
        /// positive, then hands action to SafeInvoke. Since that thread is never the application
        /// thread, action is always posted rather than run inline. A delay of zero or less skips
        /// the sleep.
        /// </summary>
        public static void SafeLaunch(DeferredHandler action, Object args = null, int delayInMilliseconds = 0)
        {
            var t = new Thread(() =>  
            {
                if(delayInMilliseconds > 0)
                    Thread.Sleep(delayInMilliseconds);
                SafeInvoke(action, args);
            });
            t.Start();
            
            // let the thread schedule itself asap!
            Thread.Sleep(0);
        }

        #endregion

        #region Item navigation

        /// <summary>
        /// Removes the stored download or favorite entry by its own path. Each ActionItem
        /// constructor sets only one of the two, so normally one removal runs.
        /// </summary>
        public static void Delete(ActionItem actionItem)
        {
            if(actionItem.IsDownload)
            {
                Download.Remove(actionItem.Download.Path);
            }

            if(actionItem.IsFavorite)
            {
                Favorite.Remove(actionItem.Favorite.Path);
            }
        }

        /// <summary>
        /// Returns at once; the lookup and gallery work happen on a thread-pool thread in
        /// InternalInvokeItem.
        /// </summary>
        public static void InvokeItem(SearchResult searchResult, ActionItem actionItem, DLNA dlna)
        {
            ThreadPool.QueueUserWorkItem( 
                state => InternalInvokeItem(searchResult, actionItem, dlna));
        }

        /// <summary>
        /// Runs on a pool thread, so each SafeInvoke call here, Busy included, is posted to the
        /// application thread rather than run inline.
        /// </summary>
        private static void InternalInvokeItem(SearchResult searchResult, ActionItem actionItem, DLNA dlna)
        {
            Busy();

            // get the foobar with this path..
            var item = Utility.GetItemFromPath(dlna.Device, actionItem.Path);
            if(item != null)
            {
                // construct the foobar pane
                ThumbnailCommand command = null;

                // From this pool thread both handlers are queued to the app thread. createCommand is
                // queued first because invokeCommand reads the command it sets.
                if(item is AVItemCollection)
                {
                    DeferredHandler createCommand = args =>
                    {
                        command = dlna.CreateDirectoryGalleryItem(searchResult, (AVItemCollection)item);
                    };
                    SafeInvoke(createCommand);

                    // Opens the gallery item only if createCommand made one, and clears busy either way.
                    DeferredHandler invokeCommand = args =>
                    {
                        if(command != null)
                        {
                            command.InvokeHandler();
                        }   
                        NotBusy();
                    };
                    SafeInvoke(invokeCommand);
                }

                if(item is AVItem)
                {
                    DeferredHandler createCommand = args =>
                                {
                                    command = dlna.CreateAVItemGalleryItem(searchResult, (AVItem)item);
                                };
                    SafeInvoke(createCommand);

                    DeferredHandler invokeCommand = args =>
                                     {
                                         if(command != null)
                                         {
                                             command.InvokeHandler();
                                         }
                                         NotBusy();
                                     };
                    SafeInvoke(invokeCommand);
                }
            }
            else
            {
                // When the path no longer resolves, the busy flag is cleared before the prompt so
                // it is not left on while the user answers, and a yes deletes the download or
                // favorite entry.
                DeferredHandler handler = args =>
                                              {
                                                  NotBusy();
                                                  if (Application.Current.MessageBoxYN(Resources.Error_AVItemPathNotFound, Resources.MessageBox_Error_Caption))
                                                  {
                                                      Delete(actionItem);
                                                  }
                                              };
                SafeInvoke(handler);
            }
        }
        /// <summary>
        /// Looks up the media server experience by the device name taken from the item's path. If
        /// none matches, the prompt runs on the calling thread and a yes deletes the entry;
        /// otherwise the work continues asynchronously through InvokeItem.
        /// </summary>
        public static void GoToItem(SearchResult searchResult, ActionItem actionItem)
        {
            // get the foobar with this path..
            var dlna = Application.Current.FindExperienceByDeviceFriendlyName(Utility.GetDeviceNameFromPath(actionItem.Path));
            if(dlna != null)
            {
                InvokeItem(searchResult, actionItem, dlna);
            }
            else
            {
                if (Application.Current.MessageBoxYN(Resources.Error_MediaServerNameNotFound, Resources.MessageBox_Error_Caption))
                {
                    Delete(actionItem);
                }
            }
        }


        /// <summary>
        /// Null-safe pass-through to the item's own image display switch, as is DisableImageDisplay
        /// below.
        /// </summary>
        public static void EnableImageDisplay(AVItemBase item)
        {
            if (item == null) return;

            item.EnableImageDisplay();
        }

        public static void DisableImageDisplay(AVItemBase item)
        {
            if (item == null) return;

            item.DisableImageDisplay();
        }
        /// <summary>
        /// Wraps one of a Download or a Favorite; each constructor sets only its own property, so
        /// IsDownload and IsFavorite are exclusive, and both are false if null was passed.
        /// </summary>
        public class ActionItem
        {
            public ActionItem(Download download)
            {
                Download = download;
            }
            public ActionItem(Favorite favorite)
            {
                Favorite = favorite;
            }


            public Download Download { get; private set; }
            public Favorite Favorite { get; private set; }
            public bool IsDownload
            {
                get { return Download != null; }
            }

            public bool IsFavorite
            {
                get { return Favorite != null; }
            }
            /// <summary>
            /// Favorite is checked first. With neither set, reading Path throws
            /// ApplicationException, on the calling thread in GoToItem and on a pool thread in
            /// InternalInvokeItem.
            /// </summary>
            public string Path
            {
                get
                {
                    if(IsFavorite)
                        return Favorite.Path;
                    if(IsDownload)
                        return Download.Path;

                    throw new ApplicationException("Invalid ActionItem encountered.");
                }
            }
        }
        #endregion
    }
}
