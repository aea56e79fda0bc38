/*
 * Builds the shared machinery for turning one DLNA media item into a local converted file and
 * tracking how much of it has been written. Initialize picks the file identifier and opens a
 * ConversionActivity reader under that identifier. RequestConversion either reuses an already
 * existing output file or hands off to the derived class's DVR-MS or WTV request. Derived
 * monitoring loops then poll GetDownloadedStatus for written bytes. Cleanup cancels and deletes
 * this job's output unless the instance is storage-only. Callers are notified through the settable
 * EventHandler properties rather than C# events.
 */
using System;
using System.IO;
using mireTec.DLNA.MediaReceiver.Models.LegacyEntities;

namespace mireTec.Shared.Conversion
{
    public abstract class LaunchMpeg2DvrmsBase : ILaunchDlnaConversion
    {
        /// <summary>
        /// Added to the item's size to give the content length sent with a conversion request; with
        /// 0, a 1,000,000-byte item is requested as 1,000,000.
        /// </summary>
        public static long ContentPadding
        {
            get { return 0; }
        }
        /// <summary>
        /// Timeouts are in seconds and bound how long a derived monitoring loop may go without
        /// progress in each state. The random FileIdentifier is kept when Initialize does not
        /// replace it, and Initialize restores it when a ".deleted" marker exists.
        /// </summary>
        protected LaunchMpeg2DvrmsBase(bool inGlobalNamespace)
        {
            ConversionResponseTimeoutSeconds = 60;
            ConversionFileCreationTimeoutSeconds = 60;
            ConversionBufferingTimeoutSeconds = 120;
            InGlobalNamespace = inGlobalNamespace;
            FileIdentifier = Guid.NewGuid();
        }
        /// <summary>
        /// Derived monitoring loops run while this is false; StopConversion sets it so a running
        /// loop exits on its next pass.
        /// </summary>
        protected bool Done { get; set; }
        protected double ConversionFileCreationTimeoutSeconds { get; set; }
        protected double ConversionBufferingTimeoutSeconds { get; set; }
        protected double ConversionResponseTimeoutSeconds { get; set; }
        public bool ForStorageOnly { get; set; }
        public EventHandler<LaunchDlnaReadyForPlaybackEventArgs> OnReadyForPlayback { get; set; }
        public bool InGlobalNamespace { get; set; }
        public ConversionActivity ConversionActivity { get; private set; }
        
        protected MessageConstants.ConversionRequestType ConversionRequestType { get; set; }
        /// <summary>
        /// Filled only when RequestConversion finds the output file already on disk;
        /// GetDownloadedStatus returns it in place of the live reader.
        /// </summary>
        private ConversionActivity CachedConversionActivity { get; set; }
        protected bool PlayingBackCachedFile { get; set; }
        public object State { get; protected set; }

        public string Name { get; set; }
        
        public string ErrorMessage { get; set; }
        public EventHandler<LaunchDlnaStopConversionEventArgs> OnConversionStopped { get; set; }
        
        public EventHandler<SystemUpdateProgressEventArgs> OnUpdateConversionProgress { get; set; }
        public EventHandler<SystemMessageBoxEventArgs> OnMessageBox { get; set; }
        public EventHandler<SystemGetDataEventArgs> OnDataAvailable { get; set; }
        public AVItem Item { get; set; }
        public TimeSpan PlaybackPosition { get; set; }
        /// <summary>
        /// Names the output file, the ConversionActivity reader and, in derived classes, the
        /// request, response and interrupt files. Changing it after Initialize separates the reader
        /// from the files.
        /// </summary>
        public Guid FileIdentifier { get; set; }
        public abstract bool StartConversion(AVItem avItem, object state);
        public abstract bool StopConversion(bool success, object state);
        public virtual bool IsConversionActive { get; protected internal set; }

