/*
 * A bindable search result that is also a Command, holding display data and an arbitrary payload
 * for the UI. Each setter raises a change notification only when the value actually changes.
 * NotifyPropertyChanged moves that notification onto the Media Center application thread, so the
 * setters may be called from worker threads.
 */
using System;
using Microsoft.MediaCenter.UI;

namespace tubeCore.Code
{
    public class SearchResult : Command
    {
        private int _id;
        private Image _image;
        private string _metadata1;
        private string _metadata2;
        private float _progress;
        private string _type;
        private object _item;
        private bool _enabled;

        public SearchResult()
        {
        }

        public SearchResult(IModelItemOwner owner) : base(owner)
        {
        }

        /// <summary>
        /// Only this constructor sets Enabled to true; the other two leave it false.
        /// </summary>
        public SearchResult(int id)
        {
            _id = id;
            _enabled = true;
        }

        public bool Enabled
        {
            get { return _enabled; }
            set
            {
                if (_enabled != value)
                {
                    _enabled = value;
                    NotifyPropertyChanged("Enabled");
                }
            }
        }

        public Image Image
        {
            get { return _image; }
            set
            {
                if (_image != value)
                {
                    _image = value;
                    NotifyPropertyChanged("Image");
                }
            }
        }

        public string Type
        {
            get { return _type; }
            set
            {
                if (_type != value)
                {
                    _type = value;
                    NotifyPropertyChanged("Type");
                }
            }
        }

        public int Id
        {
            get { return _id; }
            set
            {
                if (_id != value)
                {
                    _id = value;
                    NotifyPropertyChanged("Id");
                }
            }
        }

        public string Metadata1
        {
            get { return _metadata1; }
            set
            {
                if (_metadata1 != value)
                {
                    _metadata1 = value;
                    NotifyPropertyChanged("Metadata1");
                }
            }
        }

        public string Metadata2
        {
            get { return _metadata2; }
            set
            {
                if (_metadata2 != value)
                {
                    _metadata2 = value;
                    NotifyPropertyChanged("Metadata2");
                }
            }
        }

        /// <summary>
        /// Clamps into 0..1 before comparing; e.g. 1.3 is stored as 1.0 and -0.2 as 0.0. A NaN
        /// passes both checks and, since NaN never equals itself, notifies on every set.
        /// </summary>
        public float DownloadProgress
        {
            get { return _progress; }
            set
            {
                if (value < 0.0)
                {
                    value = 0.0f;
                }

                if (value > 1.0)
                {
                    value = 1.0f;
                }

                if (_progress != value)
                {
                    _progress = value;
                    NotifyPropertyChanged("DownloadProgress");
                }
            }
        }

        /// <summary>
        /// The field is object, so the comparison is by reference; e.g. setting Item to 5 twice
        /// boxes two instances and notifies both times.
        /// </summary>
        public object Item
        {
            get { return _item; }
            set
            {
                if (_item != value)
                {
                    _item = value;
                    NotifyPropertyChanged("Item");
                }
            }
        }

        // Notify must be on the correct UI thread
        private void NotifyPropertyChanged(object val)
        {
            // The argument must be a string property name. The method takes object so that it fits
            // DeferredHandler and can post itself; the posted call then runs on the application
            // thread and takes the first branch.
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
