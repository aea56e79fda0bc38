using Microsoft.MediaCenter.UI;
using mireTec.DLNA.MediaReceiver.Models.LegacyEntities;
using mireTec.Shared;

namespace tubeCore.Code
{
    /// <summary>
    ///     Represents the main menu page.
    /// </summary>
    public class MainMenuPage : GalleryPage
    {
        private string _backgroundMessage;
        private bool _isInitialized;

        /// <summary>
        ///     Initializes a new instance of the <see cref="MainMenuPage" /> class.
        /// </summary>
        public MainMenuPage(IModelItemOwner owner) : base(owner)
        {
            // Starts with an empty data set owned by this page, so Content is never null here.
            Content = new ArrayListDataSet(this);
            ItemSize = GalleryItemSize.Small;
        }

        /// <summary>
        ///     Gets or sets the background message.
        /// </summary>
        /// <value>The background message.</value>
        public string BackgroundMessage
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

        /// <summary>
        ///     Gets or sets a value indicating whether this instance is initialized.
        /// </summary>
        /// <value><c>true</c> if this instance is initialized; otherwise, <c>false</c>.</value>
        public bool IsInitialized
        {
            get { return _isInitialized; }
            set
            {
                if (_isInitialized != value)
                {
                    _isInitialized = value;
                    // Unlike the other properties, this one calls OnPropertyChanged directly. It
                    // skips the application-thread check in NotifyPropertyChanged, so the
                    // notification is raised on the caller's thread.
                    OnPropertyChanged("IsInitialized");
                }
            }
        }
    }
}
