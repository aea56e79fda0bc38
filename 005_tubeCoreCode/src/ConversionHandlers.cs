/*
 * Connects the media receiver to the Media Center UI: ViewHandler relays view requests as an
 * event, and LaunchBufferedConversion runs a single buffered playback. StartConversion first stops
 * any download still running, then subscribes to the shared buffering action's download, progress
 * and completion events, and starts buffering the item under a new FileIdentifier. Progress events
 * update the progress bar and feedback text. On completion the handlers are detached and, after a
 * 50 ms deferral, the stream URI or the local file path is passed to the OnReadyForPlayback
 * callback. Most of the state it touches, such as feedback text, the busy flag and the progress
 * bar, lives on Application.Current.
 */
using System;
using System.Globalization;
using System.IO;
using System.Threading;
using Microsoft.MediaCenter.UI;
using mireTec.DLNA.MediaReceiver.Controllers;
using mireTec.DLNA.MediaReceiver.Models;
using mireTec.DLNA.MediaReceiver.Models.EventArgs;
using mireTec.DLNA.MediaReceiver.Models.LegacyEntities;
using mireTec.Shared;
using mireTec.Shared.Conversion;

namespace tubeCore.Code
{
   /// <summary>
   /// Handles MediaCenter View Requests to launch pages
   /// </summary>
   internal class ViewHandler : IMediaReceiverView, IRequestView
   {
      #region IRequestView Members

      /// <summary>
      /// Allows receiver to request that a new view is presented that is different from the specified page name.
      /// </summary>
      public event EventHandler<RequestViewEventArgs> ViewRequested;

      /// <summary>
      /// Invokes a ViewRequested event
      /// </summary>
      /// <param name="e"></param>
      public void Invoke( RequestViewEventArgs e )
      {
         // Raises the event only when a subscriber exists; with none, the request is dropped
         // silently.
         if ( ViewRequested != null )
         {
            ViewRequested( this, e );
         }
      }

      #endregion
   }

   internal class LaunchBufferedConversion : ILaunchDlnaConversion
   {
      /// <summary>
      /// Set by the first StartConversion; any later call throws, so each instance handles one
      /// playback.
      /// </summary>
      private bool _usedBefore;

      /// <summary>
      /// Initializes a new instance of the LaunchBufferedConversion class.
      /// </summary>
      public LaunchBufferedConversion( EventHandler<LaunchDlnaReadyForPlaybackEventArgs> onReadyForPlayback )
      {
         OnReadyForPlayback = onReadyForPlayback;

         Name = "Buffered";
      }

      public object State { get; protected set; }

      #region Implementation of ILaunchDlnaConversion

      public string Name { get; set; }
      public string ErrorMessage { get; set; }
      public AVItem Item { get; set; }

      public EventHandler<LaunchDlnaReadyForPlaybackEventArgs> OnReadyForPlayback { get; set; }
      public EventHandler<LaunchDlnaStopConversionEventArgs> OnConversionStopped { get; set; }
      public EventHandler<SystemUpdateProgressEventArgs> OnUpdateConversionProgress { get; set; }
      public EventHandler<SystemMessageBoxEventArgs> OnMessageBox { get; set; }
      public EventHandler<SystemGetDataEventArgs> OnDataAvailable { get; set; }

      /// <summary>
      /// Start conversion from incoming AVItem.
      /// </summary>
      /// <param name="avItem">The item to be converted.</param>
      /// <param name="state"></param>
      public bool StartConversion( AVItem avItem, object state )
      {
         // State is stored before the single-use check, so even a rejected second call replaces it
         // before throwing.
         State = state;

         if ( _usedBefore )
         {
            throw new InvalidOperationException( "Playback can only be used once." );
         }

         _usedBefore = true;

         StartBufferedPlayback( avItem );

         // Returns true once buffering was requested, even if StartBufferedPlayback hit an error
         // or could not stop a previous download, because those paths report through message boxes
         // instead of the return value.
         return true;
      }

