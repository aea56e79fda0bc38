/*
 * A model behind a diagnostics page that checks a media server: one test reads its default page
 * over HTTP, and three others play a video file from it full screen. Status strings are bindable
 * properties whose notifications are moved onto the application thread. Playback state is followed
 * by subscribing once to the transport's PropertyChanged event, and each PlayState change is
 * copied into PlaybackStatus.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Net;
using Microsoft.MediaCenter;
using Microsoft.MediaCenter.UI;
using mireTec.Shared;

namespace tubeCore.Code
{
    public class TestingPage : ModelItem
    {
        private IList _content;
        private string _networkConnectionStatus;
        private string _playbackStatus;

        /// <summary>
        /// Chains to the other constructor with a fixed server address.
        /// </summary>
        public TestingPage()
            :this("http://192.168.0.32/")
        {
            
        }

        /// <summary>
        /// serverUrl must be an absolute URI or new Uri throws. File names are appended to it
        /// directly, so a base with a path needs a trailing slash.
        /// </summary>
        public TestingPage(string serverUrl)
        {
            Server = new Uri(serverUrl);
            PlaybackEventCaptured = false;
        }

        /// <summary>
        /// Guards CapturePlaybackEvent so the handler is attached at most once per instance.
        /// </summary>
        private bool PlaybackEventCaptured { get; set; }

        /// <summary>
        /// Reads the current PlayState when the event fires and stores its name as text; other
        /// property changes are ignored.
        /// </summary>
        private void TransportOnPropertyChanged(IPropertyObject sender, string property)
        {
            if (property == "PlayState")
            {
                PlaybackStatus = Application.Current.MediaCenterEnvironment.MediaExperience.Transport.PlayState.ToString();
            }
        }

        public IList Content
        {
            get { return _content; }
            set
            {
                if (_content != value)
                {
                    _content = value;
                    NotifyPropertyChanged("Content");
                }
            }
        }

        public string NetworkConnectionStatus
        {
            get { return _networkConnectionStatus; }
            set
            {
                if (_networkConnectionStatus != value)
                {
                    _networkConnectionStatus = value;
                    NotifyPropertyChanged("NetworkConnectionStatus");
                }
            }
        }

        public string PlaybackStatus
        {
            get { return _playbackStatus; }
            set
            {
                if (_playbackStatus != value)
                {
                    _playbackStatus = value;
                    NotifyPropertyChanged("PlaybackStatus");
                }
            }
        }

        private Uri Server { get; set; }

        /// <summary>
        /// Sets a begin status, then opens default.htm under Server and makes one Read of up to
        /// 1024 bytes. One or more bytes means success and zero means failed; any exception,
        /// including an HTTP error raised by WebClient, is logged and reported as the error status.
        /// </summary>
        public void NetworkConnectionTest()
        {
            var status = false;

            try
            {
                Logger.TraceInfo("Performing Network Connection test.");

                NetworkConnectionStatus = Resources.Testing_Status_Network_Begin;

                int count;
                using (var webclient = new WebClient())
                {
                    using (var stream = webclient.OpenRead(Server.AbsoluteUri + "default.htm"))
                    {
                        var buffer = new byte[1024];

                        Logger.TraceInfo("reading default page.");

                        // One Read is enough because only whether any data arrived matters, not
                        // the full page.
                        count = stream.Read(buffer, 0, 1024);
                    }
                }

                if (count > 0)
                {
                    Logger.TraceInfo("read {0} bytes.", count);
                    NetworkConnectionStatus = Resources.Testing_Status_Network_Success;
                    status = true;
                }

                if (status == true)
                {
                    NetworkConnectionStatus = Resources.Testing_Status_Network_Success;
                }
                else
                {
                    NetworkConnectionStatus = Resources.Testing_Status_Network_Failed;
                }
            }
            catch (Exception e)
            {
                Logger.TraceErr(e);
                NetworkConnectionStatus = Resources.Testing_Status_Network_Error;
            }
        }

        /// <summary>
        /// If subscribing throws, the flag stays false and the next Playback tries again.
        /// </summary>
        private void CapturePlaybackEvent()
        {
            if (PlaybackEventCaptured)
            {
                return;
            }

            try
            {
                Logger.TraceInfo("Capturing Transport.PropertyChanged");

                Application.Current.MediaCenterEnvironment.MediaExperience.Transport.PropertyChanged += TransportOnPropertyChanged;
                PlaybackEventCaptured = true;
            }
            catch (Exception e)
            {
                Logger.TraceErr(e);
            }
        }

        /// <summary>
        /// Goes full screen only when PlayMedia returns true; a false return leaves the current
        /// view as it is.
        /// </summary>
        private void Playback(string media)
        {
            CapturePlaybackEvent();

            if (Application.Current.MediaCenterEnvironment.PlayMedia(MediaType.Video, media, false))
            {
                Application.Current.MediaCenterEnvironment.MediaExperience.GoToFullScreen();
            }
        }

        /// <summary>
        /// The three video tests differ only in the file name. Each does nothing when
        /// MediaCenterEnvironment is null and logs any exception instead of throwing.
        /// </summary>
        public void WMV9VideoTest()
        {
            try
            {
                if (Application.Current.MediaCenterEnvironment != null)
                {
                    Logger.TraceInfo("Playing WMV9 test.");
                    // Server formats as its string form, so with a base ending in a slash the file
                    // name joins as a path segment.
                    string media = string.Format(CultureInfo.CurrentCulture, "{0}videotest9.wmv", Server);
                    Playback(media);
                }
            }
            catch (Exception e)
            {
                Logger.TraceErr(e);
            }
        }

        public void WMVVideoTest()
        {
            try
            {
                if (Application.Current.MediaCenterEnvironment != null)
                {
                    Logger.TraceInfo("Playing WMV8 test.");
                    string media = string.Format(CultureInfo.CurrentCulture, "{0}videotest.wmv", Server);
                    Playback(media);
                }
            }
            catch (Exception e)
            {
                Logger.TraceErr(e);
            }
        }

        public void MPEGVideoTest()
        {
            try
            {
                if (Application.Current.MediaCenterEnvironment != null)
                {
                    Logger.TraceInfo("Playing MPEG2 test.");

                    string media = string.Format(CultureInfo.CurrentCulture, "{0}videotest.mpg", Server);
                    Playback(media);
                }
            }
            catch (Exception e)
            {
                Logger.TraceErr(e);
            }
        }

        /// <summary>
        /// Same marshalling as in the other models, but protected, so subclasses can raise
        /// notifications through it.
        /// </summary>
        protected void NotifyPropertyChanged(object val)
        {
            var propertyName = (string)val;

            if (Microsoft.MediaCenter.UI.Application.IsApplicationThread)
            {
                // we're on the app thread (1), just notify.
                FirePropertyChanged(propertyName);
            }
            else
            {
                // put on the app thread.
                Microsoft.MediaCenter.UI.Application.DeferredInvoke(NotifyPropertyChanged, propertyName, TimeSpan.FromTicks(1));
            }
        }
    }
}
