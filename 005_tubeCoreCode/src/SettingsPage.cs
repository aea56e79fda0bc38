/*
 * Holds the settings screen's intro text and its list of settings as bindable properties. A change
 * notice is raised only when a value actually changes: by text for the intro, and by reference for
 * the list.
 */
using System;
using System.Collections;
using Microsoft.MediaCenter.UI;
using mireTec.Shared;

namespace tubeCore.Code
{
    public class SettingsPage : ModelItem
    {
        private string _introText;
        private IList _settings;

        public string IntroText
        {
            get { return _introText; }
            set
            {
                if (_introText != value)
                {
                    _introText = value;
                    NotifyPropertyChanged("IntroText");
                }
            }
        }

        public IList Settings
        {
            get { return _settings; }
            set
            {
                // Replacing the list with the same instance, or changing its contents in place,
                // raises no Settings notice.
                if (!ReferenceEquals(_settings, value))
                {
                    _settings = value;
                    NotifyPropertyChanged("Settings");
                }
            }
        }

        /// <summary>
        /// Off the UI thread, the notice is re-posted with a one-tick delay, so FirePropertyChanged
        /// always runs on the application thread. Other types in the assembly can call it.
        /// </summary>
        internal void NotifyPropertyChanged(object val)
        {
            var propertyName = (string)val;
            if (Microsoft.MediaCenter.UI.Application.IsApplicationThread)
            {
                FirePropertyChanged(propertyName);
            }
            else
            {
                Microsoft.MediaCenter.UI.Application.DeferredInvoke(NotifyPropertyChanged, propertyName, new TimeSpan(1));
            }
        }
    }
}
