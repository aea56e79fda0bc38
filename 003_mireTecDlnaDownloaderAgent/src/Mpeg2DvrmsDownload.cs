namespace mireTec.DlnaDownloader.Agent
{
    using System;
    using System.Data.Entity.Core.Objects;
    using System.IO;
    using System.Threading;
    using OpenSource.UPnP;
    using mireTec.DLNA.MediaReceiver.Models.LegacyEntities;
    using mireTec.Shared;
    using mireTec.Shared.Conversion;
    using mireTec.Shared.Interfaces;

    /// <summary>
    ///   Downloads http paths of MPEG2-TS  to mpg files.
    /// </summary>
    public class Mpeg2DvrmsDownload : IDownloadFromPath
    {
        /// <summary>
        ///   Initializes a new instance of the <see cref="Mpeg2DvrmsDownload" /> class.
        /// </summary>
        public Mpeg2DvrmsDownload()
        {
            this.DownloadInfo = new DownloadInfo(this);
        }

        /// <summary>
        ///   Event for starting a new device.
        /// </summary>
        public event GetDeviceDelegate GetDevice;

        /// <summary>
        ///   Event for downloading has stopped.
        /// </summary>
        public event EventHandler<LaunchDlnaStopConversionEventArgs> DownloadingStopped;

        /// <summary>
        ///   Event for a progress update.
        /// </summary>
        public event EventHandler<SystemUpdateProgressEventArgs> DisplayProgress;

        /// <summary>
        ///   Event for a progress save to database.
        /// </summary>
        public event EventHandler<SystemUpdateProgressEventArgs> SaveProgress;

        /// <summary>
        ///   Gets or sets the current information who is downloading.
        /// </summary>
        private DownloadInfo DownloadInfo { get; set; }

        /// <summary>
        ///   Gets or sets a value indicating whether the download has been interrupted.
        /// </summary>
        private bool Interrupted { get; set; }

        /// <summary>
        ///   Writes a message to the screen progress.
        /// </summary>
        /// <param name="message"> The message. </param>
        /// <param name="level"> The message level. </param>
        private void Write(string message, NotificationLevel level = NotificationLevel.Normal)
        {
            OnWriteProgress(new SystemUpdateProgressEventArgs(message, 0, true) { Data = level });
        }

        /// <summary>
        ///   Called when [stream started].
        /// </summary>
        /// <param name="sender"> The sender. </param>
        /// <param name="e"> The <see cref="mireTec.Shared.Conversion.LaunchDlnaReadyForPlaybackEventArgs" /> instance containing the event data. </param>
        private void OnPlaybackReady(object sender, LaunchDlnaReadyForPlaybackEventArgs e)
        {
            this.Write("Download is ready for playback.");
            // This can fire while Download() is still polling, so the flag is saved at once
            // instead of waiting for the next 5-second progress save.
            this.DownloadInfo.Download.IsReadyForPlayback = true;
            if (e.State == null)
            {
                this.Write("Download is ready for playback, but state info is null.", NotificationLevel.Warning);
            }

            this.OnSaveProgress();
        }

        /// <summary>
        ///   Called when [save progress].
        /// </summary>
        /// <param name="errorMessage"> The error message. </param>
        private void OnSaveProgress(string errorMessage = null)
        {
            if (this.SaveProgress != null)
            {
                // The whole DownloadInfo is passed as Data so the handler saves the detached
                // Download entity; errorMessage is null for normal progress saves.
                this.SaveProgress(this, new SystemUpdateProgressEventArgs(errorMessage) { Data = this.DownloadInfo });
            }
        }

        /// <summary>
        ///   Called when [write progress].
        /// </summary>
        /// <param name="e"> The <see cref="SystemUpdateProgressEventArgs" /> instance containing the event data. </param>
        private void OnWriteProgress(SystemUpdateProgressEventArgs e)
        {
            var handler = this.DisplayProgress;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        /// <summary>
        ///   Called when [stream stopped].
        /// </summary>
        /// <param name="sender"> The sender. </param>
        /// <param name="e"> The <see cref="mireTec.Shared.Conversion.LaunchDlnaStopConversionEventArgs" /> instance containing the event data. </param>
        private void OnDownloadingStopped(object sender, LaunchDlnaStopConversionEventArgs e)
        {
            if (!e.Success)
            {
                // Only a failed stop counts as an interruption, which makes Download() delete the
                // partial file; a successful stop ends the loop through IsConversionActive
                // instead.
                this.Interrupted = true;
            }

            if (this.DownloadingStopped != null)
            {
                // The forwarded event carries DownloadInfo in place of the converter's own state,
                // so subscribers get the tracked download record.
                this.DownloadingStopped(this, new LaunchDlnaStopConversionEventArgs(e.Success, this.DownloadInfo));
            }
        }

        /// <summary>
        ///   Called when [locate device].
        /// </summary>
        /// <param name="deviceName"> Name of the device. </param>
        /// <returns> </returns>
        private UPnPDevice OnGetDevice(string deviceName)
        {
            UPnPDevice device = null;
            var handler = this.GetDevice;
            if (handler != null)
            {
                // With no subscriber this returns null, and Download() reports the device as not
                // found.
                device = handler(deviceName);
            }

            return device;
        }

        /// <summary>
        ///   Starts the download.
        /// </summary>
        /// <param name="download"> The download. </param>
        public void Download(Download download)
        {
            var path = download.Path;
            this.Write("Request " + DateTime.Now.ToShortTimeString() + ": " + path);

            this.Interrupted = false;

            var startConversion = new LaunchMpeg2DvrmsCommandLine(this.OnPlaybackReady) { ForStorageOnly = true };
            startConversion.OnConversionStopped += this.OnDownloadingStopped;

            // save download status as downloading before we execute the commands / open stream
            using (var dataContext = UtilityDataModel.NewContext())
            {
                // Attaching puts the caller's detached entity under this short-lived context so
                // the status change below is written to the database before any device or stream
                // work starts.
                dataContext.Attach(download);

                // The attempt counter is read before Clear() so the increment survives; Clear()
                // would otherwise drop the previous count.
                var count = download.DownloadAttemptedCount + 1;
                
                download.Clear();
                download.FilePath = startConversion.GetPlaybackFile().FullName;
                download.IsDownloading = true;
                download.DownloadAttemptedCount = count;

                // after this save the Context is no longer valid
                // for the download that is currently tracked
                // must use DownloadInfo.Download from now on (save attempts)
                dataContext.SaveAndRefreshDataModel(dataContext.Downloads, RefreshMode.ClientWins);
                // Detaching lets the entity outlive the disposed context; from here on it is only
                // persisted through SaveProgress with DownloadInfo as the payload.
                dataContext.Detach(download);
            }

            // DownloadInfo was created in the constructor with no Download; every progress save
            // after this point sends this entity.
            DownloadInfo.Download = download;

            var deviceName = Utility.GetDeviceNameFromPath(path);
            var device = this.OnGetDevice(deviceName);
            if (device == null)
            {
                var error = "Could not find device: " + deviceName;
                this.Write(error);
                // The record was already saved as downloading with a new FilePath, so throwing
                // here leaves IsDownloading true in the database unless the caller resets it.
                throw new DeviceLocateException(error, deviceName);
            }

            // get the media item for the device
            var item = Utility.GetItemFromPath(device, path) as AVItem;
            if (item == null)
            {
                var error = "Could not find path: " + path;
                this.Write(error);
                throw new PathLocateException(error, path);
            }

            this.Write("Waiting for download to start...");
            if (!startConversion.StartConversion(item, download))
            {
                this.Write("Start conversion call failed.");
                throw new mireTecException("Could not start the download.");
            }

            ConversionActivity status = null;

            // wait for up to 1 minute for this to start
            var now = DateTime.Now;
            var span = DateTime.Now - now;
            // Polls every 100 ms for up to 60 seconds; the loop also ends early if the stopped
            // event or Cancel() sets Interrupted.
            while (span.TotalSeconds < 60 && !startConversion.IsConversionActive && !this.Interrupted)
            {
                span = DateTime.Now - now;
                Thread.Sleep(100);
            }

            if (!this.Interrupted && startConversion.IsConversionActive)
            {
                // The status may not exist yet right after activation, so a second wait of up to
                // 60 seconds follows; this wait does not check Interrupted.
                status = startConversion.GetDownloadedStatus();

                // wait for a download status..
                now = DateTime.Now;
                span = DateTime.Now - now;
                while (span.TotalSeconds < 60 && status == null)
                {
                    span = DateTime.Now - now;
                    Thread.Sleep(100);
                    status = startConversion.GetDownloadedStatus();
                }

                // If no status arrived, this reports about 60 seconds and the loop below still
                // runs and ends on its first null status.
                this.Write("Waited " + span.TotalSeconds + " seconds for download status.");
                if (status != null)
                {
                    this.Write("Starting download: " + path);
                }

                // One pass every 5 seconds; Cancel() or a failed stop event ends it at the next
                // check, so a cancel can take up to 5 seconds to be noticed.
                while (startConversion.IsConversionActive && !this.Interrupted)
                {
                    status = startConversion.GetDownloadedStatus();
                    if (status == null)
                    {
                        this.Write("Could not get a status on the file. Might have exited with error.", NotificationLevel.Verbose);
                        // Status is null here, so this sync changes nothing; the save reports the
                        // values from the last good pass.
                        this.SyncDownloadInfo(status);
                        this.OnSaveProgress();
                        break;
                    }

                    // This writes to the same object as DownloadInfo.Download, because the field
                    // was set from this reference after the detach.
                    download.IsDownloading = startConversion.IsConversionActive;

                    this.SyncDownloadInfo(status);
                    this.OnSaveProgress();

                    this.Write(
                        string.Format(
                            "{1}/{0}, {2}%, {3}              ",
                            status.DownloadTotal,
                            status.DownloadCurrent,
                            status.PercentComplete,
                            status.CurrentFileSize),
                        NotificationLevel.Progress);

                    // A percentage past 100 stops the polling only; the conversion itself is not
                    // stopped here, and the run is then treated as completed unless Interrupted is
                    // set.
                    if (status.PercentComplete > 100)
                    {
                        Logger.TraceWarn("Download of {0} went beyond 100%. Stopping automatically.", download.Path);
                        break;
                    }

                    Thread.Sleep(5000);
                }

                // Polling may stop while the converter still runs (past 100 %, or between two
                // passes): its end is awaited, so that the outcome saved below is the final one.
                while (startConversion.IsConversionActive && !this.Interrupted)
                {
                    Thread.Sleep(100);
                }

                // if we stopped the download,
                // we need to make sure we either kill the file,
                // or mark this download as completed...
                if (this.Interrupted)
                {
                    // The conversion is stopped first, so that it no longer writes the file.
                    startConversion.Interrupt(30000);

                    // The file path is cleared in the saved record only when the delete succeeds,
                    // so a leftover partial file stays referenced and can be found later.
                    var deleted = false;

                    try
                    {
                        File.Delete(startConversion.GetPlaybackFile().FullName);
                        deleted = true;
                    }
                    catch (Exception)
                    {
                        this.Write("Could not delete the file after it was interrupted.");
                    }
                    finally
                    {
                        // Count and path are read before Clear() wipes them; the attempt number is
                        // kept so retries stay counted after a cancelled or failed run.
                        var count = this.DownloadInfo.Download.DownloadAttemptedCount;
                        var fileName = this.DownloadInfo.Download.FilePath;
                        if (deleted)
                        {
                            fileName = string.Empty;
                        }

                        this.DownloadInfo.Download.Clear();
                        this.DownloadInfo.Download.DownloadAttemptedCount = count;
                        this.DownloadInfo.Download.FilePath = fileName;
                        this.DownloadInfo.Download.IsDownloading = false;
                        // This save runs in the finally block, so the record is reset and
                        // IsDownloading is set false whether or not the delete throws.
                        this.OnSaveProgress();
                    }
                }
                else
                {
                    // The completed record is saved as no longer downloading.
                    this.SyncDownloadInfo(startConversion.GetDownloadedStatus());
                    this.DownloadInfo.Download.IsDownloading = false;
                    this.OnSaveProgress();
                    this.Write("Completed " + path);
                }
            }
            else
            {
                var error = (this.Interrupted ? "Download was interrupted " : "Download did not start ") + path;
                this.Write(error);
                // The interrupt came, or the minute passed, before the conversion became active; a
                // conversion that has started since is stopped, nothing is deleted and no reset is
                // saved on this path.
                startConversion.Interrupt(30000);
                throw new DownloadInterruptedException(error);
            }
        }

        /// <summary>
        ///   Stops the download.
        /// </summary>
        public void Cancel()
        {
            // This only sets the flag; Download() sees it at its next poll, after at most about
            // 100 ms while waiting to start or 5 seconds while downloading.
            this.Interrupted = true;
        }

        /// <summary>
        ///   Syncs the download information.
        /// </summary>
        /// <param name="status"> The status. </param>
        private void SyncDownloadInfo(ConversionActivity status)
        {
            // A null status leaves the last saved byte and percent values unchanged.
            if (status != null)
            {
                this.DownloadInfo.Download.BytesDownloaded = status.DownloadCurrent;
                this.DownloadInfo.Download.PercentComplete = status.PercentComplete;
                this.DownloadInfo.Download.TotalBytes = status.DownloadTotal;
            }
        }
    }
}