      /// <summary>
      /// Stop Conversion and Stream - this is called from several places potentially.
      /// </summary>
      /// <returns>true if the stop was successful, false otherwise.</returns>
      public bool StopConversion( bool success, object state )
      {
         State = state;

         // ErrorMessage becomes the message box text if the running download does not stop within
         // the wait in StopBuffering; the success argument is not read.
         return StopBuffering( ErrorMessage );
      }

      /// <summary>
      ///     Cleanup the buffering session and hide progress bar.
      /// </summary>
      public void Cleanup()
      {
         CleanupBuffering();
      }

      /// <summary>
      /// The current position of the video being played back.
      /// </summary>
      public TimeSpan PlaybackPosition { get; set; }

      public Guid FileIdentifier { get; set; }

      /// <summary>
      /// Reports false in every case, whether or not buffering is under way.
      /// </summary>
      public bool IsConversionActive
      {
         get
         {
            return false;
         }
      }

      #endregion        

      /// <summary>
      /// Starts buffering or conversion from the chosen video.
      /// </summary>
      private void StartBufferedPlayback( AVItem avItem )
      {
         Logger.Trace0("enter.");
         
         try
         {
            Logger.TraceInfo( "Starting buffering." );

            Application.Current.BufferingProgress.Type = "Initializing...";

            // A new identifier for each start, handed to StartBuffering along with the item.
            FileIdentifier = Guid.NewGuid();

            // A previous download must end first; if it cannot be stopped, no handlers are
            // attached, buffering does not start, and StopBuffering has already shown the given
            // message.
            if ( StopBuffering( "Failed to stop previous playback. Please try again." ) )
            {
               // Handlers are attached before StartBuffering is called, so events raised once
               // buffering begins reach this instance.
               EnableBuffering();

               Application.Current.FeedbackText
                  = string.Format( CultureInfo.CurrentCulture, "Waiting for buffering to start...");

               // Start buffering the selected video.
               Application.Current.Model.Actions.Buffering.StartBuffering( avItem, FileIdentifier, TimeSpan.FromSeconds( Application.Current.BufferingTimeInSeconds ) );
            }
         }
         catch ( IOException ioException )
         {
            // On failure, the event handlers are detached and the progress bar is hidden before
            // the error is logged and shown.
            CleanupBuffering();

            Logger.TraceErr( ioException );

            Application.Current.MessageBox( ioException.Message, Resources.MessageBox_Error_Caption, 5, true );

            Application.Current.FeedbackText
               = string.Format( CultureInfo.CurrentCulture, "Error: {0}", ioException.Message );
         }
         catch ( Exception ex )
         {
            // Same handling as the IOException branch, for any other exception.
            CleanupBuffering();

            Logger.TraceErr( ex );

            Application.Current.MessageBox( ex.Message, Resources.MessageBox_Error_Caption, 5, true );

            Application.Current.FeedbackText
               = string.Format( CultureInfo.CurrentCulture, "Error: {0}", ex.Message );
         }

         Logger.Trace0("exit.");
      }
      
      /// <summary>
      /// Enables buffering and download events.
      /// </summary>
      private void EnableBuffering()
      {
         Logger.Trace0("enter.");

         Logger.TraceInfo( "Enabling buffering events." );

         // Shows the progress bar; CleanupBuffering hides it again unless it is called with true.
         Application.Current.BufferingProgressVisible = true;

         Application.Current.Model.Actions.Buffering.DownloadAction.DownloadCompleted += OnDownloadCompleted;
         Application.Current.Model.Actions.Buffering.BufferingComplete += OnBufferingComplete;
         Application.Current.Model.Actions.Buffering.TriggerProgressChanged += OnTriggerProgressChanged;

         Logger.Trace0("exit.");
      }

