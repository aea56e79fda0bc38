using System;
using Microsoft.MediaCenter.UI;
using mireTec.DLNA.MediaReceiver.Models.LegacyEntities;
using mireTec.Shared;

namespace tubeCore.Code
{
    public class GalleryPage : FilteredContentPage
    {
        /// <summary>
        /// These fields are separate from the base class fields. The overrides below build and
        /// cache their own commands, and the constructor-created base commands are never returned.
        /// </summary>
        private Command _addToFavorites;
        private Command _enableImageDisplay;
        private Command _disableImageDisplay;
        private AVItemBase _item;
        private GalleryItemSize _itemSize;
        private Command _removeFromFavorites;
        private Command _addToDownloads;
        private bool _isDownloadable;
        private bool _isFavoritable;
        private Command _addToPlaylist;
        private Command _removeFromDownloads;

        public GalleryPage(IModelItemOwner owner) : base(owner)
        {
        }

        /// <summary>
        ///     Gets or sets the main item.
        /// </summary>
        /// <value>The main item.</value>
        public AVItemBase Item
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

        /// <summary>
        ///     Gets or sets the size of the item.
        /// </summary>
        /// <value>The size of the item.</value>
        public GalleryItemSize ItemSize
        {
            get { return _itemSize; }
            set
            {
                if (_itemSize != value)
                {
                    _itemSize = value;
                    NotifyPropertyChanged("ItemSize");
                }
            }
        }

        /// <summary>
        ///     Gets or sets the action to be invoked when a thumbnail is activated.
        /// </summary>
        /// <value>The playback thumbnail handler.</value>
        public EventHandler PlaybackThumbnailHandler { get; set; }

        /// <summary>
        ///     Gets or sets the selected item.
        /// </summary>
        /// <value>The selected item.</value>
        public ThumbnailCommand SelectedItem
        {
            // Throws InvalidCastException if SelectedObject holds anything other than a
            // ThumbnailCommand. Null gives null.
            get { return (ThumbnailCommand) SelectedObject; }
        }

        public override Boolean IsFavorite
        {
            // Computed from Item on every read. The setter discards the value and raises no
            // notification.
            get { return Item != null && Item.IsFavorite(); }
            set{}
        }

        public override bool IsImageDisplayDisabled
        {
            // Computed from Item on every read, as IsFavorite is.
            get { return Item != null && PathItem.IsImageDisplayDisabled(Item); }
            set { }
        }

        public override Command AddToDownloads
        {
            get
            {
                // Created on first read and then reused. The delegate reads Item when the command
                // is invoked, not when it is created, so it acts on whatever Item is current.
                return _addToDownloads ??
                       (_addToDownloads = new Command(this, Resources.DownloadQueue_Button_Add, delegate
                       {
                           Actions.AddToDownloadQueue(Item);
                       }));
            }
            // Assignments are ignored, so this getter always returns the lazily created command.
            set
            {
            }
        }

        public override Command RemoveFromDownloads
        {
            get
            {
                return _removeFromDownloads ??
                       (_removeFromDownloads = new Command(this, Resources.DownloadQueue_Button_Remove, delegate
                       {
                           Actions.RemoveFromDownloadQueue(Item);
                       }));
            }
            set
            {

            }
        }

        public override Boolean IsDownloadable
        {
            get { return _isDownloadable; }
            set
            {
                if (_isDownloadable != value)
                {
                    _isDownloadable = value;
                    // Notifies only on an actual change of value.
                    NotifyPropertyChanged("IsDownloadable");
                }
            }
        }

        public override Boolean IsFavoritable
        {
            get { return _isFavoritable; }
            set
            {
                if (_isFavoritable != value)
                {
                    _isFavoritable = value;
                    NotifyPropertyChanged("IsFavoritable");
                }
            }
        }

        /// <summary>
        ///     Gets or sets the command to add the <see cref="Item" /> to the favorites.
        /// </summary>
        /// <value>The command to add the <see cref="Item" /> to the favorites.</value>
        public override Command AddToFavorites
        {
            get
            {
                return _addToFavorites ??
                       (_addToFavorites = new Command(this, Resources.Favorites_Button_Add, delegate
                       {
                           Actions.AddToFavorites(Item);
                       }));
            }
            set
            {
                
            }
        }

        /// <summary>
        ///     Gets or sets the command to remove the <see cref="Item" /> from the favorites.
        /// </summary>
        /// <value>The command to remove the <see cref="Item" /> from the favorites.</value>
        public override Command RemoveFromFavorites
        {
            get
            {
                return _removeFromFavorites ?? (_removeFromFavorites = new Command(this, Resources.Favorites_Button_Remove, delegate
                {
                    Actions.RemoveFromFavorites(Item);
                }));
            }
            // Unlike the other command setters, this one keeps the assigned value. Assigning null
            // makes the next read create a new command.
            set { _removeFromFavorites = value; }
        }

        /// <summary>
        /// Gets or sets the AddToPlaylist
        /// </summary>
        public override Command AddToPlaylist
        {
            get
            {
                return _addToPlaylist ??
                       (_addToPlaylist = new Command(this, Resources.Playlist_Button_Add, delegate { Actions.AddToPlaylistProc(Item); }));
            }
            set
            {
                
            }
        }

        public override Command EnableImageDisplay
        {
            get
            {
                return _enableImageDisplay ??
                       (_enableImageDisplay = new Command(this, Resources.ImageDisplay_Button_Enable, delegate { Actions.EnableImageDisplay(Item); }));
            }
            set
            {
                
            }
        }

        public override Command DisableImageDisplay
        {
            get
            {
                return _disableImageDisplay ??
                       (_disableImageDisplay = new Command(this, Resources.ImageDisplay_Button_Disable, delegate { Actions.DisableImageDisplay(Item); }));
            }
            set
            {
                
            }
        }
    }
}
