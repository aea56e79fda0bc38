/*
 * A Media Center model item for a startup screen that carries a background message and a
 * loading-complete flag. Each setter raises a change notification only when the value really
 * changes. A notification raised off the application thread is queued to run on that thread.
 */
using System;
using Microsoft.MediaCenter.UI;


namespace tubeCore.Code
{
    public class StartupPage : ModelItem
    {
        private String _backgroundMessage;

        /// <summary>
        /// Starts false, so the first assignment of true raises a LoadingComplete notification.
        /// </summary>
        bool _loadingComplete = false;

        public StartupPage(String backgroundMessage)
        {
            BackgroundMessage = backgroundMessage;
        }
        public String BackgroundMessage
        {
            get { return _backgroundMessage; }
            set
            {
                if (_backgroundMessage != value)
                {
                    _backgroundMessage = value;
                    NotifyPropertyChanged("BackgroundMessage");
                }
            }
        }

        public bool LoadingComplete
        {
            get { return _loadingComplete; }
            set
            {
                if (_loadingComplete != value)
                {
                    _loadingComplete = value;
                    NotifyPropertyChanged("LoadingComplete");
                }
            }
        }

        /// <summary>
        /// The parameter is an object because the method also serves as the DeferredInvoke
        /// callback. Off the UI thread it queues itself; when the queued call runs on the
        /// application thread, FirePropertyChanged fires.
        /// </summary>
        protected void NotifyPropertyChanged(object val)
        {
            var property = (string)val;

            if (Microsoft.MediaCenter.UI.Application.IsApplicationThread)
                FirePropertyChanged(property);
            else
                Microsoft.MediaCenter.UI.Application.DeferredInvoke(NotifyPropertyChanged, property, new TimeSpan(1));
        }
    }
}
