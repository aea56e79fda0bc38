/*
 * Hands the conversion to a separate system service through files keyed by FileIdentifier and
 * watches the output until enough is buffered for playback. StartConversion checks that the
 * service is running and starts StartThread on a background thread. That thread cleans up, writes
 * a request file through RequestConversion and the DVR-MS or WTV override, then polls every 10 ms.
 * Each pass reads written bytes from the reader, picks up and deletes any response file, and
 * advances eConversionState, with a per-state stall timeout. Success raises OnReadyForPlayback.
 * Failures show a message box and stop, which cleans up and raises OnConversionStopped.
 */
using System;
using System.Globalization;
using System.IO;
using System.Threading;
using mireTec.DLNA.MediaReceiver.Models.LegacyEntities;
using mireTec.Shared.Conversion.Messages;

namespace mireTec.Shared.Conversion
{
    public class LaunchMpeg2DvrmsWindowsService : LaunchMpeg2DvrmsBase
    {
        /// <summary>
        /// Makes the instance single-use; a second StartConversion throws.
        /// </summary>
        private bool _usedBefore;
        private Thread _thread;
        /// <summary>
        /// Opens the reader in the global namespace, which the service process also uses. A version
        /// of 5 or below selects DVR-MS, and anything higher selects WTV.
        /// </summary>
        public LaunchMpeg2DvrmsWindowsService(EventHandler<LaunchDlnaReadyForPlaybackEventArgs> onReadyForPlayback)
            : base(true)
        {
            OnReadyForPlayback = onReadyForPlayback;

            var mediaCenterVersion = Convert.ToSingle(Utility.GetMediaCenterVersion());
            Logger.TraceInfo("Media Center Version: {0}", mediaCenterVersion);

            ConversionRequestType = mediaCenterVersion <= 5 ? MessageConstants.ConversionRequestType.Dvrms
                                        : MessageConstants.ConversionRequestType.Wtv;
            Name = "Conversion Service";
        }
        /// <summary>
        /// Does not wait for the service: it ends the polling loop and runs Cleanup, which writes a
        /// cancellation file if the output exists and deletes the output. It returns true.
        /// </summary>
        public override bool StopConversion(bool success, object state)
        {
            Done = true;
            Cleanup();
            UpdateConversionProgress(string.Empty, false, 0);
            return true;
        }
        public override bool StartConversion(AVItem avItem, object state)
        {
            Logger.TraceInfo("Checking for conversion service '{0}' running state", "mireTec Service");
            // Without the service nothing would pick up the request, so the call fails at once
            // with false and no thread is started.
            if (!Utility.IsSystemServiceRunning())
            {
                MessageBox("Conversion Service is not running. Please reboot the computer.", "Playback Error", 60, true);
                return false;
            }

            Logger.TraceInfo("Starting the conversion monitoring playback thread.");

            if (_usedBefore)
            {
                throw new InvalidOperationException("Method can only be called once.");
            }
            _usedBefore = true;

            Initialize(avItem);
            State = state;

            Done = false;
            _thread = new Thread(StartThread) { Name = Name, IsBackground = true };
            _thread.Start();
            return true;
        }
        /// <summary>
        /// Monitoring thread body. Timeouts, error responses and other exceptions all end in the
        /// catch block, which reports and stops.
        /// </summary>
        private void StartThread(object item)
        {
            try
            {
                Logger.TraceInfo("Initializing...");
                UpdateConversionProgress("Initializing... ", true, 0);
                // Clears a leftover output file for this identifier, and asks the service to
                // cancel a conversion still running, before a new request is written.
                Cleanup();

                var playbackFile = GetPlaybackFile();
                var contentLength = Convert.ToInt64(Item.Size) + ContentPadding;

                UpdateConversionProgress("Contacting...");

                RequestConversion(Item.PlaybackUri.AbsoluteUri, playbackFile.FullName, contentLength, Item.Title);
                if (PlayingBackCachedFile)
                {
                    UpdateConversionProgress(string.Format(CultureInfo.CurrentCulture, "Complete  {0:P0}", 1f), true, 1f);
                    Logger.TraceInfo("Invoking start playback event handler for a cached file.");
                    if (OnReadyForPlayback != null)
                    {
                        OnReadyForPlayback.Invoke(this, new LaunchDlnaReadyForPlaybackEventArgs(playbackFile.FullName, State));
                    }
                }
                else
                {
                    var clock = DateTime.Now;
                    // The service writes its answer to this path, which is derived from the same
                    // identifier as the request.
                    var responseFilePath = Factory.GetResponseFilePath(FileIdentifier.ToString());
                    // Keeps the last response read, so later states and the final check can see a
                    // failure reported by the service.
                    ConversionResponseResponse response = null;
                    var lastProgress = 0f;

                    var previousState = eConversionState.Begin;
                    var state = eConversionState.Begin;
                    long oldCurrentBytes = long.MinValue;

                    int megs;
                    if (!int.TryParse(tubeCoreRegistry.ConversionBufferSizeInMegs, out megs))
                    {
                        if (!int.TryParse("8", out megs))
                        {
                            megs = 128;
                        }
                    }
                    // With the default 8 MB, buffering completes at 8,388,608 written bytes.
                    var minBufferSize = Convert.ToUInt64(1024 * 1024 * megs);

                    while (!Done)
                    {
                        var elapsed = DateTime.Now - clock;

                        long currentBytes;
                        bool isDownloading;

                        var conversionActivity = GetDownloadedStatus();
                        if (conversionActivity != null)
                        {
                            currentBytes = conversionActivity.DownloadCurrent;
                            isDownloading = conversionActivity.IsDownloading;
                        }
                        else
                        {
                            currentBytes = -1;
                            isDownloading = false;
                        }
                        float progress;
                        if (currentBytes > 0)
                        {
                            progress = currentBytes / (float)minBufferSize;
                        }
                        else
                        {
                            progress = 0f;
                        }
                        if (progress > 1f)
                        {
                            progress = 1f;
                        }
                        if (Math.Abs(lastProgress - progress) > 0)
                        {
                            clock = DateTime.Now;
                            lastProgress = progress;
                        }
                        // The service's answer is read on whichever pass first sees the file. It
                        // is deleted after a successful read, and a failed read is logged and
                        // leaves the file for the next pass.
                        if (File.Exists(responseFilePath))
                        {
                            try
                            {
                                response = Factory.ReadResponseMessage(responseFilePath);
                                Logger.TraceInfo("Response: success: {0}, message: {1}, error: {2}", response.successful, response.message, response.errorMessage);
                                File.Delete(responseFilePath);
                            }
                            catch (Exception exception)
                            {
                                Logger.TraceErr(exception);
                            }
                        }

                        if (previousState != state)
                        {
                            Logger.TraceInfo("State: {0} -> {1}", previousState, state);
                            previousState = state;
                        }
                        if (oldCurrentBytes != currentBytes)
                        {
                            Logger.TraceInfo("Converted bytes: {0}", currentBytes);
                            oldCurrentBytes = currentBytes;
                        }

                        // Output that exists and is no longer downloading counts as finished,
                        // whatever the current state, so the loop stops on this pass.
                        if (currentBytes > -1 && isDownloading == false)
                        {
                            state = eConversionState.ReadyForPlayback;
                        }
                        // Computed on each pass because the file-pickup state tests whether this
                        // file still exists.
                        var requestFilePath = Factory.GetRequestFilePath(FileIdentifier.ToString());

                        switch (state)
                        {
                            case eConversionState.Begin:
                                clock = DateTime.Now;
                                state = eConversionState.WaitingForFilePickup;
                                break;
                            // Waits for the service to act on the request. It throws after
                            // ConversionResponseTimeoutSeconds without change, goes to buffering
                            // if bytes appear, or goes to WaitingForConversionToBegin once the
                            // request file is gone.
                            case eConversionState.WaitingForFilePickup:
                            {
                                var timedOut = elapsed.TotalSeconds > ConversionResponseTimeoutSeconds;
                                    
                                if (timedOut)
                                {
                                    UpdateConversionProgress(Properties.Resources.Error_TimedOut);
                                    throw new Exception(Properties.Resources.Error_ConversionServiceNotResponding);
                                }

                                if (currentBytes > -1)
                                {
                                    clock = DateTime.Now;
                                    state = eConversionState.WaitingForBufferingToComplete;
                                    UpdateConversionProgress("Buffering...");
                                }
                                else if (!File.Exists(requestFilePath))
                                {
                                    // The service has removed the request file, which counts as
                                    // having picked it up.
                                    clock = DateTime.Now;
                                    state = eConversionState.WaitingForConversionToBegin;
                                    UpdateConversionProgress("Notified...");
                                }
                                break;

                            }
                            // Waits for output bytes or a response; it throws after
                            // ConversionFileCreationTimeoutSeconds without change.
                            case eConversionState.WaitingForConversionToBegin:
                            {
                                var timedOut = elapsed.TotalSeconds > ConversionFileCreationTimeoutSeconds;

                                if (timedOut)
                                {
                                    UpdateConversionProgress(Properties.Resources.Error_TimedOut);
                                    throw new Exception(Properties.Resources.Error_ConversionServiceNotResponding);
                                }

                                if (currentBytes > -1)
                                {
                                    clock = DateTime.Now;
                                    state = eConversionState.WaitingForBufferingToComplete;
                                    UpdateConversionProgress("Buffering...");
                                }
                                    
                                else if (response != null)
                                {
                                    // An unsuccessful response ends the attempt with the service's
                                    // own error text. A successful one only updates the status,
                                    // and the wait for bytes goes on.
                                    if (!response.successful)
                                    {
                                        UpdateConversionProgress("Error!");
                                        throw new Exception(response.errorMessage);
                                    }
                                    UpdateConversionProgress("Acknowledged...");
                                }

                                break;
                            }
                            // Throws after ConversionBufferingTimeoutSeconds without progress, or
                            // at once when the service has reported failure; a full buffer moves
                            // to ReadyForPlayback.
                            case eConversionState.WaitingForBufferingToComplete:
                            {
                                var timedOut = elapsed.TotalSeconds > ConversionBufferingTimeoutSeconds;

                                if (timedOut)
                                {
                                    UpdateConversionProgress(Properties.Resources.Error_TimedOut);
                                    throw new Exception(Properties.Resources.Error_ConversionServiceNotResponding);
                                }
                                
                                if (response != null && !response.successful)
                                {
                                    UpdateConversionProgress("Error!");
                                    throw new Exception(response.errorMessage);
                                }
                                if (progress >= 1f)
                                {
                                    clock = DateTime.Now;
                                    state = eConversionState.ReadyForPlayback;
                                    UpdateConversionProgress(string.Format(CultureInfo.CurrentCulture, "Complete  {0:P0}", progress), true, progress);
                                }
                                else
                                {
                                    UpdateConversionProgress(
                                        string.Format(CultureInfo.CurrentCulture, "Buffering {0:P0}",
                                                      progress), true, progress);
                                }
                                break;
                            }
                            case eConversionState.ReadyForPlayback:
                                break;
                            default:
                                throw new ArgumentOutOfRangeException();
                        }
                        if (state == eConversionState.ReadyForPlayback)
                        {
                            break;
                        }
                        Thread.Sleep(10);
                    }

                    // Skipped when StopConversion ended the loop. Otherwise it waits a second and
                    // checks once more that the file has bytes.
                    if (!Done)
                    {
                        //We need to let the file play back for a bit
                        Thread.Sleep(1000);
                        var reader = GetDownloadedStatus();
                        var currentBytes = reader != null ? reader.DownloadCurrent : -1;

                        // A missing response counts as success here, so playback starts on written
                        // bytes alone unless the service reported failure.
                        if (currentBytes > 0 && (response == null || response.successful))
                        {
                            Logger.TraceInfo("Invoking start playback event handler.");
                            if (OnReadyForPlayback != null)
                            {
                                // The ready event carries the caller's state, as on the
                                // cached-file path.
                                OnReadyForPlayback.Invoke(this, new LaunchDlnaReadyForPlaybackEventArgs(playbackFile.FullName, State));
                            }
                        }
                        else
                        {
                            // Stops first, which cleans up and raises OnConversionStopped, and
                            // then tells the user.
                            InternalStopConversion(false, State);
                            MessageBox("Playback could not start.", "Playback Error", 60, true);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.TraceErr(ex);
                MessageBox(ex.Message, "Playback Error", 60, true);
                InternalStopConversion(false, State);
            }
        }

        private void InternalStopConversion(bool success, object state)
        {
            StopConversion(success, state);
            InvokeConversionStopped(success, state);
        }
        /// <summary>
        /// Cleanup calls this when the output exists; it only writes the cancellation file for the
        /// service and does not wait for it to act.
        /// </summary>
        protected override void RequestConversionCancellation(string output)
        {
            Logger.TraceInfo("Sending Request conversion cancellation...");
            Factory.WriteConversionCancellationFile(FileIdentifier, output);
        }
        /// <summary>
        /// Both overrides write one request file keyed by FileIdentifier and differ only in the
        /// requested format; the service's pickup of this file drives the WaitingForFilePickup
        /// state.
        /// </summary>
        protected override void RequestConversionToDvrms(string input, string output, long contentLength, string contentTitle)
        {
            Logger.TraceInfo("Sending Request for conversion to dvr-ms...");
            Factory.WriteConversionRequestFile(FileIdentifier, MessageConstants.ConversionRequestType.Dvrms, input, output, contentLength, contentTitle);
        }
        protected override void RequestConversionToWtv(string input, string output, long contentLength, string contentTitle)
        {
            Logger.TraceInfo("Sending Request for conversion to wtv...");
            Factory.WriteConversionRequestFile(FileIdentifier, MessageConstants.ConversionRequestType.Wtv, input, output, contentLength, contentTitle);
        }
        private void InvokeConversionStopped(bool success, object state)
        {
            if (OnConversionStopped != null)
            {
                OnConversionStopped.Invoke(this, new LaunchDlnaStopConversionEventArgs(success, state));
            }
        }
    }
}