      /// <summary>
      /// Unsubscribes to buffering and download events.
      /// </summary>
      private void CleanupBuffering( bool bufferingVisible = false)
      {
         // Detaches the three handlers that EnableBuffering attached and clears the busy flag;
         // bufferingVisible decides whether the progress bar stays on screen, and
         // OnBufferingComplete uses it to keep the finished bar shown.
         Logger.Trace0("enter.");

         // Get rid of the buffering progress bar.
         Logger.TraceInfo( "Disabling buffering events." );

         Application.Current.Model.Actions.Buffering.DownloadAction.DownloadCompleted -= OnDownloadCompleted;
         Application.Current.Model.Actions.Buffering.BufferingComplete -= OnBufferingComplete;
         Application.Current.Model.Actions.Buffering.TriggerProgressChanged -= OnTriggerProgressChanged;
         Application.Current.IsBusy = false;
         Application.Current.BufferingProgressVisible = bufferingVisible;

         Logger.Trace0("exit.");
      }

      /// <summary>
      /// Stops downloading of selected video being buffered.
      /// </summary>
      /// <returns>true if successful, false otherwise.</returns>
      private static bool StopBuffering( string errorMessage )
      {
         Logger.Trace0( "enter." );

         // Starts as success; only a download that outlasts the wait, or an exception, turns it
         // false.
         bool success = true;

         try
         {
            Application.Current.FeedbackText 
               = string.Format( CultureInfo.CurrentCulture, "Stopping previous playback..." );

            Logger.TraceInfo( Application.Current.FeedbackText );

            if ( Application.Current.Model.Actions.Buffering.IsDownloading )
            {
               Logger.TraceInfo( "Previous buffer is still downloading." );

               // Stop whatever is downloading.
               Application.Current.Model.Actions.Buffering.Stop();

               // wait 20 seconds for this to happen
               DateTime timeOfStop = DateTime.Now;
               Logger.TraceInfo( "Waiting for downloading to stop." );

               // Polls every 100 ms for up to 20 seconds and blocks the calling thread meanwhile;
               // for example, a download that stops after 1.25 s ends the loop after about 1.3 s.
               while ( Application.Current.Model.Actions.Buffering.IsDownloading &&
                  DateTime.Now - timeOfStop < TimeSpan.FromSeconds( 20 ) )
               {
                  Thread.Sleep( 100 );
               }
            }

            // Checked again after the loop, so this branch also covers a download still running
            // when the 20 seconds ran out.
            if ( Application.Current.Model.Actions.Buffering.IsDownloading )
            {
               Application.Current.FeedbackText
                  = string.Format( CultureInfo.CurrentCulture, "Failed to stop playback..." );

               Logger.TraceErr( Application.Current.FeedbackText );

               success = false;

               Application.Current.MessageBox(  errorMessage, string.Format( CultureInfo.CurrentCulture, "Error" ), 10, true);
            }
            else
            {
               Application.Current.FeedbackText 
                  = string.Format( CultureInfo.CurrentCulture, "Stopped previous playback.");

               Logger.TraceInfo( Application.Current.FeedbackText );
            }
         }
         catch (Exception ex)
         {
            success = false;

            Logger.TraceErr( ex );

            Application.Current.MessageBox( ex.Message, Resources.MessageBox_Error_Caption, 5, true );

            Application.Current.FeedbackText
               = string.Format( CultureInfo.CurrentCulture, "Error: {0}", ex.Message );
         
         }

         // Runs after both the success path and the error path, so the status texts set above are
         // cleared before the method returns.
         Application.Current.FeedbackText = string.Empty;

         Logger.Trace0( "exit." );

         return success;
      }

      protected bool BufferedPlayback { get; set; }

      /// <summary>
      /// Called when video is finished being copied to local file.
      /// </summary>
      private void OnDownloadCompleted( object sender,
                                        DownloadCompleteEventArgs args )
      {
         Logger.Trace0("enter.");

         // The log line reads "Download completed without error." or "Download completed with an
         // error." depending on args.Error.
         Logger.TraceInfo( "Download completed {0} error.", args.Error == null ? "without" : "with an" );

         if ( args.Error != null )
         {
            Logger.TraceErr( args.Error );

            Application.Current.MessageBox( args.Error.Message, Resources.MessageBox_Error_Caption, 5, true );

            Application.Current.FeedbackText
               = string.Format( CultureInfo.CurrentCulture, "Error: {0}.", args.Error.Message );
         }

         // Handlers are detached whether or not the download failed, and with no argument the
         // progress bar is hidden.
         CleanupBuffering();

         Logger.Trace0("exit.");
      }

