/*
 * Runs a background agent that takes queued download rows from a data store one at a time, oldest
 * first, and hands each to a downloader that reports progress, stops and device look-ups back
 * through events. Start clears stale in-progress flags, then a loop thread keeps calling
 * FindAndDownload, which picks the next row, records its path in ActiveDownloads, runs the
 * download and, in a finally block, unhooks events and clears the row's flag. Each store access
 * opens its own short-lived context and attaches and detaches the Download entity, since callbacks
 * may arrive on other threads. Stop sets the done flag, cancels the current download and waits for
 * the loop thread to end.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity.Core.Objects;
using System.IO;
using System.Threading;
using System.Linq;
using mireTec.DLNA.MediaReceiver.Models;
using mireTec.DLNA.MediaReceiver.Models.EventArgs;
using mireTec.Services.Cloud;
using mireTec.Shared;
using mireTec.Shared.Conversion;
using mireTec.Shared.Interfaces;

namespace mireTec.DlnaDownloader.Agent
    {
        public class Agent : IServiceAgent
        {
            #region Public Properties

            public string Name
            {
                get { return "DLNA Downloader"; }
            }

            public bool IsStarted { get; private set; }
            #endregion

            #region Methods

            /// <summary>
            /// Clears IsDownloading on every row still flagged from an earlier run and lists the
            /// paths of those under 95 percent, which the queue will take up again. The clearing is
            /// saved only when at least one path was listed; with a count of zero the context is
            /// disposed without a save.
            /// </summary>
            private static void InitializeDownloadQueue()
            {
                using (var tdm = UtilityDataModel.NewContext())
                {
                    Write("Download Queue:");
                    int count = 0;
                    foreach (var dl in tdm.Downloads)
                    {
                        if (dl.IsDownloading)
                        {
                            dl.IsDownloading = false;
                            if (dl.PercentComplete < 95)
                            {
                                Write("    Path: " + dl.Path);
                                count++;
                            }
                        }
                    }
                    if (count == 0)
                    {
                        Write("    The queue is empty.");
                    }
                    else
                    {
                        tdm.SaveAndRefreshDataModel(tdm.Downloads, RefreshMode.ClientWins);
                    }
                }
            }

            /// <summary>
            /// Each download gets a fresh Mpeg2DvrmsDownload wired to this agent: stop and progress
            /// events save the row, GetDevice resolves the media server by name, and progress text
            /// goes to the log. CleanupDownloader later removes three of these handlers.
            /// </summary>
            private IDownloadFromPath CreateDownloader()
            {
                var downloader = new Mpeg2DvrmsDownload();
                downloader.DownloadingStopped += DownloadingStopped;
                downloader.GetDevice += GetDevice;
                downloader.SaveProgress += SaveDownloadQueueStatus;
                downloader.DisplayProgress += (sender, args) => Write(args.Message);
                return downloader;
            }

            private void CleanupDownloader(IDownloadFromPath downloader)
            {
                downloader.DownloadingStopped -= DownloadingStopped;
                downloader.GetDevice -= GetDevice;
                downloader.SaveProgress -= SaveDownloadQueueStatus;
            }

            /// <summary>
            /// Called when the downloader stops. State is cast directly, so it must hold the
            /// DownloadInfo for the run, and any other type throws. The final save still goes
            /// through SaveDownloadQueueStatus, so it is skipped when no property has changed since
            /// the last save.
            /// </summary>
            private void DownloadingStopped(object sender, LaunchDlnaStopConversionEventArgs e)
            {
                var downloadInfo = (DownloadInfo)e.State;
                if (downloadInfo == null)
                {
                    Write("Downloading stopped, but state info is null.");
                    return;
                }
                Write(e.Success ? "Download stopped successfully." : "Download stopped with error.");
                SaveDownloadQueueStatus(downloadInfo);
            }

            /// <summary>
            /// Runs in FindAndDownload's finally block for every picked row, whatever the outcome.
            /// The path leaves ActiveDownloads first, so even when the save below fails, the next
            /// GetNextAvailableItemToDownload treats an IsDownloading flag on that row as stale and
            /// clears it.
            /// </summary>
            private void CleanupDownload(Download download)
            {
                using (var tdm = UtilityDataModel.NewContext())
                {
                    try
                    {
                        ActiveDownloads.Remove(download.Path);
                        tdm.Attach(download);
                        // A row deleted in the middle of a download is not found, and not saved.
                        tdm.Downloads.First(d => d.Path == download.Path);
                        download.IsDownloading = false;
                        tdm.SaveAndRefreshDataModel(tdm.Downloads, RefreshMode.ClientWins);
                        tdm.Detach(download);
                    }
                    catch (Exception x)
                    {
                        Logger.TraceErr(x);
                    }
                }
            }

            /// <summary>
            /// The downloader of the download now running, or null between downloads; Stop reads it
            /// from another thread so it can cancel it.
            /// </summary>
            private IDownloadFromPath _downloader = null;
            /// <summary>
            /// Paths picked by this process and not yet cleaned up. A row flagged IsDownloading
            /// whose path is missing here is treated as left over and reset in
            /// GetNextAvailableItemToDownload.
            /// </summary>
            private List<string> ActiveDownloads { get; set; }
            /// <summary>
            /// Runs at most one download and returns true only when Download returned without
            /// throwing, so callers loop while it succeeds and stop after an empty queue or any
            /// failure. The lock on this keeps the loop thread and watcher callbacks from running
            /// two downloads at once.
            /// </summary>
            private bool FindAndDownload()
            {
                bool retValue = false;
                lock (this)
                {
                    Download dl = GetNextAvailableItemToDownload();
                    if (dl != null)
                    {
                        Utility.GetMacAddress();
                        // Any property change on the row, such as progress set by the downloader,
                        // marks the data dirty so that the next SaveDownloadQueueStatus writes it.
                        dl.PropertyChanged += (sender, args) =>
                        {
                            _downloadDataChanged = true;
                        };

                        _downloader = CreateDownloader();

                        try
                        {
                            ActivitiesFactory.A<IMediaActivities>().DownloadStarted(dl);
                            // Blocks until the download ends; DownloadStopped is reported to the
                            // activities only on this success path.
                            _downloader.Download(dl);
                            retValue = true;
                            ActivitiesFactory.A<IMediaActivities>().DownloadStopped(dl);

                        }
                        catch (DeviceLocateException dpx)
                        {
                            // Known failures store a readable message on the row. Other
                            // exceptions, caught below, are only logged and leave ErrorMessage
                            // unchanged.
                            UpdateDownloadStoreWithError(dl, string.Format("Cannot find the Media Server '{0}'", dpx.DeviceName));
                            Logger.TraceErr(dpx);
                        }
                        catch (PathLocateException plx)
                        {
                            // Only the last segment of the item path is shown, e.g.
                            // "/Server/Rec/show" becomes "show".
                            var name = plx.Path.Split(Path.DirectorySeparatorChar).Last();
                            UpdateDownloadStoreWithError(dl, string.Format("Cannot find media '{0}'", name));
                            Logger.TraceErr(plx);
                        }
                        catch (DownloadInterruptedException dx)
                        {
                            UpdateDownloadStoreWithError(dl, string.Format("Error: {0}", dx.Message));
                            Logger.TraceErr(dx);
                        }
                        catch (Exception x)
                        {
                            Logger.TraceErr(x);
                        }
                        finally
                        {
                            // The finally block runs on every outcome, so the handlers are
                            // unhooked, the path leaves ActiveDownloads and the row's flag is
                            // cleared even after an error.
                            CleanupDownloader(_downloader);
                            CleanupDownload(dl);
                            _downloader = null;
                        }
                    }
                }
                return retValue;
            }

            /// <summary>
            /// Static, so it is shared by every Agent instance. It is set by the row's
            /// PropertyChanged handler and cleared after a successful progress save.
            /// </summary>
            private static bool _downloadDataChanged = false;


            /// <summary>
            /// SaveProgress handler. Data is cast directly to DownloadInfo, so a value of another
            /// type throws.
            /// </summary>
            private static void SaveDownloadQueueStatus(object sender, SystemUpdateProgressEventArgs e)
            {
                SaveDownloadQueueStatus((DownloadInfo)e.Data);
            }

            /// <summary>
            /// Writes progress only when something has changed since the last save, stamping
            /// LastDownloadUpdate. If the row can no longer be attached or found,
            /// downloadInfo.Downloader is cancelled instead of saving.
            /// </summary>
            private static void SaveDownloadQueueStatus(DownloadInfo downloadInfo)
            {
                if (!_downloadDataChanged)
                    return;

                if (downloadInfo == null || downloadInfo.Download == null)
                    return;
                
                
                Download download = downloadInfo.Download;
                // This method may be called from another thread, so to be safe create a new context.
                using (var tdm = UtilityDataModel.NewContext())
                {
                    try
                    {
                        // Attaching the same detached entity in a fresh context keeps this usable
                        // from the downloader's callback thread; the look-up fails for a row that
                        // is no longer in the store.
                        tdm.Attach(download);                        
                        tdm.Downloads.First(d => d.Path == download.Path);
                    } 
                    catch (InvalidOperationException )
                    {
                        //could not attach or find means object has been deleted in the middle of a download
                        downloadInfo.Downloader.Cancel();
                        return;
                    }
                    // The dirty flag is cleared only after the save call returns, so a save that
                    // throws leaves it set for the next progress event.
                    download.LastDownloadUpdate = DateTime.Now;
                    tdm.SaveAndRefreshDataModel(tdm.Downloads, RefreshMode.ClientWins);
                    _downloadDataChanged = false;
                    tdm.Detach(download);
                }
            }

            /// <summary>
            /// Records a failure message and time on the row in its own context. Nothing is caught
            /// here, so any exception passes to the caller.
            /// </summary>
            private static void UpdateDownloadStoreWithError(Download download, string errorMessage)
            {
                // This method may be called from another thread, so to be safe create a new context.
                using (var tdm = UtilityDataModel.NewContext())
                {
                    tdm.Attach(download);
                    download.ErrorMessage = errorMessage;
                    download.LastDownloadUpdate = DateTime.Now;
                    tdm.SaveAndRefreshDataModel(tdm.Downloads, RefreshMode.ClientWins);
                    tdm.Detach(download);
                }
            }
            #endregion

            /// <summary>
            /// Set by Stop to end the loops in RunDownloaderThreadHandler and the pulse thread.
            /// Start clears it before it makes a new loop thread.
            /// </summary>
            private bool _done;

            #region Private Methods

            /// <summary>
            /// The queued rows a download may start on, oldest first: not being downloaded, not
            /// flagged for reset after too many attempts, and below the 95 percent counted as done.
            /// </summary>
            private static List<Download> GetDownloadables(UtilityDataModel tdm)
            {
                return (from dl in tdm.Downloads
                        where !dl.IsDownloading && !dl.NeedsReset && dl.PercentComplete < 95
                        orderby dl.Created
                        select dl).ToList();
            }

            /// <summary>
            /// Before choosing, repairs the store in one context. IsDownloading flags on paths not
            /// in ActiveDownloads are cleared, and rows with five or more attempts get NeedsReset
            /// so that GetDownloadables skips them. Both changes are saved together before the
            /// query, so the choice sees them; for example, a row with DownloadAttemptedCount 5 is
            /// flagged here and is not picked while NeedsReset stays set.
            /// </summary>
            private Download GetNextAvailableItemToDownload()
            {
                Download retValue = null;
                try
                {
                    // This method may be called from another thread, so to be safe create a new context.
                    using (var tdm = UtilityDataModel.NewContext())
                    {
                        var dls = from dl in tdm.Downloads
                                  where dl.IsDownloading
                                  select dl;

                        bool dirty = false;
                        bool needsReset = false;
                        foreach (var dl in dls)
                        {
                            if (!ActiveDownloads.Contains(dl.Path))
                            {
                                dl.IsDownloading = false;
                                dirty = true;
                            }
                        }
                        var failedDownloads = from dl in tdm.Downloads
                                              where dl.DownloadAttemptedCount >= 5 && !dl.NeedsReset
                                              select dl;

                        foreach (var dl in failedDownloads)
                        {
                            dl.NeedsReset = true;
                            needsReset = true;
                        }

                        if (dirty || needsReset)
                            tdm.SaveAndRefreshDataModel(tdm.Downloads, RefreshMode.ClientWins);

                        List<Download> downloadables = GetDownloadables(tdm);
                        retValue = downloadables.Count > 0 ? downloadables[0] : null;
                        // The picked row is detached so that it can be attached to later per-call
                        // contexts after this one is disposed, and its path is recorded as active.
                        if (retValue != null && !ActiveDownloads.Contains(retValue.Path))
                        {
                            tdm.Detach(retValue);
                            ActiveDownloads.Add(retValue.Path);
                        }
                    }
                }
                catch (Exception x)
                {
                    // Any failure is logged and swallowed; the caller then gets null, or the row
                    // if it had already been chosen.
                    Logger.TraceErr(x);
                }
                return retValue;
            }

            /// <summary>
            /// Used when no watcher runs. It drains the queue and then waits 30 seconds before
            /// trying again, so a new row, or a retry after a failed download, is picked up within
            /// about that time. _done is checked only after a pass and its sleep end.
            /// </summary>
            private void RunDownloaderThreadHandler()
            {
                while (!_done)
                {
                    while (FindAndDownload())
                        continue;
                    Thread.Sleep(TimeSpan.FromSeconds(30));
                }
            }

            /// <summary>
            /// Prepares the active-path list and the queue, then starts one of two drivers: a data
            /// watcher whose callback drains the queue, prompted by a pulse thread, or the plain
            /// loop thread. Start passes false, so it always uses the loop thread.
            /// </summary>
            private void RunDownloader(bool useWatcher = true)
            {
                ActiveDownloads = new List<string>();
                InitializeDownloadQueue();
                if (useWatcher)
                {
                    _watcher = Utility.CreateUtilityDataWatcher((sender, e) =>
                                                        {
                                                            while (FindAndDownload())
                                                                continue;
                                                        });
                    Utility.TriggerUtilityDataWatchers();
                    _watcherPulseThread = new Thread(() =>
                    {
                        var lastPulseTime = DateTime.Now;
                        var first = true;
                        while (!_done)
                        {
                            // The first pass triggers at once and later passes every 30 seconds.
                            // The 500 ms sleep keeps the thread quick to notice _done.
                            if ((DateTime.Now - lastPulseTime).TotalSeconds >= 30 || first)
                            {
                                first = false;
                                Utility.TriggerUtilityDataWatchers();
                                lastPulseTime = DateTime.Now;
                            }
                            Thread.Sleep(500);
                        }
                    }) { IsBackground = true };
                    _watcherPulseThread.Start();
                }
                else
                {
                    _runDownloaderThread = new Thread(RunDownloaderThreadHandler) { IsBackground = true };
                    _runDownloaderThread.Start();
                }
            }

            private Thread _runDownloaderThread = null;
            private Thread _watcherPulseThread = null;
            private FileSystemWatcher _watcher = null;

            /// <summary>
            /// Starts the agent.
            /// </summary>
            public void Start()
            {
                Logger.TraceInfo("({0}) Starting Download Server", Name);
                // A second Start throws before the try block, so this error is not swallowed like
                // other start-up errors.
                if (IsStarted) throw new InvalidOperationException("Server already started.");
                int count = 0;
                try
                {
                    Write("Downloader started at " + DateTime.Now);
                    
                    using(var tdm = UtilityDataModel.NewContext())
                    {
                        List<Download> downloadables = GetDownloadables(tdm);
                        count = downloadables.Count;
                    }
                    // A stop leaves _done set; it is cleared so that the new loop thread runs.
                    _done = false;
                    RunDownloader(false);
                    IsStarted = true;
                }
                catch(Exception e)
                {
                    // A start-up failure is written only to the console. IsStarted stays false,
                    // and the log below reports that the server did not start.
                    Console.WriteLine(e);
                }
                if (IsStarted)
                    Logger.TraceInfo("({1}) Download Server started successfully with {0} downloads in the queue.", count, Name);
                else
                    Logger.TraceInfo("({0}) Download Server not started.", Name);

            }

            /// <summary>
            /// Stops the agent and invokes the Join method to wait for 
            /// the thread to stop.
            /// </summary>
            public void Stop()
            {
                if (_watcher != null)
                    _watcher.EnableRaisingEvents = false;
                Factory.InterruptConversionProcess = true;
                if (_runDownloaderThread != null)
                {
                    // _done ends the outer loop once the current pass finishes; the running
                    // downloader is cancelled so that the pass can end sooner.
                    _done = true;
                    if (_downloader != null)
                    {
                        try
                        {
                            _downloader.Cancel();
                        }
                        catch (Exception x)
                        {
                            Logger.TraceErr(x);
                        }
                    }
                    // The join waits at most 15 seconds, and the fields are cleared whether or not
                    // the thread has ended.
                    _runDownloaderThread.Join(TimeSpan.FromSeconds(15));
                    _runDownloaderThread = null;
                   _downloader = null;
                }
                if (_watcherPulseThread != null)
                {
                    _watcherPulseThread.Join(TimeSpan.FromSeconds(1));
                    _watcherPulseThread = null;
                }
                Utility.ClearAllDownloads();
                IsStarted = false;
            }

            /// <summary>
            /// Finds a UPnP device by exact friendly name through the in-process MediaServerModel,
            /// starting it first if needed. A control point search is started, and the call blocks
            /// until a matching NewDeviceFound event arrives or 30 seconds pass, returning null on
            /// timeout.
            /// </summary>
            private OpenSource.UPnP.UPnPDevice GetDevice(string deviceName)
            {
                var doneEvent = new ManualResetEvent(false);
                OpenSource.UPnP.UPnPDevice foundDevice = null;

                // The DlnaDownloader app can use the singleton instance of MediaServerModel, since it is run in the 
                //  same AppDomain along with the Service. Launching external apps (via LaunchDlnaSearch) to get the MediaServerModel instance
                //  will fail to find the device due to apparent UPnP limitations (can't search for a device being used by a DLNA server.)
                if (!MediaServerModel.IsStarted)
                {
                    var appInfo = new AppInfo("mireTec.Service");
                    // The user agent is built from the service's major and minor version; for
                    // example, version 2.3 gives "tubeCore 2.3".
                    OpenSource.UPnP.HTTPMessage.DefaultUserAgent = string.Format("{0} {1}.{2}", "tubeCore", appInfo.Version.Major, appInfo.Version.Minor);
                    MediaServerModel.Start(null);
                }
                var mediaServer = MediaServerModel.GetInstance();

                EventHandler<NewDeviceFoundEventArgs> deviceFoundHandler = (sender, e) =>
                                                            {
                                                                if (e.Device.FriendlyName == deviceName)
                                                                {
                                                                    foundDevice = e.Device;
                                                                    doneEvent.Set();
                                                                }
                                                            };
                mediaServer.Actions.ContentDirectory.NewDeviceFound += deviceFoundHandler;
                // The handler is attached and the event reset before the search starts, so a
                // device reported at once is not missed.
                doneEvent.Reset();
                mediaServer.Actions.ContentDirectory.OnCreateControlPoint();
                doneEvent.WaitOne(TimeSpan.FromSeconds(30));
                mediaServer.Actions.ContentDirectory.NewDeviceFound -= deviceFoundHandler;
                doneEvent.Close();
                Write(foundDevice == null ? "No device found." : string.Format("Device {0} found", foundDevice.FriendlyName));
                return foundDevice;
            }

            private static string ProductName
            {
                get { return "tubeCoreV2"; }
            }

            /// <summary>
            /// All status messages go to the info trace log.
            /// </summary>
            private static void Write(string message)
            {
                Logger.TraceInfo(message);
            }

            #endregion
        }
    }
