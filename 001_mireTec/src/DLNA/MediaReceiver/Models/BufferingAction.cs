using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using mireTec.DLNA.MediaReceiver.Models.EventArgs;
using mireTec.DLNA.MediaReceiver.Models.Interfaces;
using mireTec.DLNA.MediaReceiver.Models.LegacyEntities;
using mireTec.Shared;
using EventArgs = System.EventArgs;

namespace mireTec.DLNA.MediaReceiver.Models
{
    /// <summary>
    /// Provides mireTec media buffering functionality.
    /// </summary>
    internal class BufferingAction : IDownloadAction, IBufferingAction
    {
        #region Private members

        private ulong _bufferSizeInBytes;
        private TimeSpan _bufferTime;
        private bool _deleteFileOnCleanup;
        private Guid _downloadGuid;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the BufferingAction class.
        /// </summary>
        public BufferingAction()
        {
            // Entries are keyed by the userState passed to DownloadAsync, which StartBuffering
            // always sets to the current download guid.
            DownloadInformations = new Dictionary<object, IDownloadInformation>();
            BufferedFilesDirectory = Utility.MediaBufferingFolder;
            // int.MinValue means no HTTP media server is used, so the completion event then
            // carries only the media file.
            StreamingPort = int.MinValue;
            // ulong.MaxValue marks the buffer size as not yet calculated; the getter recomputes it
            // on the next read during a download.
            BufferSizeInBytes = ulong.MaxValue;
            // Completion always removes the current download's entry and resets the guid, so
            // StartBuffering can run again; the file is deleted only when Stop requested it.
            DownloadCompleted += (sender, e) => CleanupDownload(DownloadInformations[_downloadGuid], _deleteFileOnCleanup);
        }

        #endregion

        #region Private properties

        /// <summary>
        /// Gets or sets the thread responsible for buffering.
        /// This could also be used to verify whether the action is in progress.
        /// </summary>
        /// <value>
        /// The buffering thread.
        /// </value>
        private Thread Thread { get; set; }

        #endregion

        #region IDownloadAction Members

        /// <summary>
        /// Gets or sets the default buffer size to be used in case of undeterminable metadata.
        /// </summary>
        /// <value>
        /// The default buffer size in bytes.
        /// </value>
        public ulong DefaultBufferSizeInBytes { get; set; }

        /// <summary>
        /// Gets or sets the directory to store buffered files to.
        /// </summary>
        /// <value>
        /// The buffered files directory.
        /// </value>
        public DirectoryInfo BufferedFilesDirectory { get; set; }

        /// <summary>
        /// Gets or sets the name of the HTTP media server information should be provided to.
        /// </summary>
        /// <value>
        /// The streaming server address.
        /// </value>
        public string StreamingServerAddress { get; set; }

        /// <summary>
        /// Gets or sets the HTTP media server port.
        /// This can be int.MinValue if the media is not buffered via the HTTP media server.
        /// </summary>
        /// <value>
        /// The streaming port.
        /// </value>
        public int StreamingPort { get; set; }

        /// <summary>
        /// Gets or sets a value whether buffer calculation should be overridden.
        /// If true, the default buffer size would be used.
        /// </summary>
        /// <value>
        /// <c>true</c> if buffer calculation should be overridden; otherwise, <c>false</c>.
        /// </value>
        public bool OverrideBufferCalculation { get; set; }

        #endregion

        #region Public events

        /// <summary>
        /// Occurs when buffering is complete.
        /// </summary>
        public event EventHandler<BufferingCompleteEventArgs> BufferingComplete;

        /// <summary>
        /// Raises the <see cref="BufferingComplete"/> event.
        /// </summary>
        /// <param name="e">The <see cref="mireTec.DLNA.MediaReceiver.Models.EventArgs.BufferingCompleteEventArgs"/> instance containing the event data.</param>
        public void OnBufferingComplete(BufferingCompleteEventArgs e)
        {
            EventHandler<BufferingCompleteEventArgs> handler = BufferingComplete;
            if (handler != null) handler(this, e);
        }

        #endregion

        #region IBufferingAction Members

        /// <summary>
        /// Gets <see cref="IDownloadAction"/>>
        /// </summary>
        public IDownloadAction DownloadAction
        {
            get
            {
                return this;
            }
        }

        /// <summary>
        /// Checks whether the instance is currently downloading.
        /// </summary>
        /// <value>
        /// <c>true</c> if the instance is downloading; otherwise, <c>false</c>.
        /// </value>
        public bool IsDownloading
        {
            get
            {
                // A non-empty guid is the only marker of an active download; CleanupDownload
                // resets it to Guid.Empty.
                return _downloadGuid != Guid.Empty;
            }
        }