        protected void DataAvailable(object data)
        {
            if (OnDataAvailable != null)
            {
                OnDataAvailable.Invoke(this, new SystemGetDataEventArgs(data));
            }
        }
        /// <summary>
        /// Maps the request type to the output file's extension; any type other than the three
        /// listed throws ApplicationException, which also makes GetPlaybackFile throw.
        /// </summary>
        protected string GetConversionExtension()
        {
            string result;
            switch (ConversionRequestType)
            {
                case MessageConstants.ConversionRequestType.Dvrms:
                    result = ".dvr-ms";
                    break;
                case MessageConstants.ConversionRequestType.Wmv:
                    result = ".wmv";
                    break;
                case MessageConstants.ConversionRequestType.Wtv:
                    result = ".wtv";
                    break;
                default:
                    throw new ApplicationException("Invalid ConversionRequestType");
            }
            return result;
        }
        /// <summary>
        /// Must run before RequestConversion or GetPlaybackFile, because it fixes FileIdentifier
        /// and therefore the output path. Storage-only instances keep their random identifier.
        /// </summary>
        protected void Initialize(AVItem item)
        {
            Item = item;

            if (!ForStorageOnly)
            {
                string resumePath;
                // Keeps the random identifier so it can be restored if this item's file is marked
                // deleted.
                var saveFileId = FileIdentifier;
                // Using the item's Guid gives a repeat request for the same item the same file
                // name, so RequestConversion can find and reuse the earlier output.
                FileIdentifier = item.Guid;
                
                // When resume data exists, its file name becomes the identifier so playback
                // continues on the file that the resume point refers to.
                var playbackState = Utility.GetPlaybackResumeData(item, out resumePath);
                if (playbackState != null)
                {
                    if (!string.IsNullOrEmpty(resumePath))
                    {
                        var fname = Path.GetFileNameWithoutExtension(resumePath);
                        if (!string.IsNullOrEmpty(fname))
                        {
                            // The stripped name is parsed as a Guid; for example
                            // "{0f8fad5b-d9cb-469f-a165-70867728950e}" becomes
                            // "0f8fad5bd9cb469fa16570867728950e", which the Guid constructor
                            // accepts.
                            FileIdentifier = new Guid(fname.Replace("-",string.Empty).Replace("{",string.Empty).Replace("}",string.Empty));
                        }
                    }
                }

                // A "<identifier>.deleted" file in the folder sends this item back to the fresh
                // random identifier, so the earlier output is not reused.
                var fileInfo = GetFileInfo(".deleted");
                
                if (fileInfo.Exists)
                {
                    FileIdentifier = saveFileId;
                }
            }

            // Both branches open the reader under the final identifier; the global-namespace
            // variant uses the three-argument overload.
            if (InGlobalNamespace)
            {
                ConversionActivity = ConversionActivity.CreateReader(FileIdentifier.ToString(), 4096, true);
            }
            else
            {
                ConversionActivity = ConversionActivity.CreateReader(FileIdentifier.ToString(), true);
            }
        }
        protected void MessageBox(string message, string title, int timeout, bool modal)
        {
            if (OnMessageBox != null)
            {
                OnMessageBox.Invoke(this, new SystemMessageBoxEventArgs(message, title, timeout, modal));
            }
        }
        /// <summary>
        /// An existing output file is treated as a finished conversion and no request is sent. A
        /// missing file leads to a DVR-MS or WTV request, and Wmv or any other type throws
        /// ApplicationException.
        /// </summary>
        protected void RequestConversion(string input, string output, long contentLength, string contentTitle)
        {
            var playbackFile = GetPlaybackFile();
            if (playbackFile.Exists)
            {
                PlayingBackCachedFile = true;
                var length = playbackFile.Length;
                // Reports the file's full length for each size figure, so a cached file counts as
                // completely downloaded from the first poll.
                CachedConversionActivity = new ConversionActivity(length, length, length, 100, playbackFile.FullName, playbackFile.FullName);
            }
            else
            {
                PlayingBackCachedFile = false;
                switch (ConversionRequestType)
                {
                    case MessageConstants.ConversionRequestType.Dvrms:
                        RequestConversionToDvrms(input, output, contentLength, contentTitle);
                        break;
                    case MessageConstants.ConversionRequestType.Wtv:
                        RequestConversionToWtv(input, output, contentLength, contentTitle);
                        break;
                    case MessageConstants.ConversionRequestType.Wmv:
                    default:
                        throw new ApplicationException("Invalid ConversionRequestType");
                }
            }
        }
        protected void UpdateConversionProgress(string message)
        {
            if (OnUpdateConversionProgress != null)
            {
                OnUpdateConversionProgress.Invoke(this, new SystemUpdateProgressEventArgs(message));
            }
        }
        protected void UpdateConversionProgress(string message, bool visible, float progress)
        {
            if (OnUpdateConversionProgress != null)
            {
                OnUpdateConversionProgress.Invoke(this, new SystemUpdateProgressEventArgs(message, progress, visible));
            }
        }
        /// <summary>
        /// Storage-only conversions are left on disk; for playback conversions this cancels and
        /// deletes the output file.
        /// </summary>
        public void Cleanup()
        {
            if (!ForStorageOnly)
            {
                CleanupConversion();
            }
        }
        protected abstract void RequestConversionCancellation(string output);
        protected abstract void RequestConversionToDvrms(string input, string output, long contentLength, string contentTitle);
        protected abstract void RequestConversionToWtv(string input, string output, long contentLength, string contentTitle);
        /// <summary>
        /// Asks the converter to cancel if the output exists, then deletes this job's file; the
        /// other files of the folder (other items' conversions) stay. An error while deleting is
        /// logged.
        /// </summary>
        private void CleanupConversion()
        {
            try
            {
                Logger.TraceInfo("Cleaning up conversion files...");
                var playbackFile = GetPlaybackFile();

                if (File.Exists(playbackFile.FullName))
                {
                    Logger.TraceInfo("Cleaning up {0}", playbackFile.FullName);
                    RequestConversionCancellation(playbackFile.FullName);
                }

                try
                {
                    var files = playbackFile.Directory.GetFiles(playbackFile.Name);
                    foreach (var file in files)
                    {
                        Logger.TraceInfo("Deleting {0}", file.FullName);
                        File.Delete(file.FullName);
                    }
                }
                catch (Exception ex)
                {
                    Logger.TraceErr(ex);
                }
            }
            catch (IOException ex)
            {
                // Only IOException is caught here; anything else, such as an invalid request type
                // from GetPlaybackFile, reaches the caller.
                Logger.TraceErr(ex);
            }
        }
        /// <summary>
        /// Callers read a null result as "nothing written yet" and use -1 bytes. The cached
        /// activity is returned without a refresh.
        /// </summary>
        public ConversionActivity GetDownloadedStatus()
        {
            if (PlayingBackCachedFile)
            {
                return CachedConversionActivity;
            }
            
            // The live reader has to refresh before its byte counts are current; a failed refresh
            // returns null instead of stale numbers.
            if (!ConversionActivity.Refresh())
            {
                return null;
            }

            return ConversionActivity;
        }
        public FileInfo GetPlaybackFile()
        {
            return GetFileInfo(GetConversionExtension());
        }
        
        /// <summary>
        /// Returns &lt;folder&gt;\&lt;identifier&gt;&lt;extension&gt;; for example, identifier
        /// 0f8fad5b-d9cb-469f-a165-70867728950e with ".wtv" gives
        /// "0f8fad5b-d9cb-469f-a165-70867728950e.wtv" in the storage folder or the temporary
        /// folder.
        /// </summary>
        private FileInfo GetFileInfo(string extension)
        {
            var folder = ForStorageOnly ? Utility.MediaStorageFolder : Utility.MediaTemporaryFolder;

            return new FileInfo(Path.Combine(folder.FullName, FileIdentifier + extension));
        }
        public override string ToString()
        {
            return Name;
        }

        /// <summary>
        /// States of the derived monitoring loops. In the shown code only the service variant
        /// passes through WaitingForFilePickup; the command-line variant goes straight from Begin
        /// to WaitingForConversionToBegin.
        /// </summary>
        protected enum eConversionState
        {
            Begin,
            WaitingForFilePickup,
            WaitingForConversionToBegin,
            WaitingForBufferingToComplete,
            ReadyForPlayback,
        }
    }
}
