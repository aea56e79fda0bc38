using System;
using System.Collections;
using Microsoft.MediaCenter;
using Microsoft.MediaCenter.UI;
using mireTec.Shared;

namespace tubeCore.Code
{
    /// <summary>
    ///     Provides the base class for every page hosted within tubeCore that contains images and metadata, such as the main
    ///     menu, device contents, and collections.
    /// </summary>
    public class ContentPage : ModelItem, IFavoritable, IDownloadable, IPlaylistable, IDisableImageDisplay
    {
        private IList _content;
        private Command _addToFavorites;
        private Command _removeFromFavorites;
        private object _selectedObject;

        /// <summary>
        ///     Initializes a new instance of the <see cref="ContentPage" /> class.
        /// </summary>
        public ContentPage(IModelItemOwner owner) : base(owner)
        {
            // Subclasses can override the favorite command properties to supply commands with
            // handlers. Only the base getters return these two.
            _addToFavorites = new Command(this);
            _removeFromFavorites = new Command(this);
        }

        /// <summary>
        ///     Gets or sets the collection to be displayed within the <see cref="ContentPage" />.
        /// </summary>
        /// <value>The content to be displayed within the <see cref="ContentPage" />.</value>
        public IList Content
        {
            get { return _content; }
            set
            {
                // Notifies only when a different list reference is assigned. Changes inside the
                // same list raise nothing here.
                if (_content != value)
                {
                    _content = value;
                    NotifyPropertyChanged("Content");
                }
            }
        }

        /// <summary>
        ///     Gets or sets the object that the user has selected from the page.
        /// </summary>
        /// <value>The object that the user has selected from the page.</value>
        public object SelectedObject
        {
            get { return _selectedObject; }
            set
            {
                // Unlike Content, this notifies on every assignment, even when the same object is
                // assigned again.
                _selectedObject = value;
                NotifyPropertyChanged("SelectedObject");
            }
        }

        /// <summary>
        ///     Notifies the client application that a particular property on this instance has either been changed or is in the
        ///     process of being changed.
        /// </summary>
        /// <remarks>
        ///     The notification is raised on the application thread; calls from other threads are deferred to it.
        /// </remarks>
        protected void NotifyPropertyChanged(object val)
        {
            // The parameter is an object so this method can be passed to DeferredInvoke. A
            // non-string argument throws InvalidCastException here.
            var propertyName = (string)val;
            if (Microsoft.MediaCenter.UI.Application.IsApplicationThread)
            {
                FirePropertyChanged(propertyName);
            }
            else
            {
                // Re-enters this method on the application thread with the same property name,
                // after a delay of one tick. FirePropertyChanged therefore only runs on that
                // thread.
                Microsoft.MediaCenter.UI.Application.DeferredInvoke(
                    NotifyPropertyChanged, propertyName, new TimeSpan(1));
            }
        }

        /// <summary>
        /// Gets or sets the EnableImageDisplay
        /// </summary>
        public virtual Command EnableImageDisplay { get; set; }
        /// <summary>
        /// Gets or sets the DisableImageDisplay
        /// </summary>
        public virtual Command DisableImageDisplay { get; set; }
        /// <summary>
        /// Gets or sets the IsImageDisplayDisabled
        /// </summary>
        public virtual bool IsImageDisplayDisabled { get; set; }
        /// <summary>
        /// Gets or sets the IsImageDisableable
        /// </summary>
        public virtual bool IsImageDisableable { get; set; }

        /// <summary>
        /// Gets or sets the IsFavorite
        /// </summary>
        public virtual bool IsFavorite { get; set; }

        /// <summary>
        /// Gets or sets the IsInPlaylist
        /// </summary>
        public virtual bool IsInPlaylist { get; set; }

        /// <summary>
        /// Gets or sets the PlaylistName
        /// </summary>
        public virtual string PlaylistName { get; set; }

        /// <summary>
        /// Gets or sets the Path
        /// </summary>
        public virtual string Path { get; set; }

        /// <summary>
        /// Gets or sets the AddToDownloads
        /// </summary>
        public virtual Command AddToDownloads { get; set; }
        /// <summary>
        /// Gets or sets the RemoveFromDownloads
        /// </summary>
        public virtual Command RemoveFromDownloads { get; set; }

        /// <summary>
        /// Gets or sets the AddToPlaylist
        /// </summary>
        public virtual Command AddToPlaylist { get; set; }
        /// <summary>
        /// Gets or sets the RemoveFromPlaylist
        /// </summary>
        public virtual Command RemoveFromPlaylist { get; set; }

        /// <summary>
        /// Gets or sets the IsDownloadable
        /// </summary>
        public virtual bool IsDownloadable { get; set; }

        /// <summary>
        /// Gets or sets the IsDownloading
        /// </summary>
        public virtual bool IsDownloading { get; set; }

        /// <summary>
        /// Gets or sets the PercentComplete
        /// </summary>
        public virtual int PercentComplete { get; set; }

        /// <summary>
        /// Gets or sets the IsFavoritable
        /// </summary>
        public virtual bool IsFavoritable { get; set; }

        /// <summary>
        /// Gets or sets the IsPlaylistable
        /// </summary>
        public virtual bool IsPlaylistable { get; set; }

        /// <summary>
        /// Gets or sets the AddToFavorites
        /// </summary>
        public virtual Command AddToFavorites
        {
            // This getter returns the command created in the constructor unless a caller has
            // assigned another one.
            get { return _addToFavorites; }
            set { _addToFavorites = value; }
        }

        /// <summary>
        /// Gets or sets the RemoveFromFavorites
        /// </summary>
        public virtual Command RemoveFromFavorites
        {
            get { return _removeFromFavorites; }
            set { _removeFromFavorites = value; }
        }
    }
}
