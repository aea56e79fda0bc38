/*
 * Backs a media item's details screen and holds two command lists: one for when nothing is playing
 * and one for while playback runs. Building the page takes two steps: the constructor stores its
 * collaborators, and Initialize builds the default buttons, runs SyncPage once and starts a
 * watcher whose callback reruns SyncPage. SyncPage reads the item's download record to add or
 * remove the play-downloaded-file and clear-error buttons and to set the Alert text. Buttons are
 * found and removed by their Description text, so each label appears at most once in a list.
 * Property-change notices are routed through NotifyPropertyChanged so they are raised on the UI
 * application thread.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Microsoft.MediaCenter.UI;
using mireTec.DLNA.MediaReceiver.Controllers;
using mireTec.DLNA.MediaReceiver.Models.LegacyEntities;
using mireTec.Shared;

namespace tubeCore.Code
{
    public class DetailsPage : ModelItem, IFavoritable, IDownloadable
    {
        private Image _backgroundImage;
        private IList _notPlayingCommands;
        private IList _playingCommands;
        private string _metadata;
        private string _summary;
        private string _title;
        private string _additional;
        private string _primaryTitle;
        private AVItemBase _item;
        private Command _addToFavorites;
        private Command _removeFromFavorites;
        private Command _addToDownloads;
        private Command _removeFromDownloads;
        private Command _restartDownload;
        private bool _isDownloadable;
        private bool _isFavoritable;
        private bool _isDownloading;
        private int _percentComplete;
        private string _alert;
        /// <summary>
        /// Created in Initialize. Each change it reports makes the page run SyncPage again.
        /// </summary>
        private FileSystemWatcher _watcher;
        private bool _isInitialized;

        /// <summary>
        /// Only stores the collaborators and creates empty command lists. No buttons exist until
        /// Initialize is called.
        /// </summary>
        public DetailsPage(IModelItemOwner owner, AVItemBase avItem, IControllerHandler handler, ApplicationExperience experience)
        {
            Owner = owner;
            Item = avItem;
            ControllerHandler = handler;
            Experience = experience;
            NotPlayingCommands = new ArrayListDataSet(this);
            PlayingCommands = new ArrayListDataSet(this);
        }

        /// <summary>
        /// Must run once after construction. It builds the default buttons before the first
        /// SyncPage, so the sync can add download buttons next to them.
        /// </summary>
        public void Initialize()
        {
            _isInitialized = true;
            CreateDefaultButtons();
            Actions.SafeInvoke(args => SyncPage(this), null);

            // The watcher's callback runs on whatever thread raises it. This is why SyncPage locks
            // and why NotifyPropertyChanged marshals to the application thread.
            _watcher = Utility.CreateUtilityDataWatcher((o, e) => Actions.SafeInvoke(args => SyncPage(this), null));
        }

        private ApplicationExperience Experience { get; set; }

        public AVItemBase Item
        {
            get { return _item; }
            set
            {
                // Reference comparison means assigning the same item instance again raises no Item
                // notice.
                if (!ReferenceEquals(_item, value))
                {
                    _item = value;
                    NotifyPropertyChanged("Item");
                }
            }
        }

        public string Additional
        {
            get { return _additional; }
            set
            {
                if (_additional != value)
                {
                    _additional = value;
                    NotifyPropertyChanged("Additional");
                }
            }
        }

        public string Title
        {
            get { return _title; }
            set
            {
                if (_title != value)
                {
                    _title = value;
                    NotifyPropertyChanged("Title");
                }
            }
        }

        public string PrimaryTitle
        {
            get { return _primaryTitle; }
            set
            {
                if (_primaryTitle != value)
                {
                    _primaryTitle = value;
                    NotifyPropertyChanged("PrimaryTitle");
                }
            }
        }

        public string Summary
        {
            get { return _summary; }
            set
            {
                if (_summary != value)
                {
                    _summary = value;
                    NotifyPropertyChanged("Summary");
                }
            }
        }

        /// <summary>
        /// Order matters: InvokePlay() runs the command at index 0, so whichever button sits first
        /// is the default play action.
        /// </summary>
        public IList NotPlayingCommands
        {
            get { return _notPlayingCommands; }
            set
            {
                if (!ReferenceEquals(_notPlayingCommands, value))
                {
                    _notPlayingCommands = value;
                    NotifyPropertyChanged("NotPlayingCommands");
                }
            }
        }

        public string Alert
        {
            get { return _alert; }
            set
            {
                if (_alert != value)
                {
                    _alert = value;
                    NotifyPropertyChanged("Alert");
                }
            }
        }

        public IList PlayingCommands
        {
            get { return _playingCommands; }
            set
            {
                if (!ReferenceEquals(_playingCommands, value))
                {
                    _playingCommands = value;
                    NotifyPropertyChanged("PlayingCommands");
                }
            }
        }

        public string Metadata
        {
            get { return _metadata; }
            set
            {
                if (_metadata != value)
                {
                    _metadata = value;
                    NotifyPropertyChanged("Metadata");
                }
            }
        }

        public Image Background
        {
            get { return _backgroundImage; }
            set
            {
                if (!ReferenceEquals(_backgroundImage, value))
                {
                    _backgroundImage = value;
                    NotifyPropertyChanged("Background");
                }
            }
        }

        private IControllerHandler ControllerHandler { get; set; }

        /// <summary>
        /// Brings the download-related buttons, Alert and Metadata in line with the item's current
        /// download record. It can run repeatedly, and the CommandInList checks inside the Add
        /// helpers keep it from adding duplicate buttons.
        /// </summary>
        private void SyncPage(DetailsPage page)
        {
            // Serializes runs for the same page, such as the initial sync and watcher-triggered
            // syncs, so two runs cannot edit NotPlayingCommands at once.
            lock (page)
            {
                // Item is typed AVItemBase, but the download and playback calls need AVItem. The
                // cast throws if the item is of any other type.
                var avItem = (AVItem) page.Item;

                // In a non-full version, or for a non-downloadable item, Alert and Metadata are
                // left untouched and only the change notices at the end are raised.
                if (Application.Current.IsFullVersion && IsDownloadable)
                {
                    var download = avItem.GetDownload();

                    var alert = string.Empty;

                    if (download != null)
                    {
                        if (!string.IsNullOrEmpty(download.ErrorMessage))
                            alert = download.ErrorMessage;

                        // The clear-error button is added whenever a download record exists, not
                        // only when ErrorMessage is set.
                        AddClearDownloadErrorButton(page, avItem);

                        // Play-downloaded is offered only while the file is ready and needs no
                        // reset. Otherwise an existing button from an earlier sync is removed.
                        if (download.IsReadyForPlayback && !download.NeedsReset)
                            AddPlayDownloadedFileButton(page, avItem, download);
                        else
                            RemoveCommandFromList(page.NotPlayingCommands, Resources.DetailsPage_PlayDownloadedFile);

                        // Precedence is ErrorMessage, then NeedsReset, then "scheduled" (not
                        // downloading and at 0), then "complete" at 97 or more, then the
                        // percentage. For example, 97 shows "Download is complete", while 45 shows
                        // "Download is 45% complete".
                        if (string.IsNullOrEmpty(alert))
                        {
                            if (download.NeedsReset)
                                alert = "Error Please Redownload";
                            else if (!download.IsDownloading && download.PercentComplete == 0)
                                alert = "Download is scheduled";
                            else if (download.PercentComplete >= 97)
                                alert = string.Format("Download is complete");
                            else
                                alert = string.Format("Download is {0}% complete", download.PercentComplete);
                        }
                    }
                    else
                    {
                        // With no download record, both download buttons are removed and Alert is
                        // set to an empty string.
                        RemoveCommandFromList(page.NotPlayingCommands, Resources.DetailsPage_PlayDownloadedFile);
                        RemoveCommandFromList(page.NotPlayingCommands, Resources.Downloads_Button_ClearError);
                    }

                    page.Alert = alert;
                    page.Metadata = Application.GetMetaDataString(avItem);
                }

                // These notices are raised even when the download branch was skipped, so the view
                // re-reads IsFavorite, which is computed from Item on each read.
                NotifyPropertyChanged("IsFavorite");
                NotifyPropertyChanged("Metadata");
                NotifyPropertyChanged("IsDownloading");
            }
        }

        /// <summary>
        /// Reruns after download-queue changes through Actions.SafeLaunch. Each Add helper skips a
        /// label already in the list, so repeat calls do not duplicate buttons.
        /// </summary>
        private void CreateDefaultButtons()
        {
            var avItem = (AVItem) Item;
            AddStartPlaybackButton(avItem);
            AddStopPlaybackButton(avItem);

            // Download buttons exist only in the full version. Start and stop playback are always
            // added.
            if (!Application.Current.IsFullVersion) return;

            var download = avItem.GetDownload();

            // The Add and Remove queue buttons exclude each other: each helper first removes the
            // other one.
            if (download == null)
            {
                if (IsDownloadable)
                    AddDownloadQueueAddButton(avItem);
            }
            else
            {
                AddDownloadQueueRemoveButton(avItem);
            }
        }

        private void AddPlayDownloadedFileButton(DetailsPage page, AVItem avItem, Download download)
        {
            // SyncPage may run many times, so this check keeps a single play-downloaded button.
            if (CommandInList(page.NotPlayingCommands, Resources.DetailsPage_PlayDownloadedFile)) return;

            ICommand playDownloadedFileCmd = new AvItemCommand(page, Resources.DetailsPage_PlayDownloadedFile, avItem);
            // The download record captured here is read again at click time, so FilePath reflects
            // that object's value when the button is pressed.
            playDownloadedFileCmd.Invoked += (sender, args) =>
                {
                    string filePath = download.FilePath;

                    // With no path, the click does nothing: no playback and no prompt.
                    if (string.IsNullOrEmpty(filePath)) return;

                    if (File.Exists(filePath))
                    {
                        AVItem.ReplacePlaybackUri(avItem, filePath);

                        if (avItem.CanResume())
                        {
                            TimeSpan resumePosition = avItem.PlaybackStartPosition();
                            // Hours come from TotalHours, so they can exceed 24. For example, 1 h
                            // 5 min 9 s formats as "01:05:09", and 26 h 3 min formats as
                            // "26:03:00".
                            var positionAsString = string.Format("{0:00}:{1:00}:{2:00}", (int)resumePosition.TotalHours, resumePosition.Minutes, resumePosition.Seconds);
                            var resumeMessage = string.Format("Press [Yes] to Continue playback from {0}, or [No] to Start Over", positionAsString);
                            // Yes resumes from the stored position. No starts from zero and calls
                            // ResetStartPosition on the item.
                            if (Application.Current.MessageBoxYN(resumeMessage, "Continue?"))
                            {
                                avItem.StartPosition = resumePosition;
                            }
                            else
                            {
                                avItem.StartPosition = TimeSpan.Zero;
                                avItem.ResetStartPosition();
                            }
                        }

                        page.ControllerHandler.Invoke(new RequestViewEventArgs(avItem, page));
                    }
                    else
                    {
                        // Answering Yes to the missing-file prompt dequeues the item and tries to
                        // delete the file.
                        if (Application.Current.MessageBoxYN(Resources.Media_File_Missing, Resources.MessageBox_Error_Caption))
                            RemoveItemFromDownloads(avItem);
                    }
                };
            // Inserting at index 0 makes playing the downloaded file the default action of
            // InvokePlay(), ahead of start-playback.
            page.NotPlayingCommands.Insert(0, playDownloadedFileCmd);
        }

        private void AddClearDownloadErrorButton(DetailsPage page, AVItem avItem)
        {
            if (CommandInList(page.NotPlayingCommands, Resources.Downloads_Button_ClearError)) return;

            ICommand resetDownload = new AvItemCommand(page, Resources.Downloads_Button_ClearError, avItem);
            // Clears the error through Actions, then deletes any partly or fully downloaded file
            // left at the item's download path.
            resetDownload.Invoked += (sender, args) =>
                {
                    Actions.ClearDownloadError(avItem);
                    var filePath = avItem.DownloadedFilePath();
                    if (filePath != null && File.Exists(filePath))
                        Utility.SafeDelete(new FileInfo(filePath));
                };
            page.NotPlayingCommands.Add(resetDownload);
        }

        private void AddStartPlaybackButton(AVItem avItem)
        {
            if (CommandInList(NotPlayingCommands, Resources.DetailsPage_StartPlayback)) return;

            ICommand startPlaybackCmd = new AvItemCommand(this, Resources.DetailsPage_StartPlayback, avItem);
            // ResetPlaybackUri undoes any local-file URI set by the play-downloaded button, so
            // this button plays from the item's own source.
            startPlaybackCmd.Invoked += (sender, args) =>
                {
                    Actions.Busy();
                    AVItem.ResetPlaybackUri(avItem);
                    ControllerHandler.Invoke(new RequestViewEventArgs(avItem, this));
                };
            NotPlayingCommands.Add(startPlaybackCmd);
        }

        private void AddStopPlaybackButton(AVItem avItem)
        {
            if (CommandInList(PlayingCommands, Resources.DetailsPage_StopPlayback)) return;

            ICommand stopPlaybackCmd = new AvItemCommand(this, Resources.DetailsPage_StopPlayback, avItem);
            // Runs through the Experience object passed to the constructor, not through
            // ControllerHandler.
            stopPlaybackCmd.Invoked += (sender, args) => Experience.StopPlayback();
            PlayingCommands.Add(stopPlaybackCmd);
        }

        private void AddDownloadQueueRemoveButton(AVItem avItem)
        {
            // Removing Add before the duplicate check keeps the page from showing both Add and
            // Remove.
            RemoveCommandFromList(NotPlayingCommands, Resources.DownloadQueue_Button_Add);
            if (CommandInList(NotPlayingCommands, Resources.DownloadQueue_Button_Remove)) return;
            ICommand downloadQueueRemoveCmd = new AvItemCommand(this, Resources.DownloadQueue_Button_Remove, avItem);
            downloadQueueRemoveCmd.Invoked += (sender, args) => RemoveItemFromDownloads(avItem);
            NotPlayingCommands.Add(downloadQueueRemoveCmd);
        }

        private void AddDownloadQueueAddButton(AVItem avItem)
        {
            RemoveCommandFromList(NotPlayingCommands, Resources.DownloadQueue_Button_Remove);
            if (CommandInList(NotPlayingCommands, Resources.DownloadQueue_Button_Add)) return;

            ICommand downloadQueueAddCmd = new AvItemCommand(this, Resources.DownloadQueue_Button_Add, avItem);
            // After queueing, the Add button is dropped and the defaults are rebuilt, which adds
            // Remove once GetDownload returns a record.
            downloadQueueAddCmd.Invoked += (sender, args) =>
                {
                    AddToDownloads.Invoke();
                    RemoveCommandFromList(NotPlayingCommands, Resources.DownloadQueue_Button_Add);
                    Actions.SafeLaunch(o => CreateDefaultButtons());
                };
            NotPlayingCommands.Add(downloadQueueAddCmd);
        }

        private void RemoveItemFromDownloads(AVItem avItem)
        {
            // The dequeue runs before the file delete, so it still happens even if the delete
            // fails.
            RemoveFromDownloads.Invoke();

            // The Remove button is dropped only when the delete succeeds. If the delete throws,
            // the user sees a message and the button stays.
            try
            {
                File.Delete(avItem.DownloadedFilePath());
                RemoveCommandFromList(NotPlayingCommands, Resources.DownloadQueue_Button_Remove);
            }
            catch (Exception)
            {
                Application.Current.MessageBox(Resources.Media_File_Could_Not_Be_Deleted, Resources.MessageBox_Error_Caption);
            }
            // Runs in both outcomes, so the queue buttons are rebuilt either way.
            Actions.SafeLaunch(o => CreateDefaultButtons());
        }

        private static void RemoveCommandFromList(IList collection, string name)
        {
            var command = GetCommandInList(collection, name);
            if (command == null) return;
            collection.Remove(command);
        }

        private static bool CommandInList(IList collection, string name)
        {
            return GetCommandInList(collection, name) != null;
        }

        private static object GetCommandInList(IList collection, string name)
        {
            // The typed range variable casts every element to ICommand, so a list item of another
            // type throws. Matching is exact on Description, and the first match wins. With no
            // match the result is null.
            var matches = from ICommand cmd in collection
                          where cmd.Description == name
                          select cmd;
            return matches.FirstOrDefault();
        }

        public void InvokePlay()
        {
            InvokePlay(0);
        }

        /// <summary>
        /// index selects which command in NotPlayingCommands runs; failures are only logged.
        /// </summary>
        public void InvokePlay(int index)
        {
            try
            {
                // Play commands run only while nothing is playing. InvokeStop uses the opposite
                // check.
                if (Application.Current.IsPlaying) return;

                if (NotPlayingCommands != null && NotPlayingCommands.Count > 0)
                {
                    // An index beyond Count, or a command that is not an AvItemCommand, throws
                    // here, and the catch below logs it.
                    var command = (AvItemCommand) NotPlayingCommands[index];
                    command.Invoke();
                }
            }
            catch (Exception ex)
            {
                Logger.TraceErr(ex);
            }
        }

        public void InvokeStop()
        {
            InvokeStop(0);
        }

        public void InvokeStop(int index)
        {
            try
            {
                if (!Application.Current.IsPlaying) return;

                if (PlayingCommands != null && PlayingCommands.Count > 0)
                {
                    var command = (AvItemCommand)PlayingCommands[index];
                    command.Invoke();
                }
            }
            catch (Exception ex)
            {
                Logger.TraceErr(ex);
            }
        }

        /// <summary>
        /// The object parameter lets this method itself be passed to DeferredInvoke. Off the UI
        /// thread, it re-posts itself with the name and a one-tick delay, then raises the event on
        /// the application thread.
        /// </summary>
        private void NotifyPropertyChanged(object val)
        {
            var propertyName = (string) val;
            if (Microsoft.MediaCenter.UI.Application.IsApplicationThread)
            {
                FirePropertyChanged(propertyName);
            }
            else
            {
                Microsoft.MediaCenter.UI.Application.DeferredInvoke(NotifyPropertyChanged, propertyName, new TimeSpan(1));
            }
        }

        /// <summary>
        /// Computed from Item on every read, so raising an "IsFavorite" notice is enough to refresh
        /// the view. Null Item reads as false.
        /// </summary>
        public bool IsFavorite
        {
            get { return Item != null && Item.IsFavorite(); }
            // The setter ignores its value.
            set { }
        }

        public string Path
        {
            get { return Item != null ? Item.Path : null; }
            set { }
        }

        public Command AddToDownloads
        {
            get
            {
                // Created on first read and cached, so later reads return the same Command. The
                // assigned setter is ignored.
                return _addToDownloads ?? (_addToDownloads = new Command(this, Resources.DownloadQueue_Button_Add,
                                    delegate
                                    {
                                        Actions.AddToDownloadQueue(Item);
                                    }));
            }
            set { }
        }

        public Command RemoveFromDownloads
        {
            get
            {
                return _removeFromDownloads ?? (_removeFromDownloads = new Command(this, Resources.DownloadQueue_Button_Remove,
                                         delegate
                                         {
                                             Actions.RemoveFromDownloadQueue(Item);
                                         }));
            }
            set { }
        }

        public bool IsDownloadable
        {
            get { return _isDownloadable; }
            set
            {
                if (_isDownloadable != value)
                {
                    _isDownloadable = value;
                    NotifyPropertyChanged("IsDownloadable");
                }
            }
        }

        public bool IsDownloading
        {
            get { return _isDownloading; }
            set
            {
                if (_isDownloading != value)
                {
                    _isDownloading = value;
                    NotifyPropertyChanged("IsDownloading");
                }
            }
        }

        public int PercentComplete
        {
            get { return _percentComplete; }
            set
            {
                if (_percentComplete != value)
                {
                    _percentComplete = value;
                    NotifyPropertyChanged("PercentComplete");
                }
            }
        }

        public Command AddToFavorites
        {
            get
            {
                return _addToFavorites ?? (_addToFavorites = new Command(this, Resources.Favorites_Button_Add,
                                   delegate
                                   {
                                       Actions.AddToFavorites(Item);
                                       // The notice makes bound views re-read IsFavorite, which is
                                       // computed.
                                       NotifyPropertyChanged("IsFavorite");
                                   }));
            }
            set { }
        }

        public Command RemoveFromFavorites
        {
            get
            {
                return _removeFromFavorites ?? (_removeFromFavorites = new Command(this, Resources.Favorites_Button_Remove,
                                        delegate
                                        {
                                            Actions.RemoveFromFavorites(Item);
                                            NotifyPropertyChanged("IsFavorite");
                                        }));
            }
            set { }
        }

        public Command RestartDownload
        {
            get
            {
                // Uses the clear-error label but, unlike the clear-error button, deletes no file.
                // It only clears the error for the item cast to AVItem.
                return _restartDownload ?? (_restartDownload = new Command(this, Resources.Downloads_Button_ClearError,
                                    delegate
                                    {
                                        Actions.ClearDownloadError((AVItem)Item);
                                    }));
            }
            set { }
        }

        public bool IsFavoritable
        {
            get { return _isFavoritable; }
            set
            {
                if (_isFavoritable != value)
                {
                    _isFavoritable = value;
                    NotifyPropertyChanged("IsFavoritable");
                }
            }
        }
    }
}
