/*
 * Starts downloads of AVItems, either on the caller's thread or on a new low-priority background
 * thread, and passes on the progress, trigger-progress and completion notifications that each
 * DownloadInformation reports back through its Action. Each asynchronous download is kept in
 * DownloadInformations under its userState, or under Guid.Empty when the userState is null.
 * DownloadCancelAsync finds a download by that same key, and the completion handler added in the
 * constructor removes it. Cancelling only sets a flag that the download loop checks before each
 * block.
 */
using System;
using System.Collections.Generic;
using System.Threading;

using mireTec.DLNA.MediaReceiver.Models.EventArgs;
using mireTec.DLNA.MediaReceiver.Models.Interfaces;
using mireTec.DLNA.MediaReceiver.Models.LegacyEntities;
using mireTec.Shared;


namespace mireTec.DLNA.MediaReceiver.Models
{
	internal class DownloadAction : IDownloadAction
	{
		public DownloadAction()
		{
			Logger.Trace0("enter.");

			this.DownloadInformations = new Dictionary<Object, IDownloadInformation>();
			// A completed download's entry is removed before other handlers run, so they can start the next one.
			this.DownloadCompleted += (sender, e) => this.DownloadInformations.Remove(e.UserState ?? Guid.Empty);

			Logger.Trace0("exit.");
		}


        #region Class Instance Properties

        /// <summary>
        /// Holds the most recently started download thread, and is overwritten by every
        /// DownloadAsync call.
        /// </summary>
        private Thread Thread
        {
            get;
            set;
        }

        /// <summary>
        /// Copied into each download that DownloadAsync starts; the synchronous Download does not
        /// read it.
        /// </summary>
        public bool PreAllocateFile
        {
            get;
            set;
        }

        /// <summary>
        /// Keys are the caller's userState, with Guid.Empty standing in for null, so two downloads
        /// cannot share a key.
        /// </summary>
        public Dictionary<object, IDownloadInformation> DownloadInformations
        {
            get;
            private set;
        }

        #endregion

        #region Public Events

        #region (ProgressChanged) Event Handling

        private EventHandler<DownloadEventArgs> onProgressChanged;
        public event EventHandler<DownloadEventArgs> ProgressChanged
        {
            add { lock (this) { onProgressChanged += value; } }
            remove { lock (this) { onProgressChanged -= value; } }
        }

        public void OnProgressChanged(DownloadEventArgs e)
        {
            // Copying the delegate into a local first means a handler removed between the null
            // check and the call cannot leave a null to invoke.
            EventHandler<DownloadEventArgs> handler = this.onProgressChanged;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        #endregion

        #region (TriggerProgressChanged) Event Handling

        private EventHandler<DownloadEventArgs> onTriggerProgressChanged;
        public event EventHandler<DownloadEventArgs> TriggerProgressChanged
        {
            add { lock (this) { onTriggerProgressChanged += value; } }
            remove { lock (this) { onTriggerProgressChanged -= value; } }
        }

        public void OnTriggerProgressChanged(DownloadEventArgs e)
        {
            EventHandler<DownloadEventArgs> handler = this.onTriggerProgressChanged;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        #endregion

        #region (DownloadCompleted) Event Handling

        private EventHandler<DownloadCompleteEventArgs> onComplete;
        /// <summary>
        /// Delegates run in subscription order, so the removal handler added in the constructor
        /// runs before any caller's handler.
        /// </summary>
        public event EventHandler<DownloadCompleteEventArgs> DownloadCompleted
        {
            add { lock (this) { onComplete += value; } }
            remove { lock (this) { onComplete -= value; } }
        }

        public void OnDownloadCompleted(DownloadCompleteEventArgs e)
        {
            EventHandler<DownloadCompleteEventArgs> handler = this.onComplete;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        #endregion

        #endregion

        #region Public Instance Methods


        /// <summary>
        /// Runs the whole download on the calling thread and returns when it ends. The download is
        /// never entered in DownloadInformations, so DownloadCancelAsync cannot reach it.
        /// </summary>
        public void Download(AVItem item, Guid baseFileNameGuid)
        {
            Logger.Trace0("enter.");

            DownloadInformation di = new DownloadInformation(item, baseFileNameGuid, null, this);

            di.Download();

            Logger.Trace0("exit.");
        }


        /// <summary>
        /// For example, a second call with a null userState while any entry exists is rejected, and
        /// a repeated non-null userState makes Dictionary.Add throw. In both cases the catch below
        /// rethrows the error as a plain Exception that carries the original as its inner
        /// exception.
        /// </summary>
        public void DownloadAsync(AVItem item, Guid baseFileNameGuid, Object userState)
        {
            Logger.Trace0("enter.");

            try
            {
                if (userState == null)
                {
                    if (this.DownloadInformations.Count > 0)
                    {
                        throw new InvalidOperationException("Download is already in progress. A userState of null is not supported for multiple downloads.");
                    }
                }


                DownloadInformation di = new DownloadInformation(item, baseFileNameGuid, userState, this);

                // Registered before the thread starts, so a cancel or a completion that comes at
                // once can already find the entry.
                this.DownloadInformations.Add(userState == null ? Guid.Empty : userState, di);
                di.PreAllocateDownloadFile = this.PreAllocateFile;

                this.Thread = new Thread(new ParameterizedThreadStart(BackgroundDownloadThreadHandler));
                
                // A background thread does not keep the process alive once the foreground threads
                // end.
                this.Thread.IsBackground = true;
                this.Thread.Priority = ThreadPriority.Lowest;
				this.Thread.Name = "Downloading (" + baseFileNameGuid.ToString() + ")";

                this.Thread.Start(di);
            }
            catch (Exception ex)
            {
                Logger.TraceErr(ex);
                throw new Exception(ex.Message, ex);
            }

            Logger.Trace0("exit.");
        }


        /// <summary>
        /// Returns as soon as the flag is set. The download stops before its next block read and
        /// then reports completion with cancelled set to true. An unknown key throws
        /// ApplicationException.
        /// </summary>
        public void DownloadCancelAsync(Object userState)
        {
            Logger.Trace0("enter.");

            Object downloadKey = userState == null ? Guid.Empty : userState;
            IDownloadInformation di;

            this.DownloadInformations.TryGetValue(downloadKey, out di);

            if (di == null)
            {
                throw new ApplicationException("Could not find the download.");
            }

            di.CancelDownload = true;
         
            Logger.Trace0("exit.");
        }

        #endregion

        #region Private Instance Methods

        
        private static void BackgroundDownloadThreadHandler(Object data)
        {
            IDownloadInformation di = (IDownloadInformation)data;

            try
            {
                Logger.Trace0("enter.");

                // Start downloading.
                di.Download();

                // Hold off terminating this thread while downloading.
                di.Event.WaitOne();
                
                Logger.Trace0("exit.");
            }
            catch (Exception ex)
            {
                // Reported as the download's completion, not rethrown: on this background thread an
                // unhandled exception would terminate the process.
                Logger.TraceErr(ex);
                // One case that reaches here is an ItemId of Guid.Empty, which Download rejects
                // before its own try block.
                di.Action.OnDownloadCompleted(new DownloadCompleteEventArgs(ex, false, di.UserState));
            }
        }


        #endregion

    }
}