        /// <summary>
        /// Gets or sets the buffer size in bytes.
        /// </summary>
        /// <value>
        /// The buffer size in bytes.
        /// </value>
        public ulong BufferSizeInBytes
        {
            get
            {
                // The size is computed lazily only while a download is active, and reset to the
                // ulong.MaxValue marker when idle.
                if (_downloadGuid != Guid.Empty)
                {
                    if (_bufferSizeInBytes == ulong.MaxValue)
                    {
                        _bufferSizeInBytes = CalculateBufferSize();
                    }

                    // CalculateBufferSize can still return ulong.MaxValue, for example when a very
                    // long buffer time pushes the computed size past the range, so the default is
                    // used instead.
                    if (_bufferSizeInBytes == ulong.MaxValue)
                    {
                        _bufferSizeInBytes = DefaultBufferSizeInBytes;
                    }
                }
                else
                {
                    _bufferSizeInBytes = ulong.MaxValue;
                }

                return _bufferSizeInBytes;
            }
            set
            {
                _bufferSizeInBytes = value;
            }
        }

        /// <summary>
        /// Starts the buffering.
        /// </summary>
        /// <param name="item">The item.</param>
        /// <param name="baseFileNameGuid">The base file name unique identifier.</param>
        /// <param name="bufferTime">The buffer time.</param>
        public void StartBuffering(AVItem item, Guid baseFileNameGuid, TimeSpan bufferTime)
        {
            // Only one buffered download can run per instance, because all state is tied to the
            // single _downloadGuid.
            if (_downloadGuid != Guid.Empty) throw new InvalidOperationException("Downloading should be explicitly stopped before starting a new buffered download.");

            try
            {
                // Clearing the cached size forces a recalculation for the new item when the
                // background thread reads BufferSizeInBytes.
                BufferSizeInBytes = ulong.MaxValue;
                // The guid has to be assigned before DownloadAsync, because the background thread
                // looks up its entry by this guid.
                _downloadGuid = Guid.NewGuid();
                _bufferTime = bufferTime;
                DownloadAsync(item, baseFileNameGuid, _downloadGuid);
            }
            catch (Exception ex)
            {
                // Nothing is buffering, so a later start is not refused.
                _downloadGuid = Guid.Empty;
                Logger.TraceErr(ex);
                throw new Exception(ex.Message, ex);
            }
        }

        /// <summary>
        /// Stops buffering.
        /// </summary>
        public void Stop()
        {
            if (_downloadGuid == Guid.Empty) throw new InvalidOperationException("No buffering download activity is present.");

            try
            {
                // The flag is read by the DownloadCompleted handler, so the partial file is
                // removed only after a cancellation and not after a normal completion.
                _deleteFileOnCleanup = true;
                // Cancellation is only requested here; cleanup happens later, when
                // DownloadCompleted is raised.
                DownloadCancelAsync(_downloadGuid);
            }
            catch (Exception ex)
            {
                Logger.TraceErr(ex);
                throw new Exception(ex.Message, ex);
            }
        }

        /// <summary>
        /// Clears the buffers.
        /// </summary>
        public void ClearBuffers()
        {
            try
            {
                // Only .wmv and .mpg files are removed; files with other extensions in the folder
                // are left in place.
                foreach (FileInfo file in BufferedFilesDirectory.GetFiles("*.wmv"))
                {
                    file.Delete();
                }

                foreach (FileInfo file in BufferedFilesDirectory.GetFiles("*.mpg"))
                {
                    file.Delete();
                }
            }
            catch (Exception ex)
            {
                Logger.TraceErr(ex);
                throw new Exception(ex.Message, ex);
            }
        }

        /// <summary>
        /// Calculates the buffer size in bytes.
        /// </summary>
        public ulong CalculateBufferSize()
        {
            ulong bufferSizeInBytes = ulong.MaxValue;

            if (_downloadGuid != Guid.Empty)
            {
                IDownloadInformation file = DownloadInformations[_downloadGuid];

                // A zero buffer time is treated as one second, and fractional seconds are
                // truncated by the cast.
                ulong bufferTimeInSeconds = (ulong)(_bufferTime.TotalSeconds == 0 ? 1 : _bufferTime.TotalSeconds);

                // Example: a 600,000,000-byte item lasting 600 s with a 10 s buffer time gives
                // 1,000,000 bytes per second times 10, which is 10,000,000 bytes.
                // Without a known positive duration (missing gives TimeSpan.MinValue) the rate
                // cannot be computed, so the default is used.
                if (!OverrideBufferCalculation && file.Item.Size > 0 && file.Item.Duration.TotalSeconds > 0)
                {
                    bufferSizeInBytes = (ulong)((file.Item.Size / file.Item.Duration.TotalSeconds) * bufferTimeInSeconds);
                }
                else
                {
                    bufferSizeInBytes = DefaultBufferSizeInBytes;
                }
            }
            
            return bufferSizeInBytes;
        }

