/*
 * A Media Center command for one thumbnail tile that holds display data and an AVItemBase item.
 * When Item is assigned, a handler registered in the constructor converts the item's Icon into a
 * Media Center Image at once. It also subscribes to the item so the conversion runs again whenever
 * the item reports an "Image" change. Setters notify only on a real change. Every property except
 * Item sends its notification through NotifyPropertyChanged, which moves it to the application
 * thread. InvokeHandler runs the command's Invoke for callers.
 */
using System;
using System.Collections;
using Microsoft.MediaCenter.UI;
using mireTec.DLNA.MediaReceiver.Models.LegacyEntities;
using Image = Microsoft.MediaCenter.UI.Image;

namespace tubeCore.Code
{
    public class ThumbnailCommand : Command
    {
        Image _image = null;
        string _metadata = null;
        string _longDescription = null;
        AVItemBase _item = null;
        Image _decorator = null;
        /// <summary>
        /// Starts as an empty string rather than null.
        /// </summary>
        String _title = "";

        /// <summary>
        /// -1 means no id has been assigned yet.
        /// </summary>
        int _id = -1;

        IList _items = null;

        public ThumbnailCommand(IModelItemOwner owner) : base(owner)
        {
            // Reacts to this command's own "Item" notification. A new subscription is added to
            // each non-null item that gets assigned. Assigning null leaves Image as it was.
            PropertyChanged += (sender, property) =>
            {
                if (property == "Item")
                {
                    if (Item != null)
                    {
                        // The lambda reads the Item property when the event fires, so it acts on
                        // whichever item is current at that moment.
                        Item.PropertyChanged += (o, e) =>
                        {
                            if (e.PropertyName == "Image")
                            {
                                // The event name checked is "Image", but the value converted is
                                // Item.Icon. A null Icon leaves Image unchanged.
                                if (Item.Icon != null)
                                {
                                    Image = MediaCenterImage.GetMediaCenterCompatibleImage(Item.Icon);
                                }
                            }
                        };

                        // Converts an icon that is already present, so the thumbnail shows it
                        // without waiting for a change event.
                        if (Item.Icon != null)
                        {
                            Image = MediaCenterImage.GetMediaCenterCompatibleImage(Item.Icon);
                        }
                    }
                }
            };
        }

        public AVItemBase Item
        {
            get { return _item; }
            set
            {
                if (_item != value)
                {
                    _item = value;
                    // Raised through the base OnPropertyChanged directly, with no thread check.
                    // The constructor's handler picks it up.
                    OnPropertyChanged("Item");
                }
            }
        }



        public Image Decorator
        {
            get { return _decorator; }
            set
            {
                if (_decorator != value)
                {
                    _decorator = value;
                    NotifyPropertyChanged("Decorator");
                }
            }
        }
        public string Title
        {
            get { return _title; }
            set
            {
                if (_title != value)
                {
                    _title = value;
                    NotifyPropertyChanged("Title");
                }
            }
        }

        public Image Image
        {
            get { return _image; }
            set
            {
                // This is a reference comparison, so assigning the same Image object again raises
                // nothing.
                if (_image != value)
                {
                    _image = value;
                    NotifyPropertyChanged("Image");
                }
            }
        }

        public string Metadata
        {
            get { return _metadata; }
            set
            {
                if (_metadata != value)
                {
                    _metadata = value;
                    NotifyPropertyChanged("Metadata");
                }
            }
        }

        public string LongDescription
        {
            get { return _longDescription; }
            set
            {
                if (_longDescription != value)
                {
                    _longDescription = value;
                    NotifyPropertyChanged("LongDescription");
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

        public IList Items
        {
            get { return _items; }
            set
            {
                // Only replacing the list raises a notification. Adding or removing items in the
                // same list does not.
                if (_items != value)
                {
                    _items = value;
                    NotifyPropertyChanged("Items");
                }
            }
        }

        /// <summary>
        /// Public wrapper that runs the base command's Invoke.
        /// </summary>
        public void InvokeHandler() 
        {
            Invoke();
        }

        protected void NotifyPropertyChanged(object val)
        {
            var property = (string)val;

            // Same thread handling as StartupPage: either fire now, or queue this method on the
            // application thread with a one-tick delay.
            if (Microsoft.MediaCenter.UI.Application.IsApplicationThread)
                FirePropertyChanged(property);
            else
                Microsoft.MediaCenter.UI.Application.DeferredInvoke(NotifyPropertyChanged, property, new TimeSpan(1));
        }


        /// <summary>
        /// Has the same steps as the constructor's handler, written as a method with the sender and
        /// property-name signature of a PropertyChanged handler.
        /// </summary>
        private void OnThumbnailPropertyChanged(IPropertyObject sender, string property)
        {
            if (property == "Item")
            {
                if (Item != null)
                {
                    Item.PropertyChanged += (o, e) =>
                    {
                        if (e.PropertyName == "Image")
                        {
                            if (Item.Icon != null)
                            {
                                Image = MediaCenterImage.GetMediaCenterCompatibleImage(Item.Icon);
                            }
                        }
                    };

                    if (Item.Icon != null)
                    {
                        Image = MediaCenterImage.GetMediaCenterCompatibleImage(Item.Icon);
                    }
                }
            }
        }


    }
}
