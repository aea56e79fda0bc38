/*
 * Provides event-argument types for playback readiness and conversion stop, and a launcher that
 * performs no conversion at all. Starting hands the item's own playback URI straight to the
 * ready-for-playback callback, and stopping only records the state. It never raises the progress,
 * message or data callbacks, and it never reports an active conversion.
 */
using System;

using mireTec.DLNA.MediaReceiver.Models.LegacyEntities;

namespace mireTec.Shared.Conversion
{
    #region LaunchDlnaConversion Events

    public class LaunchDlnaReadyForPlaybackEventArgs : EventArgs
    {
        public object State
        {
            get; private set;
        }

        public string MediaPath
        {
            get;
            private set;
        }

        public LaunchDlnaReadyForPlaybackEventArgs(string mediaPath, object state)
        {
            this.MediaPath = mediaPath;
            this.State = state;
        }
    }

    public class LaunchDlnaStopConversionEventArgs : EventArgs
    {
        public object State
        {
            get;
            private set;
        }

        public bool Success
        {
            get;
            private set;
        }

        public LaunchDlnaStopConversionEventArgs(bool success, object state)
        {
            State = state;
            Success = success;
        }
    }

    #endregion

    #region LaunchDlnaDirectConversion
    public class LaunchDirectConversion : ILaunchDlnaConversion
    {
        /// <summary>
        /// Name is fixed to "Direct". The callback given here is invoked synchronously by
        /// StartConversion, so it must be non-null before any start.
        /// </summary>
        public LaunchDirectConversion(EventHandler<LaunchDlnaReadyForPlaybackEventArgs> onReadyForPlayback)
        {
            this.OnReadyForPlayback = onReadyForPlayback;
            this.Name = "Direct";
        }

        #region ILaunchDlnaConversion Members

        public object State
        {
            get;
            protected set;
        }

        public AVItem Item
        {
            get;
            set;
        }

        public string Name
        {
            get;
            set;
        }

        public string ErrorMessage
        {
            get;
            set;
        }

        public EventHandler<LaunchDlnaReadyForPlaybackEventArgs> OnReadyForPlayback
        {
            get;
            set;
        }

        public EventHandler<LaunchDlnaStopConversionEventArgs> OnConversionStopped
        {
            get;
            set;
        }

        public EventHandler<SystemUpdateProgressEventArgs> OnUpdateConversionProgress
        {
            get;
            set;
        }

        public EventHandler<SystemMessageBoxEventArgs> OnMessageBox
        {
            get;
            set;
        }

        public EventHandler<SystemGetDataEventArgs> OnDataAvailable
        {
            get;
            set;
        }

        /// <summary>
        /// Each start assigns a new random FileIdentifier even though no file is written. The item
        /// must have a non-null PlaybackUri, whose AbsoluteUri is passed on unchanged along with
        /// the state.
        /// </summary>
        public bool StartConversion(AVItem avItem, object state)
        {
            this.Item = avItem;
            this.State = state;
            this.FileIdentifier = Guid.NewGuid();

            this.OnReadyForPlayback(this, new LaunchDlnaReadyForPlaybackEventArgs(avItem.PlaybackUri.AbsoluteUri, state));

            return true;
        }

        /// <summary>
        /// The success argument is ignored and OnConversionStopped is not raised; only State is
        /// replaced.
        /// </summary>
        public bool StopConversion(bool success, object state)
        {
            this.State = state;

            return true;
        }

        /// <summary>
        /// Nothing to release, since no process or file is created.
        /// </summary>
        public void Cleanup()
        {
        }

        public TimeSpan PlaybackPosition
        {
            get;
            set;
        }

        public Guid FileIdentifier
        {
            get;
            set;
        }

        /// <summary>
        /// Always false, because playback is handed off directly and no conversion ever runs.
        /// </summary>
        public bool IsConversionActive
        {
            get
            {
                return false;
            }
        }
        #endregion
    }
    #endregion
}