        #endregion

        #region IDownloadActions Members

        /// <summary>
        /// Gets or sets the default number of bytes to use for pre-allocation.
        /// </summary>
        /// <value>
        /// The default pre-allocation size in bytes.
        /// </value>
        public ulong DefaultPreAllocationSizeInBytes { get; set; }

        /// <summary>
        /// Gets or sets the download informations keyed by unique identifier.
        /// </summary>
        /// <value>
        /// The download informations.
        /// </value>
        public Dictionary<object, IDownloadInformation> DownloadInformations { get; private set; }

        /// <summary>
        /// Occurs when the download progresses.
        /// </summary>
        public event EventHandler<DownloadEventArgs> ProgressChanged;

        /// <summary>
        /// Raises the <see cref="ProgressChanged"/> event.
        /// </summary>
        /// <param name="e">The <see cref="mireTec.DLNA.MediaReceiver.Models.EventArgs.DownloadEventArgs"/> instance containing the event data.</param>
        public void OnProgressChanged(DownloadEventArgs e)
        {
            EventHandler<DownloadEventArgs> handler = ProgressChanged;
            if (handler != null) handler(this, e);
        }

        /// <summary>
        /// Occurs when the trigger is hit.
        /// </summary>
        public event EventHandler<DownloadEventArgs> TriggerProgressChanged;

        /// <summary>
        /// Raises the <see cref="TriggerProgressChanged"/> event.
        /// </summary>
        /// <param name="e">The <see cref="mireTec.DLNA.MediaReceiver.Models.EventArgs.DownloadEventArgs"/> instance containing the event data.</param>
        public void OnTriggerProgressChanged(DownloadEventArgs e)
        {
            EventHandler<DownloadEventArgs> handler = TriggerProgressChanged;
            if (handler != null) handler(this, e);
        }

        /// <summary>
        /// Occurs when the download completes.
        /// </summary>
        public event EventHandler<DownloadCompleteEventArgs> DownloadCompleted;

        /// <summary>
        /// Raises the <see cref="DownloadCompleted"/> event.
        /// </summary>
        /// <param name="e">The <see cref="mireTec.DLNA.MediaReceiver.Models.EventArgs.DownloadCompleteEventArgs"/> instance containing the event data.</param>
        public void OnDownloadCompleted(DownloadCompleteEventArgs e)
        {
            EventHandler<DownloadCompleteEventArgs> handler = DownloadCompleted;
            if (handler != null) handler(this, e);
        }

        /// <summary>
        /// Downloads the whole item into the buffered files directory on the calling thread.
        /// </summary>
        /// <param name="item">The item.</param>
        /// <param name="baseFileNameGuid">The base file name unique identifier.</param>
        public void Download(AVItem item, Guid baseFileNameGuid)
        {
            // The DownloadCompleted handler cleans up the entry of the current guid, so a buffered
            // download must not be running.
            if (_downloadGuid != Guid.Empty) throw new InvalidOperationException("Downloading should be explicitly stopped before starting a new download.");

            try
            {
                if (!BufferedFilesDirectory.Exists) BufferedFilesDirectory.Create();
                DownloadInformation download = new DownloadInformation(
                    item,
                    baseFileNameGuid,
                    null,
                    this,
                    BufferedFilesDirectory)
                {
                    PreAllocateDownloadFile = PreAllocateFile,
                    DefaultPreAllocationSizeInBytes = DefaultPreAllocationSizeInBytes
                };

                // Kept under Guid.Empty, the key the DownloadCompleted handler looks up while no
                // buffered download runs; removed here too, as the completion may not be raised.
                DownloadInformations.Add(Guid.Empty, download);
                MediaServerModel.GetInstance().DownloadInformations.Add(download);
                try
                {
                    download.Download();
                }
                finally
                {
                    DownloadInformations.Remove(Guid.Empty);
                }
            }
            catch (Exception ex)
            {
                Logger.TraceErr(ex);
                throw new Exception(ex.Message, ex);
            }
        }