      /// <summary>
      /// Called when the download progress changes during copying of chosen video to
      /// local file.
      /// </summary>
      private static void OnTriggerProgressChanged( object sender,
                                                    DownloadEventArgs args )
      {
         // For PercentComplete 45 this gives "Buffering 45% " and a bar value of 0.45, since the
         // bar takes a fraction from 0 to 1.
         string feedback = string.Format( CultureInfo.CurrentCulture, "Buffering {0}% ", args.PercentComplete );

         Logger.Trace0( feedback );

         Application.Current.BufferingProgress.Type = feedback;
         Application.Current.BufferingProgress.DownloadProgress = args.PercentComplete / 100.0f;

         Application.Current.FeedbackText = feedback;
      }

      /// <summary>
      /// Called when buffering of the video is complete 
      /// </summary>
      private void OnBufferingComplete( object sender,
                                        BufferingCompleteEventArgs e )
      {
         Application.Current.FeedbackText = string.Format( CultureInfo.CurrentCulture, "Buffering complete.");

         Logger.TraceInfo( Application.Current.FeedbackText );

         // Sets the bar to full, whatever the last progress event reported.
         Application.Current.BufferingProgress.DownloadProgress = 1.0F;
         Application.Current.BufferingProgress.Type = "Complete";

         // Passing true detaches the handlers but keeps the finished progress bar visible.
         CleanupBuffering( true );

         // wait a while before starting playback
         Microsoft.MediaCenter.UI.Application.DeferredInvoke( BufferingCompletePlayback, e, TimeSpan.FromMilliseconds( 50 ) );
      }

      private void BufferingCompletePlayback( object args )
      {
         Logger.Trace0( "enter." );

         // The deferred call delivers the completion arguments as a plain object, so they are cast
         // back here.
         var bufferingArgs = (BufferingCompleteEventArgs)args;

         Logger.TraceInfo( "Video {0} streamed.", Application.Current.StreamTheVideo ? "will be" : "will not be" );

         // StreamTheVideo chooses between the playback URI as an absolute URI string and the full
         // path of the buffered local file.
         string urlToPlay = Application.Current.StreamTheVideo
                             ? bufferingArgs.PlaybackUri.AbsoluteUri
                             : bufferingArgs.MediaFile.FullName;

         string feedback
            = string.Format( CultureInfo.CurrentCulture, "Queueing up playback: {0}", urlToPlay );

         Application.Current.FeedbackText = feedback;

         Logger.TraceInfo( feedback );

         // Play back the remote path if streamed, otherwise play back the local path.
         OnReadyForPlayback( this, new LaunchDlnaReadyForPlaybackEventArgs( urlToPlay, null ) );

         Logger.Trace0( "exit." );
      }

      /// <summary>
      /// Raises OnMessageBox only if a handler is set; the helpers below follow the same rule for
      /// their own callbacks.
      /// </summary>
      protected void MessageBox( string message, string title, int timeout, bool modal )
      {
         if ( OnMessageBox != null )
         {
            OnMessageBox( this, new SystemMessageBoxEventArgs( message, title, timeout, modal ) );
         }
      }

      protected void UpdateConversionProgress( string message )
      {
         if ( OnUpdateConversionProgress != null )
         {
            OnUpdateConversionProgress( this, new SystemUpdateProgressEventArgs( message ) );
         }
      }

      /// <summary>
      /// Like the one-argument form, but also passes visibility and a progress value; the event
      /// args take progress before visibility.
      /// </summary>
      protected void UpdateConversionProgress( string message, bool visible, float progress )
      {
         if ( OnUpdateConversionProgress != null )
         {
            OnUpdateConversionProgress( this, new SystemUpdateProgressEventArgs( message , progress, visible ));
         }
      }

      protected void DataAvailable( object data )
      {
         if ( OnDataAvailable != null )
         {
            OnDataAvailable( this, new SystemGetDataEventArgs( data ) );
         }
      }
   }
}
