/*
 * Runs the conversion as a local process and watches its output until enough is buffered to start
 * playback. StartConversion starts a monitoring thread in StartThread, which cleans up, calls
 * RequestConversion and, through either override, StartConversionThread. A second thread in
 * ConversionThreadHandler runs the Factory process and records its exit code. The monitoring loop
 * polls GetDownloadedStatus every 10 ms and moves through eConversionState, using
 * IsConversionActive and _runErrorCode set by the other thread. It raises OnReadyForPlayback on
 * success. On any exception it shows a message box and stops, which raises OnConversionStopped.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using System.Threading;
using mireTec.DLNA.MediaReceiver.Models.LegacyEntities;

namespace mireTec.Shared.Conversion
{
    public class LaunchMpeg2DvrmsCommandLine : LaunchMpeg2DvrmsBase
    {
        /// <summary>
        /// Passed by reference to the Factory run call, so that call can set the process it starts.
        /// </summary>
        public Process AdminProcess;
        private Thread _conversionThread;
        
        /// <summary>
        /// Shared between threads: StartThread sets -10000 before requesting, and
        /// ConversionThreadHandler overwrites it with the process result. The final success check
        /// and error message read it.
        /// </summary>
        private int _runErrorCode;
        
        private Thread _thread;
        /// <summary>
        /// Makes the instance single-use; a second StartConversion throws.
        /// </summary>
        private bool _usedBefore;
        public LaunchMpeg2DvrmsCommandLine(EventHandler<LaunchDlnaReadyForPlaybackEventArgs> onReadyForPlayback)
            : base(false)
        {
            OnReadyForPlayback = onReadyForPlayback;

            // The version string is parsed as a float: 5.0 or below selects DVR-MS, anything
            // higher (such as 6.1) selects WTV.
            var mediaCenterVersion = Convert.ToSingle(Utility.GetMediaCenterVersion());
            Logger.TraceInfo("Media Center Version: {0}", mediaCenterVersion);

            ConversionRequestType = mediaCenterVersion <= 5.0
                                        ? MessageConstants.ConversionRequestType.Dvrms
                                        : MessageConstants.ConversionRequestType.Wtv;
            Name = "Conversion Command";
        }
        /// <summary>
        /// Returns true once the monitoring thread starts; success or failure is reported later
        /// through OnReadyForPlayback, OnMessageBox and OnConversionStopped.
        /// </summary>
        public override bool StartConversion(AVItem avItem, object state)
        {
            Logger.TraceInfo("Starting the conversion monitoring playback thread.");
            
            Initialize(avItem);
            State = state;
            
            if (_usedBefore)
            {
                throw new InvalidOperationException("Playback can only be used once.");
            }
            _usedBefore = true;
            Done = false;
            // Background thread, so a monitoring loop still running does not keep the application
            // alive.
            _thread = new Thread(StartThread) {Name = Name, IsBackground = true};
            _thread.Start();
            return true;
        }
        /// <summary>
        /// Returns whether the process reported inactive within 30 seconds. The loop flag, the
        /// Factory-wide interrupt flag, cleanup and the hidden progress bar are set whatever the
        /// result.
        /// </summary>
        public override bool StopConversion(bool success, object state)
        {
            var ok = Interrupt(30000);
            
            // Ends StartThread's polling loop on its next pass and skips its post-loop playback
            // check.
            Done = true;
            Factory.InterruptConversionProcess = true;
            Cleanup();
            UpdateConversionProgress(string.Empty, false, 0);
            return ok;
        }

        public string Username { get; set; }
        public string Password { get; set; }
        public string Domain { get; set; }

        /// <summary>
        /// Timeout is in milliseconds. After writing the interrupt file for this identifier, it
        /// polls every 10 ms until the conversion thread clears IsConversionActive or the time runs
        /// out, and returns true only if the process is no longer active.
        /// </summary>
        public bool Interrupt(uint timeout)
        {
            Factory.WriteInterruptFile(FileIdentifier.ToString(), timeout);

            var startTime = DateTime.Now;
            var elapsed = DateTime.Now - startTime;
            while (IsConversionActive && elapsed.TotalMilliseconds < timeout)
            {
                Thread.Sleep(10);
                elapsed = DateTime.Now - startTime;
            }
            
            return !IsConversionActive;
        }

        /// <summary>
        /// Written by ConversionThreadHandler and read by StartThread and Interrupt on other
        /// threads.
        /// </summary>
        public override bool IsConversionActive { get; protected internal set; }

        /// <summary>
        /// Cleanup calls this when the output file exists, so a conversion still writing to it is
        /// interrupted, for up to 30 seconds, before the file is deleted.
        /// </summary>
        protected override void RequestConversionCancellation(string output)
        {
            Interrupt(30000);
        }
        /// <summary>
        /// Both formats start the same process; the request type chosen in the constructor decides
        /// the arguments in ConversionThreadHandler.
        /// </summary>
        protected override void RequestConversionToDvrms(string input, string output, long contentLength, string contentTitle)
        {
            StartConversionThread(input, output, contentLength, contentTitle);
        }
        protected override void RequestConversionToWtv(string input, string output, long contentLength, string contentTitle)
        {
            StartConversionThread(input, output, contentLength, contentTitle);
        }

        /// <summary>
        /// Runs the conversion process to completion on its own thread, with IsConversionActive
        /// true for the run, and stores the result in _runErrorCode.
        /// </summary>
        private void ConversionThreadHandler(object o)
        {
            Logger.TraceInfo("Conversion thread started.");
            var convertToThreadData = (ConvertToThreadData)o;

            IsConversionActive = true;
            int errorCode;
            // WTV runs without credentials; DVR-MS also passes Username, Password and Domain to
            // the Factory call.
            if (ConversionRequestType != MessageConstants.ConversionRequestType.Dvrms)
            {
                errorCode = Factory.RunMpeg2dvrmsProcess(ref AdminProcess, convertToThreadData.Input, convertToThreadData.Output, convertToThreadData.ContentLength, FileIdentifier.ToString(), convertToThreadData.ContentTitle);
            }
            else
            {
                errorCode = Factory.RunMpeg2dvrmsProcess(ref AdminProcess, convertToThreadData.Input, convertToThreadData.Output, convertToThreadData.ContentLength, FileIdentifier.ToString(), convertToThreadData.ContentTitle, Username, Password, Domain);
            }
            _runErrorCode = errorCode;
            
            IsConversionActive = false;
        }
        /// <summary>
        /// Stops and cleans up first, then raises OnConversionStopped with the same success flag
        /// and state.
        /// </summary>
        private void InternalStopConversion(bool success, object state)
        {
            StopConversion(success, state);
            InvokeConversionStopped(success, state);
        }
        private void InvokeConversionStopped(bool success, object state)
        {
            if (OnConversionStopped != null)
            {
                OnConversionStopped.Invoke(this, new LaunchDlnaStopConversionEventArgs(success, state));
            }
        }
        private void StartConversionThread(string input, string output, long contentLength, string contentTitle)
        {
            Logger.TraceInfo("Starting the conversion thread.");
            
            _conversionThread = new Thread(ConversionThreadHandler) { Name = Name, IsBackground = true };
            _conversionThread.Start(new ConvertToThreadData(input, output, contentLength, contentTitle));
        }
        
        /// <summary>
        /// Monitoring thread body. Any exception, including the timeouts thrown below, ends in the
        /// catch block, which reports it and stops the conversion.
        /// </summary>
        private void StartThread(object item)
        {
            try
            {
                // Marks "no process result yet", which the final check treats as a failure with
                // the generic message.
                _runErrorCode = -10000;
                
                Logger.TraceInfo("Initializing...");
                UpdateConversionProgress("Initializing... ", true, 0);
                // Clears this item's leftover file from an earlier run, and cancels one still running,
                // before this request starts.
                Cleanup();

                var playbackFile = GetPlaybackFile();
                // Item.Size is converted to a 64-bit number, and the padding is added to it.
                var contentLength = Convert.ToInt64(Item.Size) + ContentPadding;

                UpdateConversionProgress("Contacting...");

                RequestConversion(Item.PlaybackUri.AbsoluteUri, playbackFile.FullName, contentLength, Item.Title);
                
                // A reused output file gets no process or loop: progress is shown as 100% and
                // playback is announced at once.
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
                    // The loop resets this clock on every progress change and state change, so
                    // each timeout measures time without change rather than total time.
                    var clock = DateTime.Now;
                    var lastProgress = 0f;

                    var previousState = eConversionState.Begin;
                    var state = eConversionState.Begin;
                    // Starting at long.MinValue makes the first pass always log.
                    long oldCurrentBytes = long.MinValue;

                    // The buffer target in megabytes comes from the registry setting and falls
                    // back to 8 when that value does not parse.
                    int megs;
                    if (!int.TryParse(tubeCoreRegistry.ConversionBufferSizeInMegs, out megs))
                    {
                        if (!int.TryParse("8", out megs))
                        {
                            megs = 128;
                        }
                    }
                    // Bytes that must be written before playback starts; 8 MB gives 8,388,608.
                    var minBufferSize = Convert.ToUInt64(1024*1024*megs);
                    
                    while (!Done)
                    {
                        // Measured before this pass's updates, so it is the time since the last
                        // progress change or state change.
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
                            // No reader data counts as -1 bytes, which the state checks read as
                            // "output not started".
                            currentBytes = -1;
                            isDownloading = false;
                        }
                        float progress;
                        if (currentBytes > 0)
                        {
                            // Fraction of the buffer target reached: 4,194,304 bytes of an
                            // 8,388,608-byte target is 0.5, shown as "Buffering 50%". Values above
                            // the target are capped at 1.
                            progress = currentBytes/(float) minBufferSize;
                        }
                        else
                        {
                            progress = 0f;
                        }
                        if (progress > 1f)
                        {
                            progress = 1f;
                        }
                        // Any change in progress resets the stall clock.
                        if (Math.Abs(lastProgress - progress) > 0)
                        {
                            clock = DateTime.Now;
                            lastProgress = progress;
                        }
                        
                        // Logs only when the state or the byte count changes, so the 10 ms polling
                        // does not flood the trace.
                        if (previousState != state || oldCurrentBytes != currentBytes)
                        {
                            Logger.TraceInfo("State: {0}, converted bytes: {1}", state, currentBytes);
                            
                            previousState = state;
                            oldCurrentBytes = currentBytes;
                        }

                        // Output that exists and is no longer downloading counts as finished,
                        // whatever the current state, so the loop stops on this pass.
                        if (currentBytes > -1 && isDownloading == false)
                        {
                            state = eConversionState.ReadyForPlayback;
                        }

                        switch (state)
                        {
                            case eConversionState.Begin:
                                clock = DateTime.Now;
                                state = eConversionState.WaitingForConversionToBegin;
                                break;
                            case eConversionState.WaitingForConversionToBegin:
                                // Moves to buffering once output bytes appear or the conversion
                                // thread is not active. With neither, the wait throws after
                                // ConversionFileCreationTimeoutSeconds without change.
                                if (currentBytes > -1 || !IsConversionActive)
                                {
                                    clock = DateTime.Now;
                                    state = eConversionState.WaitingForBufferingToComplete;
                                    UpdateConversionProgress("Contacted...");
                                }
                                else if (elapsed.TotalSeconds > ConversionFileCreationTimeoutSeconds )
                                {
                                    UpdateConversionProgress("Timeout.");
                                    throw new Exception("Conversion service not responding.");
                                }
                                break;
                            // Throws if progress has not changed for
                            // ConversionBufferingTimeoutSeconds. A process that has ended, or a
                            // full buffer, leads to ReadyForPlayback.
                            case eConversionState.WaitingForBufferingToComplete:
                                if (elapsed.TotalSeconds > ConversionBufferingTimeoutSeconds )
                                {
                                    UpdateConversionProgress("Failed.");
                                    throw new Exception("Conversion service has failed. Please restart the service or your computer.");
                                }
                                else if (IsConversionActive == false)
                                {
                                    // The process has ended before the buffer filled; the
                                    // post-loop check then decides success from the written bytes
                                    // and the exit code.
                                    clock = DateTime.Now;
                                    state = eConversionState.ReadyForPlayback;
                                    UpdateConversionProgress(
                                        string.Format(CultureInfo.CurrentCulture, "..."), true, progress);
                                }
                                else if (progress >= 1f)
                                {
                                    progress = 1;
                                    clock = DateTime.Now;
                                    state = eConversionState.ReadyForPlayback;
                                    UpdateConversionProgress(
                                        string.Format(CultureInfo.CurrentCulture,
                                                      "Complete  {0:P0}", progress),
                                        true, progress);
                                }
                                else
                                {
                                    // Still filling: the progress bar shows the fraction reached,
                                    // rounded to a whole percent.
                                    UpdateConversionProgress(
                                        string.Format(CultureInfo.CurrentCulture, "Buffering {0:P0}",
                                                      progress), true, progress);
                                }
                                break;
                            case eConversionState.ReadyForPlayback:
                                break;
                            default:
                                throw new ArgumentOutOfRangeException();
                        }
                        // Leaves the loop as soon as playback can be attempted, without the usual
                        // 10 ms sleep.
                        if (state == eConversionState.ReadyForPlayback)
                        {
                            break;
                        }
                        Thread.Sleep(10);
                    }

                    // Skipped when StopConversion ended the loop, so a stopped conversion raises
                    // no event and no error.
                    if (!Done)
                    {
                        //We need to let the file play back for a bit
                        Thread.Sleep(1000);
                        var reader = GetDownloadedStatus();
                        var currentBytes = reader != null ? reader.DownloadCurrent : -1;

                        // Playback is announced only if the file has bytes and the process is
                        // still running or has finished with code 0.
                        if (currentBytes > 0 && (IsConversionActive || _runErrorCode == 0))
                        {
                            UpdateConversionProgress(
                                string.Format(CultureInfo.CurrentCulture, "Complete  {0:P0}",
                                              1f), true, 1f);
                            Logger.TraceInfo("Invoking start playback event handler.");
                            if (OnReadyForPlayback != null)
                            {
                                OnReadyForPlayback(this,
                                                   new LaunchDlnaReadyForPlaybackEventArgs(playbackFile.FullName,
                                                                                           State));
                            }
                        }
                        else
                        {
                            string errorMessage;
                            // A real process code is turned into the matching Windows system error
                            // text; 0 and the -10000/-10001 values get the generic message.
                            if (_runErrorCode != -10001
                                && _runErrorCode != -10000
                                && _runErrorCode != 0)
                            {
                                errorMessage = Factory.GetWindowsSystemErrorMessage(_runErrorCode);
                            }
                            else
                            {
                                errorMessage = "Critical system failure. Please reinstall this software.";
                            }
                            throw new OperationCanceledException(errorMessage);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Reports the failure to the user for up to 60 seconds, then stops, cleans up and
                // raises OnConversionStopped with success false.
                Logger.TraceErr(ex);
                MessageBox(ex.Message, "Playback Error", 60, true);
                InternalStopConversion(false, State);
            }
        }
        /// <summary>
        /// Carries the four request values to ConversionThreadHandler as the single object argument
        /// that Thread.Start accepts.
        /// </summary>
        private class ConvertToThreadData
        {
            public ConvertToThreadData(string input, string output, long contentLength, string contentTitle)
            {
                Input = input;
                Output = output;
                ContentLength = contentLength;
                ContentTitle = contentTitle;
            }
            public string Input { get; private set; }
            public string Output { get; private set; }
            public long ContentLength { get; private set; }
            public string ContentTitle { get; private set; }
        }
    }
}