        /// <summary>
        /// Downloads the asynchronous.
        /// </summary>
        /// <param name="item">The item.</param>
        /// <param name="baseFileNameGuid">The base file name unique identifier.</param>
        /// <param name="userState">The user state.</param>
        public void DownloadAsync(AVItem item, Guid baseFileNameGuid, object userState)
        {
            // A null userState is stored under Guid.Empty, so only one such download can exist at
            // a time.
            if (userState == null && DownloadInformations.Count > 0) throw new InvalidOperationException("Download is already in progress. A userState of null is not supported for multiple downloads.");

            try
            {
                if (!BufferedFilesDirectory.Exists) BufferedFilesDirectory.Create();
                DownloadInformation download = new DownloadInformation(
                    item,
                    baseFileNameGuid,
                    userState,
                    this,
                    BufferedFilesDirectory);

                if (userState != null)
                {
                    DownloadInformations.Add(userState, download);
                }
                else
                {
                    DownloadInformations.Add(Guid.Empty, download);
                }

                // The download is also registered with the shared media server model, where it
                // stays visible beyond this instance.
                MediaServerModel.GetInstance().DownloadInformations.Add(download);

                // The background thread at below-normal priority does not keep the process alive
                // and leaves playback and the UI more CPU time.
                this.Thread = new Thread(BackgroundDownloadThreadHandler)
                {
                    Priority = ThreadPriority.BelowNormal,
                    Name = "Buffering (" + baseFileNameGuid + ")",
                    IsBackground = true
                };
                // The thread receives this instance and reads the download entry through
                // _downloadGuid, so that field must already be set.
                this.Thread.Start(this);
            }
            catch (Exception ex)
            {
                Logger.TraceErr(ex);
                throw new Exception(ex.Message, ex);
            }
        }

        /// <summary>
        /// Cancels asynchronous download.
        /// </summary>
        /// <param name="userState">State of the user.</param>
        public void DownloadCancelAsync(object userState)
        {
            object stateId = userState ?? Guid.Empty;

            // The dictionary indexer throws KeyNotFoundException for an unknown state, so the null
            // check below only covers a stored null value.
            IDownloadInformation download = DownloadInformations[stateId];
            if (download == null) throw new ApplicationException("Could not find the download.");
            download.CancelDownload = true;
        }

        /// <summary>
        /// Gets or sets a value indicating whether pre-allocation should be done.
        /// </summary>
        /// <value>
        /// <c>true</c> if pre-allocate file; otherwise, <c>false</c>.
        /// </value>
        public bool PreAllocateFile { get; set; }

        #endregion

        #region Private helper methods

        /// <summary>
        /// Cleanups the download.
        /// </summary>
        /// <param name="download">The download.</param>
        /// <param name="deleteFile">if set to <c>true</c> the downloaded file will be deleted.</param>
        private void CleanupDownload(IDownloadInformation download, bool deleteFile)
        {
            try
            {
                if (deleteFile)
                {
                    File.Delete(download.MediaFile.FullName);
                }

                // Only the first entry with a matching ItemId is removed; the break also prevents
                // changing the dictionary while it is being enumerated.
                foreach (var entry in DownloadInformations
                    .Where(entry => entry.Value.ItemId == download.ItemId))
                {
                    DownloadInformations.Remove(entry.Key);
                    break;
                }

                _downloadGuid = Guid.Empty;
                _deleteFileOnCleanup = false;
            }
            catch (Exception ex)
            {
                Logger.TraceErr(ex);
                throw new Exception(ex.Message, ex);
            }
        }

        /// <summary>
        /// Downloads the media file in background.
        /// </summary>
        /// <param name="data">The data.</param>
        private static void BackgroundDownloadThreadHandler(object data)
        {
            try
            {
                BufferingAction action = (BufferingAction)data;
                IDownloadInformation download = action.DownloadInformations[action._downloadGuid];

                // The byte trigger fires BufferingComplete once enough bytes are buffered, which
                // can happen before the download itself finishes.
                download.OnByteTrigger += (sender, e) =>
                {
                    if (action.BufferingComplete != null)
                    {
                        if (action.StreamingPort == int.MinValue)
                        {
                            action.BufferingComplete(action, new BufferingCompleteEventArgs(download.MediaFile));
                        }
                        else
                        {
                            action.BufferingComplete(action, new BufferingCompleteEventArgs(download.MediaFile, action.StreamingServerAddress, action.StreamingPort));
                        }
                    }
                };

                download.PreAllocateDownloadFile = action.PreAllocateFile;
                download.DefaultPreAllocationSizeInBytes = action.DefaultPreAllocationSizeInBytes;

                // Reading BufferSizeInBytes here triggers the lazy calculation, so the item must
                // already be registered under the current guid.
                download.Download(action.BufferSizeInBytes);
                // This blocks the thread until the download signals its event, which keeps the
                // handler above attached for the whole download.
                download.Event.WaitOne();
            }
            catch (Exception ex)
            {
                // Not rethrown: on this background thread an unhandled exception would terminate
                // the process. A failure of the download itself is reported through DownloadCompleted.
                Logger.TraceErr(ex);
            }
        }

        #endregion
    }
}
