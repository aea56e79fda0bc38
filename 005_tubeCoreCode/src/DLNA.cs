#define Trace

namespace tubeCore.Code
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Globalization;
    using System.IO;
    using System.Threading;

    using Microsoft.MediaCenter;
    using Microsoft.MediaCenter.UI;

    using OpenSource.UPnP;

    using mireTec.DLNA.MediaReceiver.Controllers;
    using mireTec.DLNA.MediaReceiver.Models;
    using mireTec.DLNA.MediaReceiver.Models.LegacyEntities;
    using mireTec.Services.Cloud;
    using mireTec.Shared;
    using mireTec.Shared.Conversion;

    /// <summary>
    ///     A DLNA Application
    /// </summary>
    public class DLNA : ApplicationExperience
    {
        /// <summary>
        ///     The amount of time to wait for playback to start (in seconds)
        /// </summary>
        private const double PlaybackMonitorStartPlaybackTimeoutInSeconds = 60;

        /// <summary>
        ///     The randomizer
        /// </summary>
        private static Random _randomizer;

        /// <summary>
        ///     The monitor playback thread
        /// </summary>
        private Thread _monitorPlaybackThread;

        /// <summary>
        ///     The monitor playback thread done
        /// </summary>
        private bool _monitorPlaybackThreadDone;

        /// <summary>
        ///     Gets the device.
        /// </summary>
        /// <value>The device.</value>
        internal UPnPDevice Device { get; private set; }

        /// <summary>
        ///     Gets or sets the GUID.
        /// </summary>
        /// <value>The GUID.</value>
        private Guid Guid { get; set; }

        /// <summary>
        ///     Gets or sets the conversion launcher.
        /// </summary>
        /// <value>The conversion launcher.</value>
        private ILaunchDlnaConversion ConversionLauncher { get; set; }

        /// <summary>
        ///     Gets or sets a value indicating whether [in testing].
        /// </summary>
        /// <value><c>true</c> if [in testing]; otherwise, <c>false</c>.</value>
        private bool InTesting { get; set; }

        /// <summary>
        ///     Gets the randomizer.
        /// </summary>
        /// <value>The randomizer.</value>
        private static Random Randomizer
        {
            get
            {
                // The instance is created on first use and then shared by every DLNA instance.
                return _randomizer ?? (_randomizer = new Random());
            }
        }

        /// <summary>
        ///     Initializes a new instance of the <see cref="DLNA" /> class.
        /// </summary>
        /// <param name="mockName">Name of the mock.</param>
        public DLNA(string mockName)
        {
            // The mock constructor leaves Device null. Members that read Device, such as menu
            // creation and gallery paths, need the device constructor.
            this.Device = null;
            /* temporary workaround to match up menu items and gallery pages */
            this.Description = mockName;
            this.InTesting = true;
        }

        /// <summary>
        ///     Initializes a new instance of the <see cref="DLNA" /> class.
        /// </summary>
        /// <param name="device">The device.</param>
        public DLNA(UPnPDevice device)
        {
            Logger.Trace0(Constants.Enter);

            this.InTesting = false;
            this.Device = device;
            // The menu title and gallery description come from the device's friendly name.
            this.Description = this.Device.FriendlyName;

            Logger.Trace0(Constants.Exit);
        }

        /// <summary>
        ///     Creates the menu category.
        /// </summary>
        /// <param name="owner">The owner.</param>
        /// <returns>a MenuCategory for the Our DLNA System</returns>
        public override MenuCategory CreateMenuCategory(IModelItemOwner owner)
        {
            Logger.Trace0(Constants.Enter);

            var menuCategory = new MenuCategory(owner)
            {
                Title = this.Description, 
                CategoryImage = MediaCenterImage.GetMediaCenterCompatibleImage(this.Device.Icon)
            };

            var handler = new ControllerHandler(this, menuCategory, this.Device);
            // The handler's item list is attached before Invoke, so items the handler adds show up
            // in this category.
            menuCategory.Items = handler.Items;
            handler.Invoke();

            menuCategory.Invoked += (sender, e) =>
                {
                    // The gallery uses the same list instance the handler fills, so items can
                    // arrive after navigation.
                    this.GoToGallery(menuCategory, handler.Items);
                };

            Logger.Trace0(Constants.Exit);
            return menuCategory;
        }

        /// <summary>
        ///     Creates the thumbnail command.
        /// </summary>
        /// <param name="owner">The owner.</param>
        /// <returns>a ThumbnailCommand for the Our DLNA System</returns>
        public override ThumbnailCommand CreateThumbnailCommand(IModelItemOwner owner)
        {
            Logger.Trace0(Constants.Enter);

            var decorator = MediaCenterImage.GetMediaCenterCompatibleImage(this.Device.Icon, 32, 32);

            ThumbnailCommand command = new ThumbnailCommand(owner)
            {
                Title = this.Description, 
                Description = this.Description, 
                Decorator = decorator
            };

            var handler = new ControllerHandler(this, command, this.Device);
            // The list is bound before Invoke for the same reason as the menu category: later
            // additions must reach the command.
            command.Items = handler.Items;
            handler.Invoke();

            command.Invoked += (sender, e) =>
                {
                    this.GoToGallery(command, handler.Items);
                };

            Logger.Trace0(Constants.Exit);
            return command;
        }

        /// <summary>
        ///     Goes to gallery.
        /// </summary>
        /// <param name="owner">The owner.</param>
        /// <param name="items">The items.</param>
        private void GoToGallery(IModelItemOwner owner, IList items)
        {
            GalleryPage page = new GalleryPage(owner) { Content = items, Description = this.Description, Item = null, Path = this.Device.Path() };
            Application.Current.GoToGallery(page);
            // Going to a gallery marks this device as the chosen current channel.
            Application.Current.ChannelHasBeenChosenBefore = true;

            Application.Current.CurrentChannel = this;
        }

        /// <summary>
        ///     Searches for the specified value.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <returns>a result from the Our DLNA System</returns>
        public override IList<SearchResult> Search(string value)
        {
            return new List<SearchResult>();
        }

        /// <summary>
        ///     Creates a playback launcher that uses mireTec.Core (i.e. builtin playback (no transcoding))
        /// </summary>
        /// <returns>A playback launcher that starts direct playback from media center</returns>
        private ILaunchDlnaConversion CreateDirectPlaybackLauncher()
        {
            return new LaunchDirectConversion(this.OnReadyForPlayback)
            {
                OnConversionStopped = this.OnConversionStopped, 
                OnMessageBox = OnMessageBox, 
                OnUpdateConversionProgress = OnUpdateConversionProgress
            };
        }

        /// <summary>
        ///     Creates a playback launcher that uses the mireTec Windows Service (i.e. tubeSync). Only use this with MCE Version 5 or
        ///     better
        /// </summary>
        /// <returns>A playback launcher that starts playback of transcoded data using the mireTec service</returns>
        private ILaunchDlnaConversion CreateWindowsServicePlaybackLauncher()
        {
            return new LaunchMpeg2DvrmsWindowsService(this.OnReadyForPlayback)
            {
                OnConversionStopped = this.OnConversionStopped, 
                OnMessageBox = OnMessageBox, 
                OnUpdateConversionProgress = OnUpdateConversionProgress
            };
        }

        /// <summary>
        ///     Creates a playback launcher that uses ffmpeg from the command line. (i.e. command line transocde)
        /// </summary>
        /// <returns>A playback launcher that starts playback of transcoded data using the MediaExperienceLauncher</returns>
        private ILaunchDlnaConversion CreateCommandLinePlaybackLauncher()
        {
            return new LaunchMpeg2DvrmsCommandLine(this.OnReadyForPlayback)
                {
                    OnConversionStopped = this.OnConversionStopped, 
                    OnMessageBox = OnMessageBox, 
                    OnUpdateConversionProgress = OnUpdateConversionProgress
                };
        }

        /// <summary>
        ///     Called when the conversion is stopped.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="args">The <see cref="System.EventArgs" /> instance containing the event data.</param>
        private void OnConversionStopped(object sender, EventArgs args)
        {
            this.StopPlayback();
        }

        /// <summary>
        ///     Called when the conversion is ready for playback.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="args">The <see cref="mireTec.Shared.Conversion.LaunchDlnaReadyForPlaybackEventArgs" /> instance containing the event data.</param>
        private void OnReadyForPlayback(object sender, LaunchDlnaReadyForPlaybackEventArgs args)
        {
            this.StartPlayback(args.MediaPath);
        }

        /// <summary>
        ///     Called when [update conversion progress].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="args">The <see cref="mireTec.Shared.SystemUpdateProgressEventArgs" /> instance containing the event data.</param>
        private static void OnUpdateConversionProgress(object sender, SystemUpdateProgressEventArgs args)
        {
            if (args.MessageOnly)
            {
                UpdateProgress(args.Message);
            }
            else
            {
                UpdateProgress(args.Message, args.Visible, args.Progress);
            }
        }
        
#region Playback
        /// <summary>
        /// Called when [MessageBox event].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="args">The <see cref="mireTec.Shared.SystemMessageBoxEventArgs"/> instance containing the event data.</param>
        private static void OnMessageBox(object sender, SystemMessageBoxEventArgs args)
        {
            Application.Current.MessageBox(args.Message, args.Title, args.Timeout, args.Modal);
        }

        /// <summary>
        ///     Activates the AVItem.
        /// </summary>
        /// <param name="item">The item.</param>
        internal void ActivateItem(AVItem item)
        {
            try
            {
                Logger.Trace0(Constants.Enter);
                Logger.TraceInfo("Ensure that {0} exists.", Utility.DataPath);

                var avItem = AVItem.HuluProcessing(item, Application.Current.Model);
                
                // A loopback host in the playback URI is rewritten to this machine's IP address.
                // Media Center then reaches the server through an address it can resolve.
                AVItem.ReplaceLoopbackAddress(avItem, Utility.GetIPAddress().ToString());

                if (Application.Current.MediaCenterEnvironment != null)
                {
                    // Direct playback is the default for every item. The HTTP/HTTPS branch below
                    // can replace it, but other URI schemes always play directly.
                    this.ConversionLauncher = this.CreateDirectPlaybackLauncher();
                    // if we are using playon, then we want to use http
                    // but if we (or the custom registry setting) are using direct playback, then we'll use file playback
                    // and if we are using playon and use some mpeg files, the playback times get stuck..so we use the windows service for that too.
                    // but using the windows service means that playback goes immediately to the playback screen, which screws up the already way messed up playon playback.
                    // so we use the command line process and let that one work well

                    // http playback is important for playon devices so that the correct address is reached for  the media
                    if (avItem.PlaybackUri.Scheme == Uri.UriSchemeHttp || avItem.PlaybackUri.Scheme == Uri.UriSchemeHttps)
                    {
                        // this needs to be decided based on the version of media center.
                        // if it's vista, then use the windows service. otherwise, if it's windows 7, use the command line
                        var mceVersion = Convert.ToSingle(Utility.GetMediaCenterVersion());
                        // Media Center version 5 or lower gets the Windows service launcher;
                        // anything newer gets the command-line launcher. The launcher is only
                        // created here, and it replaces the direct launcher further down only for
                        // MPEG content.
                        var launcher = mceVersion <= 5 ? this.CreateWindowsServicePlaybackLauncher() : this.CreateCommandLinePlaybackLauncher();

                        // playon returns mpegs that  the maximum videotimeex control detects its video length. 
                        // that leaves seek bar in media player lacking. so always use wmv for playon
                        if (PlayOn.IsPlayOnDevice(this.Device) && tubeCoreRegistry.ForceWmvOnPlayOn)
                        {
                            AVItem.ReplaceExtension(avItem, ".wmv");
                        }

                        // The extension is read after any forced ".wmv" swap. A PlayOn item that
                        // was switched to ".wmv" therefore never matches ".mpg" and stays on
                        // direct playback.
                        var ext = Path.GetExtension(avItem.PlaybackUri.AbsoluteUri);
                        // The extension is lowercased with the invariant culture, so ".MPG" and
                        // ".mpg" are treated the same on any system locale.
                        if(!string.IsNullOrEmpty(ext) && ext.ToLower(CultureInfo.InvariantCulture) == ".mpg")
                        {
                            // A size of zero or less means the length is unknown. Such items keep
                            // the direct launcher chosen above, and only MPEG items with a known
                            // positive size go through transcoding.
                            if (avItem.Size > 0)
                            {
                                this.ConversionLauncher = launcher;
                            }
                            else
                            {
                                Logger.TraceInfo("Content is MPEG, but has a size of {0}. Using Direct Playback.", avItem.Size);
                            }
                        }
                    }

                    Application.Current.FeedbackText = string.Format(CultureInfo.CurrentCulture, "Preparing...");

                    Logger.TraceInfo("Cleaning up Playback Monitor.");
                    // Any monitor left over from the previous item is stopped before the new
                    // conversion starts. Otherwise it could keep writing resume positions for the
                    // old item.
                    this.CleanupPlaybackMonitor();

                    Logger.TraceInfo("{0} conversion of {1} requested.", this.ConversionLauncher.Name, avItem.PlaybackUri.AbsoluteUri);
                    // The item is recorded before the conversion starts, because InvokePlayback
                    // later reads LastPlayedAVItem for its start position. The media path is
                    // cleared until playback actually begins.
                    Application.Current.LastPlayedAVItem = avItem;
                    Application.Current.LastPlayedMediaPath = string.Empty;

                    // If the conversion fails to start, it is stopped without the stop flag and
                    // the busy state is cleared so the UI is usable again. IsPlaying is set only
                    // when the start succeeds.
                    if (!this.ConversionLauncher.StartConversion(avItem, null))
                    {
                        this.ConversionLauncher.StopConversion(false, null);
                        Application.Current.IsBusy = false;
                    }
                    else
                    {
                        Application.Current.IsPlaying = true;
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.TraceErr(ex);
                Application.Current.MessageBox(ex.Message, Resources.MessageBox_Error_Caption);
            }

            Logger.Trace0(Constants.Exit);
        }

        /// <summary>
        ///     Stops the playback.
        /// </summary>
        public override void StopPlayback()
        {
            Utility.TriggerUtilityDataWatchers();
            // Stopping runs deferred on the Media Center UI thread, because playback calls need
            // that environment. The one-tick delay only queues it and adds no real wait. This also
            // lets the monitor thread call StopPlayback without running the stop on itself.
            Microsoft.MediaCenter.UI.Application.DeferredInvoke(this.InvokePlaybackStop, TimeSpan.FromTicks(1));
        }

        /// <summary>
        ///     Playback functions require STA apartment environment before continuing.
        /// </summary>
        /// <param name="data">The data passed to ActivateItem.</param>
        private void InvokePlaybackStop(object data)
        {
            Logger.Trace0(Constants.Enter);

            try
            {
                if (!Application.Current.StopPlayback())
                {
                    Application.Current.MessageBox(Resources.Error_StopPlaybackCritical, Resources.MessageBox_Error_Caption);
                }

                // The error text is set before StopConversion, so any failure reported by the stop
                // carries this message.
                this.ConversionLauncher.ErrorMessage = "Failed to stop previous playback.";
                this.ConversionLauncher.StopConversion(true, ConversionLauncher.State);

                Application.Current.IsBusy = false;
                Application.Current.IsPlaying = false;
                Application.Current.BufferingProgressVisible = false;
                Application.Current.FeedbackText = string.Empty;
                Application.Current.BufferingProgress.DownloadProgress = 0;
                Application.Current.BufferingProgress.Type = string.Empty;

                // Activities are told about the stop only after all UI state has been reset. An
                // exception thrown earlier skips this notification.
                var activities = ActivitiesFactory.A<IMediaActivities>();
                activities.PlaybackStopped(this.ConversionLauncher.Item);
            }
            catch (Exception ex)
            {
                Logger.TraceErr(ex);
                Application.Current.MessageBox(ex.Message, Resources.MessageBox_Error_Caption);
            }

            Logger.Trace0(Constants.Exit);
        }

        /// <summary>
        ///     Starts playback for media.
        /// </summary>
        /// <param name="mediaPath">The media path.</param>
        public override void StartPlayback(string mediaPath)
        {
            // The busy indicator is set at once on the calling thread. The actual playback call is
            // deferred 50 ms onto the UI thread.
            Application.Current.IsBusy = true;
            Application.Current.BufferingProgress.Type = Constants.PlaybackStarting;

            Microsoft.MediaCenter.UI.Application.DeferredInvoke(this.InvokePlayback, mediaPath, TimeSpan.FromMilliseconds(50));
        }

        /// <summary>
        ///     Playback functions require STA apartment environment before continuing.
        /// </summary>
        /// <param name="mediaPathString">The media path string.</param>
        private void InvokePlayback(object mediaPathString)
        {
            Logger.Trace0(Constants.Enter);

            try
            {
                var mediaPath = (string)mediaPathString;

                if (Application.Current.MediaCenterEnvironment != null)
                {
                    var activities = ActivitiesFactory.A<IMediaActivities>();
                    activities.PlaybackStarted(this.ConversionLauncher.Item);

                    Logger.TraceInfo("Starting playback of: {0}", mediaPath);

                    var me = Application.Current.MediaCenterEnvironment;

                     Application.Current.PlaybackStartedHere = true;
                     Application.Current.LastPlayedMediaPath = mediaPath;
                     Application.Current.FeedbackText = string.Format(CultureInfo.CurrentCulture, "Starting playback of: {0}", mediaPath);
                     Application.Current.BufferingProgressVisible = false;

                     // PlayMedia must come before GetMediaExperience. The media experience, and so
                     // its transport, may not exist until media has been requested.
                     me.PlayMedia(MediaType.Video, mediaPath, false);
                     var mePlayback = Application.Current.GetMediaExperience();

                     Logger.TraceInfo("Going fullscreen");

                    if (mePlayback != null)
                    {
                        // The resume point is applied through the transport after playback has
                        // begun. StartPosition comes from the item stored when the conversion
                        // started.
                        mePlayback.Transport.Position = Application.Current.LastPlayedAVItem.StartPosition;
                        mePlayback.GoToFullScreen();
                    }
                    else
                    {
                        Application.Current.FeedbackText = "System not responding.";
                        Logger.TraceErr("MediaExperience is null, cannot go full screen. Using VideoPage instead.");
                        // Without a media experience there is no transport to seek or monitor, so
                        // the app falls back to its own playback page.
                        Application.Current.GoToPlayback();
                    }

                    Application.Current.IsBusy = false;
                    Application.Current.FeedbackText = string.Empty;
                    Application.Current.BufferingProgress.DownloadProgress = 0;
                    Application.Current.BufferingProgress.Type = string.Empty;
                    // The monitor starts last, after the UI state is cleared. It starts even when
                    // the media experience was null, in which case it logs and exits at once.
                    this.StartPlaybackMonitor(Application.Current.LastPlayedAVItem);
                }
            }
            catch (Exception ex)
            {
                Logger.TraceErr(ex);
                Application.Current.MessageBox(ex.Message, Resources.MessageBox_Error_Caption);
                Application.Current.FeedbackText = string.Format(CultureInfo.CurrentCulture, "Error: {0}", ex.Message);
            }

            Logger.Trace0(Constants.Exit);
        }
#endregion
        
        /// <summary>
        ///     Creates the directory gallery item.
        /// </summary>
        /// <param name="owner">The owner.</param>
        /// <param name="container">The container.</param>
        /// <returns>a ThumbnailCommand from the container</returns>
        internal ThumbnailCommand CreateDirectoryGalleryItem(IModelItemOwner owner, AVItemCollection container)
        {
            ThumbnailCommand command = new ThumbnailCommand(owner) { Description = container.Title, Title = container.Title };

            try
            {
                // Load image.
                if (container.Icon != null)
                {
                    Image icon = MediaCenterImage.GetMediaCenterCompatibleImage(container.Icon, 240, 171);
                    if (icon != null)
                    {
                        command.Image = icon;
                    }
                }

                // Icons can arrive after the command exists. The image is rebuilt off the UI
                // thread and assigned through DeferredInvoke, because UI properties must be set on
                // the UI thread.
                container.PropertyChanged += (sender, args) =>
                    {
                        if (args.PropertyName == "Icon")
                        {
                            var avitem = sender as AVItemBase;
                            if (avitem != null && avitem.Icon != null)
                            {
                                // Update image.
                                {
                                    Image icon = MediaCenterImage.GetMediaCenterCompatibleImage(avitem.Icon, 240, 171);
                                    if (icon != null)
                                    {
                                        DeferredHandler showUI = delegate(object o) { command.Image = icon; };
                                        Microsoft.MediaCenter.UI.Application.DeferredInvoke(showUI);
                                    }
                                }
                            }
                        }
                    };

                command.Invoked += (sender, args) =>
                    {
                        // Each invocation builds a fresh page and handler. The content list is
                        // bound before the handler is invoked with this container, so the folder's
                        // children fill the page as they load.
                        GalleryPage directoryPage = new GalleryPage(command) { Item = container };
                        ControllerHandler handler = new ControllerHandler(this, directoryPage, this.Device);

                        directoryPage.Content = handler.Items;

                        handler.Invoke(new RequestViewEventArgs(container, directoryPage));
                    };
            }
            catch (Exception ex)
            {
                Logger.TraceErr(ex);
            }

            return command;
        }

        /// <summary>
        ///     Creates the AV item gallery item.
        /// </summary>
        /// <param name="owner">The owner.</param>
        /// <param name="avItem">The av item.</param>
        /// <returns>a ThumbnailCommand from the AV item.</returns>
        internal ThumbnailCommand CreateAVItemGalleryItem(IModelItemOwner owner, AVItem avItem)
        {
            Logger.Trace0(Constants.Enter);

            var command = GetNewAVItemGalleryThumbnailCommand(avItem, owner);

            command.Invoked += (sender, args) =>
                {
                    var handler = new ControllerHandler();
                    // The page is created with the handler before the handler is given its owner
                    // and device. Initialize runs only after Owner points at this page.
                    var page = this.CreateDetailsPage(owner, avItem, handler);

                    handler.DLNA = this;
                    handler.Owner = page;
                    handler.Initialize(Device);

                    Application.Current.IsBusy = false;
                    Application.Current.GoToDetails(page);

                };

            Logger.Trace0(Constants.Exit);
            return command;
        }

        /// <summary>
        /// Gets the new av item gallery thumbnail command.
        /// </summary>
        /// <param name="avItem">The av item.</param>
        /// <param name="owner">The owner.</param>
        /// <returns>A thumbnail command</returns>
        private static ThumbnailCommand GetNewAVItemGalleryThumbnailCommand(AVItem avItem, IModelItemOwner owner)
        {
            // The title prefers the episode title, then the show title, then the plain title.
            string title;
            if (!string.IsNullOrEmpty(avItem.EpisodeTitle))
            {
                title = avItem.EpisodeTitle;
            }
            else
            {
                title = !string.IsNullOrEmpty(avItem.ShowTitle) ? avItem.ShowTitle : avItem.Title;
            }

            // Metadata joins whichever parts are present with ", ", for example date "1/2/2010",
            // season "S01" and duration "00:42:00" give "1/2/2010, S01, 00:42:00".
            // DateTime.MinValue and TimeSpan.MinValue mean the value is absent.
            string metaData = string.Empty;
            if (avItem.Date != DateTime.MinValue)
            {
                metaData += avItem.Date.ToShortDateString();
            }

            if (!string.IsNullOrEmpty(avItem.ShowSeasonID))
            {
                if (!string.IsNullOrEmpty(metaData))
                {
                    metaData += ", ";
                }

                metaData += avItem.ShowSeasonID;
            }

            if (avItem.Duration != TimeSpan.MinValue)
            {
                if (!string.IsNullOrEmpty(metaData))
                {
                    metaData += ", ";
                }

                metaData += avItem.Duration.ToString();
            }

            Image decorator = null;
            if (avItem.IsDownload())
            {
                decorator = MediaCenterImage.GetMediaCenterCompatibleImage(@"resx://tubeCore/tubeCore.Resources/Focusarrow_down_box48", 32);
            }

            var command = new ThumbnailCommand(owner) { Metadata = metaData, Decorator = decorator, Description = title, LongDescription = avItem.Description, Title = title };

            // Load (Show) image.
            if (avItem.Icon != null)
            {
                // The first image is loaded at 360x257. Images that arrive later through
                // PropertyChanged are loaded at 240x171.
                Image icon = MediaCenterImage.GetMediaCenterCompatibleImage(avItem.Icon, 360, 257);
                if (icon != null)
                {
                    command.Image = icon;
                }
            }

            avItem.PropertyChanged += (sender, args) =>
                {
                    if (args.PropertyName == "Icon")
                    {
                        var changedItem = sender as AVItemBase;

                        if (changedItem != null && changedItem.Icon != null)
                        {
                            // Update image.
                            {
                                Image icon = MediaCenterImage.GetMediaCenterCompatibleImage(changedItem.Icon, 240, 171);
                                if (icon != null)
                                {
                                    DeferredHandler showUI = delegate { command.Image = icon; };
                                    Microsoft.MediaCenter.UI.Application.DeferredInvoke(showUI);
                                }
                            }
                        }
                    }
                };
            return command;
        }

        /// <summary>
        ///     Creates the details page.
        /// </summary>
        /// <param name="owner">The owner.</param>
        /// <param name="avItem">The av item.</param>
        /// <param name="handler">The handler.</param>
        /// <returns>A DetailsPage based on the AV item</returns>
        internal DetailsPage CreateDetailsPage(IModelItemOwner owner, AVItem avItem, ControllerHandler handler)
        {
            Logger.Trace0(Constants.Enter);
            var details = new DetailsPage(owner, avItem, handler, this)
                {
                    IsDownloadable =
                        !PlayOn.IsPlayOnDevice(avItem.Device) || tubeCoreRegistry.ForceWatchLater, 
                    PrimaryTitle = avItem.ShowTitle, 
                    Title = avItem.EpisodeTitle, 
                    Summary = avItem.Description, 
                    Metadata = Application.GetMetaDataString(avItem),
                    Additional = string.Format(CultureInfo.CurrentCulture, Resources.DetailsPage_Additional, this.Device.FriendlyName, avItem.PlaybackMimeType)
                };

            // Get the background.
            if (avItem.Icon != null)
            {
                Image icon = MediaCenterImage.GetMediaCenterCompatibleImage(avItem.Icon, 288, 205);

                if (icon != null)
                {
                    details.Background = icon;
                }
            }

            // Update background when image becomes available. This occurs when AvItem.Load is called.
            avItem.PropertyChanged += (sender, args) =>
                {
                    if (args.PropertyName == "Icon")
                    {
                        AVItemBase changedItem = sender as AVItemBase;
                        if (changedItem != null && changedItem.Icon != null)
                        {
                            // Update background.
                            {
                                Image icon = MediaCenterImage.GetMediaCenterCompatibleImage(changedItem.Icon, 240, 171);
                                if (icon != null)
                                {
                                    DeferredHandler showUI = delegate { details.Background = icon; };
                                    Microsoft.MediaCenter.UI.Application.DeferredInvoke(showUI);
                                }
                            }
                        }
                    }
                };

            // Initialize runs after every property and the icon handler are set up, so it sees the
            // complete page.
            details.Initialize();

            Logger.Trace0(Constants.Exit);
            return details;
        }

        /// <summary>
        /// Gets or sets the highest position for the currently playing item.
        /// </summary>
        /// <value>The highest position.</value>
        private TimeSpan HighestPosition { get; set; }

        /// <summary>
        /// Starts the playback monitor.
        /// </summary>
        /// <param name="item">The item.</param>
        private void StartPlaybackMonitor(AVItem item)
        {
            this.CleanupPlaybackMonitor();

            this._monitorPlaybackThreadDone = false;
            this.HighestPosition = TimeSpan.Zero;
            // The monitor is a background thread so it cannot keep the process alive.
            // HighestPosition is reset first so the previous item's value cannot mark the new item
            // as already started.
            this._monitorPlaybackThread = new Thread(this.MonitorPlaybackThreadHandler) { Name = "Playback Monitor", IsBackground = true };
            this._monitorPlaybackThread.Start(item);
        }

        /// <summary>
        ///     Monitors the playback thread handler.
        /// </summary>
        /// <param name="avItem">an AVItem</param>
        private void MonitorPlaybackThreadHandler(object avItem)
        {
            Logger.Trace0(Constants.Enter);

            var item = (AVItem)avItem;
            var mePlayback = Application.Current.GetMediaExperience();

            if (mePlayback != null)
            {
                try
                {
                    MediaTransport transport;
                    try
                    {
                        // Reading the transport is guarded on its own. If it fails, the loop below
                        // only reports the loss, and the finally block still saves resume data.
                        transport = mePlayback.Transport;   // Accessing Media Transport may throw and break playback.
                    }
                    catch (Exception ex)
                    {
                        Logger.TraceErr(ex);
                        transport = null;
                    }

                    // The start timeout is measured from this moment, taken once before the loop.
                    // It is not reset on each retry.
                    var startTime = DateTime.Now;
                    while (!this._monitorPlaybackThreadDone)
                    {
                        if (transport == null)
                        {
                            Logger.TraceInfo("Media Transport was lost. Playback will continue, but Media Center may need to be restarted soon.");
                            Application.Current.MessageBox("Media Transport was lost. Playback will continue, but Media Center may need to be restarted soon.", Resources.MessageBox_Error_Caption);
                            break;
                        }

                        // While the position is still zero and has never been higher, playback is
                        // treated as not started. The loop waits and retries until 60 seconds have
                        // passed, then gives up without stopping playback.
                        if (transport.Position == TimeSpan.Zero && this.HighestPosition == TimeSpan.Zero)
                        {
                            // Playback hasn't started yet.
                            Thread.Sleep(Constants.PlaybackMonitorInterval);

                            var duration = DateTime.Now - startTime;
                            if (duration.TotalSeconds > PlaybackMonitorStartPlaybackTimeoutInSeconds)
                            {
                                Logger.TraceInfo("PlayState: {0}, Position: {1}; Playback failed to start. Exiting playback monitor.", transport.PlayState, transport.Position);
                                break;
                            }
                            continue;
                        }

                        if (transport.Position > this.HighestPosition)
                        {
                            this.HighestPosition = transport.Position;
                        }

                        // Resume data is written only for a positive position, so a reading of
                        // zero never overwrites a saved point with the start of the item.
                        if (transport.Position > TimeSpan.Zero)
                        {
                            Utility.SetPlaybackResumeData(item, transport.Position);
                        }

                        // && binds tighter than ||. This exits when the state is Undefined, or
                        // when the state is Finished and the position is back at zero. Finished at
                        // a non-zero position keeps the loop running.
                        if (transport.PlayState == PlayState.Undefined || transport.PlayState == PlayState.Finished && transport.Position == TimeSpan.Zero)
                        {
                            Logger.TraceInfo("PlayState: {0}, Position: {1}; Playback has stopped. Exiting playback monitor.", transport.PlayState, transport.Position);
                            // The thread reference is cleared before StopPlayback, so a later
                            // CleanupPlaybackMonitor does not wait on this ending thread.
                            this._monitorPlaybackThreadDone = true;
                            this._monitorPlaybackThread = null;
                            this.StopPlayback();
                            break;
                        }

                        Thread.Sleep(Constants.PlaybackMonitorInterval);
                    }
                }
                finally
                {
                    // Resume data is persisted on every exit path, including a lost transport, the
                    // start timeout and exceptions.
                    Utility.SavePlaybackResumeDataToStorage(item);
                }
            }
            else
            {
                Logger.TraceErr("MediaExperience is null, cannot monitor playback.");
            }

            Logger.Trace0(Constants.Exit);
        }

        /// <summary>
        ///     Cleanups the playback monitor thread.
        /// </summary>
        private void CleanupPlaybackMonitor()
        {
            Logger.Trace0(Constants.Enter);
            try
            {
                // The done flag is set before the join so the loop can see it and leave. The join
                // waits only a bounded time, and the reference is dropped even if the thread is
                // still running.
                this._monitorPlaybackThreadDone = true;
                if (this._monitorPlaybackThread != null)
                {
                    this._monitorPlaybackThread.Join(Constants.PlaybackMonitorCleanupJoinInMs);
                    this._monitorPlaybackThread = null;
                }
            }
            catch (Exception ex)
            {
                Logger.TraceErr(ex);
            }

            Logger.Trace0(Constants.Exit);
        }

        /// <summary>
        /// Updates the progress.
        /// </summary>
        /// <param name="message">The message.</param>
        /// <param name="visible">if set to <c>true</c> [visible].</param>
        /// <param name="progress">The progress.</param>
        private static void UpdateProgress(string message, bool visible, float progress)
        {
            // Progress updates run on the UI thread after 1 ms. The three values are set together
            // in one call so the bar and its text stay consistent.
            Microsoft.MediaCenter.UI.Application.DeferredInvoke(delegate
            {
                Application.Current.BufferingProgressVisible = visible;
                Application.Current.BufferingProgress.Type = message;
                Application.Current.BufferingProgress.DownloadProgress = progress;
            }, TimeSpan.FromMilliseconds(1));
        }

        /// <summary>
        /// Updates the progress.
        /// </summary>
        /// <param name="message">The message.</param>
        private static void UpdateProgress(string message)
        {
            // This overload changes only the text and leaves visibility and the progress value
            // untouched.
            Microsoft.MediaCenter.UI.Application.DeferredInvoke(delegate { Application.Current.BufferingProgress.Type = message; });
        }

    }
}
