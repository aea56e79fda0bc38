/*
 * Hosts the add-in's shared application model for a Media Center front end. It discovers DLNA
 * media servers and lists them as thumbnails on the main menu, and it moves between markup pages
 * by handing property dictionaries to the page session. It also tracks licensing, trial, update,
 * purchase, weather and clock state for binding. InitializeApplication must run first: it
 * configures the media server model, builds the commands, reads license settings and queues
 * background threads that rescan for devices, drop devices not seen for 45 seconds, tick the clock
 * and refresh the weather. Device events, deferred removals and property notifications are moved
 * onto the UI thread, and each change to the channel list happens under a lock on _channels.
 */
namespace tubeCore.Code
{
    #region Using Directives

    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Globalization;
    using System.IO;
    using System.Linq;
    using System.Net;
    using System.Reflection;
    using System.Security.Cryptography;
    using System.Security.Permissions;
    using System.Security.Principal;
    using System.Threading;

    using mireTec.DLNA.MediaReceiver;
    using mireTec.DLNA.MediaReceiver.Models;
    using mireTec.DLNA.MediaReceiver.Models.LegacyEntities;
    using mireTec.Services.Cloud;
    using mireTec.Services.Dto;
    using mireTec.Shared;
    using mireTec.Shared.LicenseManagement;
    using static mireTec.Shared.Utility;
    using Constants = mireTec.Shared.Constants;

    using Microsoft.MediaCenter;
    using Microsoft.MediaCenter.Hosting;
    using Microsoft.MediaCenter.UI;
    using Microsoft.Win32;

    using OpenSource.UPnP;
    using FileInfo = System.IO.FileInfo;
    using Task = System.Threading.Tasks.Task;
    using TaskFactory = System.Threading.Tasks.TaskFactory;

    #endregion

    public class Application : ModelItem
    {
        /// <summary>
        /// Discovered servers, one DLNA wrapper per device. The list object is also the lock
        /// guarding every add, remove and clear, and it is shared by the UI thread, the
        /// device-found handler and the stale-device thread.
        /// </summary>
        private readonly List<DLNA> _channels = new List<DLNA>();

        /// <summary>
        /// Next id to hand out in AddChannel. It only grows, even after ClearMediaServers, so a
        /// thumbnail id never points at a newer channel that reused an old number.
        /// </summary>
        private int _nextChannelId;

        /// <summary>
        /// A channel whose LastUpdated is older than this is removed by RemoveDevicesThreadHandler.
        /// The rescan runs every 30.3 seconds, so a device that answers each scan is refreshed well
        /// inside this window.
        /// </summary>
        private const double DlnaStaleDeviceTimeoutInSeconds = 45;

        private const int WeatherIconSize = 32;

        private ListDataSet _activeDownloads;

        private ListDataSet _activeFavorites;

        /// <summary>
        /// Loop flag for all four background threads. Once it is true, each loop exits after its
        /// current sleep; only the finalizer sets it.
        /// </summary>
        private bool _appDone;

        private bool _bufferingProgressVisible;

        private DLNA _currentChannel;

        private string _currentTime;

        private DownloadQueuePage _downloadsPage;

        private bool _enableFeedback;

        private DateTime _expirationDate;

        private FavoritesPage _favoritesPage;

        private string _feedbackText;

        private bool _isBusy;

        private bool _isFullVersion;

        private bool _isNotFullVersion;

        private bool _isPlaying;

        private AVItem _lastPlayedAvItem;

        private string _lastPlayedMediaPath;

        private string _licenseKey;

        private string _licenseName;

        private string _licenseStatus;

        private MainMenuPage _mainMenuPage;

        private bool _processingCreditCard;

        private string _purchaseMessage;

        private bool _purchaseSuccessful;

        private string _sendLogFileStatus;

        private bool _streamTheVideo;

        private string _updateStatus;

        private WeatherInfo _weatherInfo;

        private string _announcementText;

        /// <summary>
        /// Runs on a thread-pool thread from InitializeApplication, so the activities call never
        /// holds up start-up.
        /// </summary>
        private static void SayHello()
        {
            IMediaActivities mediaActivities = ActivitiesFactory.A<IMediaActivities>();
            mediaActivities.Hello();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Application"/> class.
        /// </summary>
        public Application()
        {
            // Publishes the newest instance through the static Current, which the web-service
            // callbacks and GetMetaDataString read instead of holding a reference of their own.
            Current = this;
        }

        /// <summary>
        /// Set by the host with the page session. The getter is private, so only this class
        /// navigates, and every navigation method quietly does nothing while it is null.
        /// </summary>
        internal FlexiblePageSession Session { private get; set; }

        /// <summary>
        /// The main menu page is created on first use with this instance as its owner. The same
        /// object is then reused, so its Content list keeps the channel thumbnails across visits.
        /// </summary>
        private MainMenuPage MainMenuPage => _mainMenuPage ?? (_mainMenuPage = new MainMenuPage(this));

        private DownloadQueuePage DownloadsPage => _downloadsPage ?? (_downloadsPage = new DownloadQueuePage(this));

        private FavoritesPage FavoritesPage => _favoritesPage ?? (_favoritesPage = new FavoritesPage(this));

        /// <summary>
        /// The UI binds to this flag. UpdateLicenseStatus sets it true for both Licensed and Trial.
        /// </summary>
        public bool IsFullVersion
        {
            get
            {
                return _isFullVersion;
            }

            set
            {
                if (_isFullVersion != value)
                {
                    _isFullVersion = value;
                    NotifyPropertyChanged("IsFullVersion");
                }
            }
        }

        /// <summary>
        /// This flag is not the inverse of IsFullVersion: it is true for every status except
        /// Licensed, so during a trial both flags are true at once.
        /// </summary>
        public bool IsNotFullVersion
        {
            get
            {
                return _isNotFullVersion;
            }

            set
            {
                if (_isNotFullVersion != value)
                {
                    _isNotFullVersion = value;
                    NotifyPropertyChanged("IsNotFullVersion");
                }
            }
        }

        /// <summary>
        /// The weather thread updates the fields of this single instance in place, so a change
        /// notification for this property fires only when the object itself is replaced.
        /// </summary>
        public WeatherInfo WeatherInfo
        {
            get
            {
                return _weatherInfo;
            }

            set
            {
                if (!ReferenceEquals(_weatherInfo, value))
                {
                    _weatherInfo = value;
                    NotifyPropertyChanged("WeatherInfo");
                }
            }
        }

        public string CurrentTime
        {
            get
            {
                return _currentTime;
            }

            set
            {
                if (_currentTime != value)
                {
                    _currentTime = value;
                    NotifyPropertyChanged("CurrentTime");
                }
            }
        }

        /// <summary>
        /// Each read adds five named placeholder channels through AddChannel, so reading it twice
        /// gives ten thumbnails with new ids. It then returns the shared main menu page.
        /// </summary>
        public MainMenuPage MockMainMenu
        {
            get
            {
                AddChannel(new DLNA("My Stuff"));
                AddChannel(new DLNA("Play On (ROMANS*)"));
                AddChannel(new DLNA("TVersity"));
                AddChannel(new DLNA("iTunes"));
                AddChannel(new DLNA("Window Media Player"));

                return MainMenuPage;
            }
        }

        public CreditCardInformation CreditCardInfo { get; set; }

        public CreditCardFormErrors CreditCardFormErr { get; set; }

        private Thread AddDevicesThread { get; set; }

        private Thread RemoveDevicesThread { get; set; }

        public string LastPlayedMediaPath
        {
            get
            {
                return _lastPlayedMediaPath;
            }

            set
            {
                if (_lastPlayedMediaPath != value)
                {
                    _lastPlayedMediaPath = value;
                    NotifyPropertyChanged("LastPlayedMediaPath");
                }
            }
        }

        /// <summary>
        /// The channel the user is working in. GoBackFromDetailsPage stops playback on it, so it
        /// must be set whenever IsPlaying can be true.
        /// </summary>
        internal DLNA CurrentChannel
        {
            get
            {
                return _currentChannel;
            }

            set
            {
                if (!ReferenceEquals(_currentChannel, value))
                {
                    _currentChannel = value;
                    NotifyPropertyChanged("CurrentChannel");
                }
            }
        }

        public AVItem LastPlayedAVItem
        {
            get
            {
                return _lastPlayedAvItem;
            }

            set
            {
                // Uses Equals rather than a reference check, so replacing the item with an equal
                // one raises no notification.
                if (!Equals(_lastPlayedAvItem, value))
                {
                    _lastPlayedAvItem = value;
                    NotifyPropertyChanged("LastPlayedAVItem");
                }
            }
        }

        public bool IsPlaying
        {
            get
            {
                return _isPlaying;
            }

            set
            {
                if (_isPlaying != value)
                {
                    _isPlaying = value;
                    NotifyPropertyChanged("IsPlaying");
                }
            }
        }

        public bool StreamTheVideo
        {
            get
            {
                return _streamTheVideo;
            }

            private set
            {
                if (_streamTheVideo != value)
                {
                    _streamTheVideo = value;
                    NotifyPropertyChanged("StreamTheVideo");
                }
            }
        }

        public string VersionInfo { get; set; }

        public Version Version { get; private set; }

        /// <summary>
        /// When EnableFeedback is false, any new value is stored as an empty string. The comparison
        /// is made against the incoming value, so the notification still fires even if the stored
        /// text was already empty.
        /// </summary>
        public string FeedbackText
        {
            get
            {
                return _feedbackText;
            }

            set
            {
                if (_feedbackText != value)
                {
                    _feedbackText = EnableFeedback ? value : string.Empty;
                    NotifyPropertyChanged("FeedbackText");
                }
            }
        }

        public string LicenseStatus
        {
            get
            {
                return _licenseStatus;
            }

            set
            {
                if (_licenseStatus != value)
                {
                    _licenseStatus = value;
                    NotifyPropertyChanged("LicenseStatus");
                }
            }
        }

        public string LicenseName
        {
            get
            {
                return _licenseName;
            }

            set
            {
                if (_licenseName != value)
                {
                    _licenseName = value;
                    NotifyPropertyChanged("LicenseName");
                }
            }
        }

        public string LicenseKey
        {
            get
            {
                return _licenseKey;
            }

            set
            {
                if (_licenseKey != value)
                {
                    _licenseKey = value;
                    NotifyPropertyChanged("LicenseKey");
                }
            }
        }

        public string UpdateStatus
        {
            get
            {
                return _updateStatus;
            }

            set
            {
                if (_updateStatus != value)
                {
                    _updateStatus = value;
                    NotifyPropertyChanged("UpdateStatus");
                }
            }
        }

        public string SendLogFileStatus
        {
            get
            {
                return _sendLogFileStatus;
            }

            set
            {
                if (_sendLogFileStatus != value)
                {
                    _sendLogFileStatus = value;
                    NotifyPropertyChanged("SendLogFileStatus");
                }
            }
        }

        /// <summary>
        /// Re-evaluates the license on every read through UpdateLicenseStatus, which also rewrites
        /// LicenseName, LicenseKey, LicenseStatus and both version flags. The text is empty only
        /// when the status is Licensed. For example, an expiry date three days after today gives
        /// TotalDays 3 and the ending-soon text; a date of today or earlier gives the expired text.
        /// </summary>
        public string TrialWillExpireIn
        {
            get
            {
                string description = string.Empty;
                eLicenseStatus status = UpdateLicenseStatus();

                if (status != eLicenseStatus.Licensed)
                {
                    // Both dates are cut to midnight, so the difference is a whole number of days
                    // and the time of day never gives a fractional count.
                    TimeSpan trialRemaining = (LicenseManager.Instance.GetLocalTrialData().ExpirationDate.Date - DateTime.Now.Date);
                    description = trialRemaining.TotalDays > 0 ? string.Format(Resources.License_Trial_Ending_Soon, trialRemaining.TotalDays) : string.Format(Resources.License_Trial_Expired);
                }

                return description;
            }
        }

        public bool EnableFeedback
        {
            get
            {
                return _enableFeedback;
            }

            set
            {
                if (_enableFeedback != value)
                {
                    _enableFeedback = value;
                    NotifyPropertyChanged("EnableFeedback");
                }
            }
        }

        public string AnnouncementText
        {
            get
            {
                return _announcementText;
            }

            private set
            {
                if (_announcementText != value)
                {
                    _announcementText = value;
                    NotifyPropertyChanged("AnnouncementText");
                }
            }
        }

        public MediaServerModel Model { get; set; }

        public Command BuyNowCommand { get; private set; }

        public Command SettingsCommand { get; private set; }

        public Command LicensingCommand { get; private set; }

        public Command ScanCommand { get; private set; }

        public Command GoHomeCommand { get; private set; }

        public Command FavoritesCommand { get; private set; }

        public Command DownloadQueueCommand { get; private set; }

        public Command PurchaseCommand { get; private set; }

        public bool PlaybackStartedHere { get; set; }

        public bool InBeta { get; set; }

        public bool ChannelHasBeenChosenBefore { get; set; }

        public AddInHost Host { get; internal set; }

        public bool IsExtender { get; private set; }

        public SearchResult BufferingProgress { get; set; }

        public uint BufferingTimeInSeconds { get; set; }

        public bool BufferingProgressVisible
        {
            get
            {
                return _bufferingProgressVisible;
            }

            set
            {
                if (_bufferingProgressVisible != value)
                {
                    _bufferingProgressVisible = value;
                    NotifyPropertyChanged("BufferingProgressVisible");
                }
            }
        }

        public DateTime ExpirationDate
        {
            get
            {
                return _expirationDate;
            }

            set
            {
                if (_expirationDate != value)
                {
                    _expirationDate = value;
                    NotifyPropertyChanged("ExpirationDate");
                }
            }
        }

        /// <summary>
        /// Holds the last Application built by the constructor.
        /// </summary>
        public static Application Current { get; private set;}

        /// <summary>
        /// Null until the host is assigned, so callers such as MessageBox check for it before
        /// opening a dialog.
        /// </summary>
        public MediaCenterEnvironment MediaCenterEnvironment
        {
            get
            {
                return Host != null ? Host.MediaCenterEnvironment : null;
            }
        }

        /// <summary>
        /// Download and favourite lists are created lazily with the main menu page as their owner,
        /// so they are bound to that page's lifetime.
        /// </summary>
        public ListDataSet ActiveDownloads => _activeDownloads ?? (_activeDownloads = new ArrayListDataSet(MainMenuPage));

        public ListDataSet ActiveFavorites => _activeFavorites ?? (_activeFavorites = new ArrayListDataSet(MainMenuPage));

        /// <summary>
        /// Each read calls GetDialogIconImagePath again, which checks the disk and may rewrite the
        /// icon file.
        /// </summary>
        public static string DialogIconImagePath => GetDialogIconImagePath();

        public bool IsBusy
        {
            get
            {
                return _isBusy;
            }

            set
            {
                if (_isBusy != value)
                {
                    _isBusy = value;
                    NotifyPropertyChanged("IsBusy");
                }
            }
        }

        public string PurchaseMessage
        {
            get
            {
                return _purchaseMessage;
            }

            set
            {
                if (_purchaseMessage != value)
                {
                    _purchaseMessage = value;
                    NotifyPropertyChanged("PurchaseMessage");
                }
            }
        }

        public bool PurchaseSuccessful
        {
            get
            {
                return _purchaseSuccessful;
            }

            set
            {
                if (_purchaseSuccessful != value)
                {
                    _purchaseSuccessful = value;
                    NotifyPropertyChanged("PurchaseSuccessful");
                }
            }
        }

        public bool ProcessingCreditCard
        {
            get
            {
                return _processingCreditCard;
            }

            set
            {
                if (_processingCreditCard != value)
                {
                    _processingCreditCard = value;
                    NotifyPropertyChanged("ProcessingCreditCard");
                }
            }
        }

        private Thread UpdateWeatherThread { get; set; }

        private string ZipCode { get; set; }

        protected Thread UpdateCurrentTimeThread { get; set; }

        /// <summary>
        /// The fixed product name sent to the web service for updates, prices and product keys. It
        /// also selects which embedded key list Stash decrypts.
        /// </summary>
        public static string ProductName
        {
            get { return "tubeCoreV2"; }
        }

        /// <summary>
        /// Activates the license.
        /// </summary>
        public void ActivateLicense(string userName, string licenseKey)
        {
            // A valid key switches the stored license over and returns the user to the menu; a
            // wrong key only shows the invalid message. In both cases UpdateLicenseStatus then
            // refreshes the bound license fields, and any exception sets the status text to
            // unknown.
            try
            {
                // Generate what the license key should be for this user...
                string generatedKey = GenerateLicenseKey(userName);

                // Normalises the typed key: it is upper-cased and dashes and spaces are removed,
                // so "abcd-ef 12" becomes "ABCDEF12". This normalised form is what gets saved.
                string importedKey = licenseKey.ToUpper(CultureInfo.CurrentCulture).Replace("-", "").Replace(" ", "");

                // The generated key is compared with its dashes removed, so formatting differences
                // between the displayed key and the typed key do not matter. An empty generated
                // key never matches.
                if (!string.IsNullOrEmpty(generatedKey) && generatedKey.Replace("-", "") == importedKey)
                {
                    // This user name takes a separate path. It does not save a license; it resets
                    // the first-run data to now, and the registry marker written here lets it
                    // succeed only once per user registry key.
                    if (userName == "License Extended")
                    {
                        var isExtended = UserRegistryKey.GetValue("DVR Driver");
                        if (isExtended == null)
                        {
                            UserRegistryKey.SetValue("DVR Driver", "D3F0222A-31D0-4fc1-A1F1-9C5A0C3E534A");
                            LicenseManager.InitializeFirstRunData(DateTime.Now);
                            MessageBox(Resources.License_Extended, Resources.ThankYou, 30);
                            GoToMenu();
                        }
                        else
                        {
                            MessageBox(Resources.License_Invalid, Resources.Caption, 15);
                        }
                    }
                    else
                    {
                        // Save the license...
                        LicenseManager.Instance.GetLicense().LicenseName = userName;
                        LicenseManager.Instance.GetLicense().LicenseEmail = string.Empty;
                        LicenseManager.Instance.GetLicense().LicenseKey = importedKey;
                        LicenseManager.Save();

                        // Provide confirmation and send the user back to the menu...
                        MessageBox(Resources.License_Activated, Resources.ThankYou, 30);
                        GoToMenu();
                    }
                }
                else
                {
                    MessageBox(Resources.License_Invalid, Resources.Caption, 15);
                }

                UpdateLicenseStatus();
            }
            catch (Exception e)
            {
                LicenseStatus = Resources.License_Status_Unknown;
                Logger.TraceErr(e);
            }
        }

        public void CheckForUpdate()
        {
            // The client reports progress through events, and the progress text becomes
            // UpdateStatus. The completion handler disposes the client, so it must not be wrapped
            // in a using block here.
            GeneralClient webservice = GeneralClient.NewClient();

            webservice.OnCheckForUpdateProgress += (sender, args) =>
                {
                    Current.UpdateStatus = args.Message;
                };

            webservice.OnCheckForUpdateProgressCompleted += (sender, args) =>
                {
                    webservice.Dispose();
                };

            webservice.OnMessageBox += (o, args) =>
                {
                    Current.MessageBox(args.Message, args.Title, args.Timeout, args.Modal);
                };

            webservice.CheckForUpdate(ProductName, Version);
        }

        public void SendLogFile()
        {
            // Progress and completion messages both go to SendLogFileStatus. The client is
            // disposed only when the upload-completed event fires.
            GeneralClient webservice = GeneralClient.NewClient();

            webservice.OnLogUploadProgressCompleted += (sender, args) =>
                {
                    Current.SendLogFileStatus = args.Message;
                    webservice.Dispose();
                };

            webservice.OnLogUploadProgress += (sender, args) =>
                {
                    Current.SendLogFileStatus = args.Message;
                };

            webservice.OnMessageBox += (o, args) =>
                {
                    Current.MessageBox(args.Message, args.Title, args.Timeout, args.Modal);
                };

            webservice.SendLogFile();
        }

        /// <summary>
        /// Payment runs on a background thread so the UI stays responsive. The "Please wait..."
        /// page shows at once, and the worker later replaces it with its own outcome page.
        /// </summary>
        public void ExecutePurchase()
        {
            Logger.TraceInfo("ExecutePurchase");

            var thread = new Thread(CreditCardProcessingThreadHandler) {IsBackground = true};
            thread.Start();

            GoToPurchaseOutcomePage("Please wait...");
        }

        /// <summary>
        /// Returns null when no channel has that id, for example after its thumbnail was removed as
        /// stale.
        /// </summary>
        public DLNA GetChannelFromId(int id)
        {
            DLNA channel;

            lock (_channels)
            {
                channel = _channels.Find(exp => exp.Id == id);
            }
            return channel;
        }

        public MediaExperience GetMediaExperience()
        {
            // The host's MediaExperience can be null right after start-up. This method tries three
            // times: directly, again after a 200 ms pause, and finally after reflection resets a
            // private flag.
            MediaExperience mediaExperience = AddInHost.Current.MediaCenterEnvironment.MediaExperience;

            if (mediaExperience == null)
            {
                // if it's meant to be, a brief sleep will allow the MediaExperience to initialize
                Thread.Sleep(200);
                mediaExperience = AddInHost.Current.MediaCenterEnvironment.MediaExperience;

                if (mediaExperience == null)
                {
                    try
                    {
                        // When the environment type has a private instance field named
                        // _checkedMediaExperience, it is set to false before the property is read
                        // once more. Any reflection failure is logged and null is returned.
                        FieldInfo checkExperience = AddInHost.Current.MediaCenterEnvironment.GetType().GetField("_checkedMediaExperience",
                            BindingFlags.NonPublic | BindingFlags.Instance);

                        if (checkExperience != null)
                        {
                            checkExperience.SetValue(AddInHost.Current.MediaCenterEnvironment, false);
                            mediaExperience = AddInHost.Current.MediaCenterEnvironment.MediaExperience;
                        }
                    }
                    catch (Exception e)
                    {
                        Logger.TraceErr("AddInHost.Current.MediaCenterEnvironment.MediaExperience is null", e);
                    }
                }
            }
            return mediaExperience;
        }

        public void GoBack()
        {
            Logger.TraceInfo("GoTo call");

            if (Session == null)
            {
                return;
            }
            Session.BackPage();
        }

        public void GoBackFromDetailsPage()
        {
            Logger.TraceInfo("GoTo call");

            if (Session == null)
            {
                return;
            }

            // While a video plays, a Yes/No dialog decides the outcome. Yes stops playback on
            // CurrentChannel and then goes back; No keeps the user on the details page.
            bool goBack = true;
            if (IsPlaying)
            {
                if (MediaCenterEnvironment.Dialog("Leaving this page will stop the video playback. Do you want to do this?", "Video is playing",
                    new[] { DialogButtons.Yes, DialogButtons.No }, Int32.MaxValue, true, DialogIconImagePath,
                     result => { }) == DialogResult.Yes)
                {
                    CurrentChannel.StopPlayback();
                }
                else
                {
                    goBack = false;
                }
            }

            if (goBack)
            {
                Session.BackPage();
            }
        }

        public void GoToAVItemGallery(GalleryPage page)
        {
            Logger.TraceInfo("GoTo GoToAVItemGallery {0}", page.Description);

            if (page == null)
            {
                throw new ArgumentNullException("page", "Must specify the model for the gallery page");
            }

            if (Session == null)
            {
                return;
            }

            // Compared with GoToGallery, this gallery hides labels, shows descriptions and uses
            // large items, which suits media item listings.
            var properties = new Dictionary<string, object>();
            properties["Page"] = page;
            properties["Application"] = this;
            properties["ShowLabel"] = false;
            properties["ShowDescription"] = true;
            properties["DefaultItemSize"] = "Large";

            // Downloading is offered only when the page has an item and its device is not one that
            // PlayOn.IsPlayOnDevice recognises. The ForceWatchLater registry setting overrides
            // that check.
            page.IsDownloadable = page.Item != null &&
                (!PlayOn.IsPlayOnDevice(page.Item.Device) || tubeCoreRegistry.ForceWatchLater);

            Session.GoToPage("resx://tubeCore/tubeCore.Resources/GalleryPage", properties);
        }

        public void GoToConfirmPurchasePage()
        {
            Logger.TraceInfo("GoToConfirmPurchasePage");

            if (Session == null)
            {
                return;
            }

            // The confirmation page opens only when validation passes. On errors GoToPurchasePage
            // builds a fresh CreditCardInformation, so the form reopens empty, while the error
            // flags set in CreditCardFormErr are kept.
            if (!CreditCardPage1HasErrors())
            {
                // Card fields are passed one by one as page properties, so the confirmation markup
                // shows the values as they were when validation passed.
                var properties = new Dictionary<string, object>();
                properties["Application"] = this;
                properties["purchaseAmount"] = CreditCardInfo.PurchaseAmount;
                properties["cardType"] = CreditCardInfo.CardType;
                properties["cardNumber"] = CreditCardInfo.CardNumber;
                properties["expMonth"] = CreditCardInfo.ExpMonth;
                properties["expYear"] = CreditCardInfo.ExpYear;
                properties["cvv2"] = CreditCardInfo.CVV2;
                properties["firstName"] = CreditCardInfo.FirstName;
                properties["lastName"] = CreditCardInfo.LastName;
                properties["street1"] = CreditCardInfo.Street1;
                properties["street2"] = CreditCardInfo.Street2;
                properties["zipCode"] = CreditCardInfo.ZipCode;
                properties["city"] = CreditCardInfo.City;
                properties["state"] = CreditCardInfo.State;
                properties["email"] = CreditCardInfo.Email;

                Session.GoToPage("resx://tubeCore/tubeCore.Resources/ConfirmCreditCardInfoPage", properties);
            }
            else
            {
                GoToPurchasePage();
            }
        }

        public void GoToCreditCardEditNotAvailablePage()
        {
            Logger.TraceInfo("GoToCreditCardEditNotAvailablePage");

            if (Session == null)
            {
                return;
            }

            var properties = new Dictionary<string, object>();
            properties["Application"] = this;
            Session.GoToPage("resx://tubeCore/tubeCore.Resources/CreditCardEditNotAvailablePage", properties);
        }

        public void GoToDetails(DetailsPage page)
        {
            Logger.TraceInfo("GoToDetails {0}", page.Title);

            if (page == null)
            {
                throw new ArgumentNullException("page", "Must specify the model for the details page");
            }

            if (Session == null)
            {
                return;
            }

            var properties = new Dictionary<string, object>();
            properties["Page"] = page;
            properties["Application"] = this;

            Session.GoToPage("resx://tubeCore/tubeCore.Resources/DetailsPage", properties);
        }

        public void GoToDownloadQueuePage()
        {
            Logger.TraceInfo("GoToDownloadQueuePage");

            if (Session == null)
            {
                return;
            }

            var properties = new Dictionary<string, object>();
            properties["Application"] = this;
            // Downloads and favourites both use the SearchPage markup; only the page model put
            // under "Page" differs.
            properties["Page"] = DownloadsPage;

            Logger.TraceInfo("DownloadQueuePage loaded and initialized. Now switching to d/l page.");

            Session.GoToPage("resx://tubeCore/tubeCore.Resources/SearchPage", properties);
        }

        public void GoToFavoritesPage()
        {
            Logger.TraceInfo("GoToFavoritesPage");

            if (Session == null)
            {
                return;
            }

            var properties = new Dictionary<string, object>();
            properties["Application"] = this;
            properties["Page"] = FavoritesPage;

            Session.GoToPage("resx://tubeCore/tubeCore.Resources/SearchPage", properties);
        }

        public void GoToGallery(GalleryPage page)
        {
            Logger.TraceInfo("GoToGallery {0}", page.Description);

            if (page == null)
            {
                throw new ArgumentNullException("page", "Must specify the model for the gallery page");
            }

            if (Session == null)
            {
                return;
            }

            var properties = new Dictionary<string, object>();
            properties["Page"] = page;
            properties["Application"] = this;
            properties["ShowLabel"] = true;
            properties["ShowDescription"] = false;
            properties["DefaultItemSize"] = "Medium";

            Session.GoToPage("resx://tubeCore/tubeCore.Resources/GalleryPage", properties);
        }

        public void GoToKeyboard(EditableText text, bool password, bool submitWhenDone)
        {
            Logger.TraceInfo("GoTo GoToKeyboard");

            if (Session == null)
            {
                return;
            }

            // The keyboard page edits text.Value, so a null value is replaced with an empty string
            // before it is handed over.
            if (text.Value == null)
            {
                text.Value = string.Empty;
            }

            var properties = new Dictionary<string, object>();
            properties["Model"] = text;
            properties["Password"] = password;
            properties["SubmitWhenDone"] = submitWhenDone;
            properties["Application"] = this;

            Session.GoToPage("resx://tubeCore/tubeCore.Resources/KeyboardPage", properties);
        }

        public void GoToLicensingPage()
        {
            Logger.TraceInfo("GoToLicensingPage");

            if (Session == null)
            {
                return;
            }

            var properties = new Dictionary<string, object>();
            // Fresh editable fields are pre-filled with the current license name and key. An
            // unlicensed state shows empty fields because UpdateLicenseStatus clears both values.
            var userName = new EditableText();
            var licenseKey = new EditableText();

            userName.Value = LicenseName ?? string.Empty;
            licenseKey.Value = LicenseKey ?? string.Empty;

            properties["Application"] = this;
            properties["UserName"] = userName;
            properties["LicenseKey"] = licenseKey;

            Session.GoToPage("resx://tubeCore/tubeCore.Resources/LicensingPage", properties);
        }

        public void GoToMenu()
        {
            GoToMenu(Resources.Waiting_For_Devices);
        }

        /// <summary>
        /// Navigation is skipped when there is no session, but the background message is still set
        /// on the shared main menu page.
        /// </summary>
        public void GoToMenu(string backgroundMessage)
        {
            Logger.TraceInfo("GoToMenu {0}", MainMenuPage.Description);

            var properties = new Dictionary<string, object>();
            properties["Page"] = MainMenuPage;
            properties["Application"] = this;
            if (Session != null) Session.GoToPage("resx://tubeCore/tubeCore.Resources/MainMenu", properties);

            MainMenuPage.BackgroundMessage = backgroundMessage;

            // The announcement refresh goes through Actions.SafeLaunch rather than running inline,
            // because it may call the update web service.
            Actions.SafeLaunch(args => UpdateAnnouncementText(backgroundMessage), null, 1000);
        }

        private void UpdateAnnouncementText(string backgroundMessage)
        {
            MainMenuPage.BackgroundMessage = backgroundMessage;
            // The trial text is tried first. It is empty only when the license status is Licensed,
            // so only licensed users with NotifyOfNewVersion set reach the update check.
            AnnouncementText = TrialWillExpireIn;

            if (string.IsNullOrEmpty(AnnouncementText) && tubeCoreRegistry.NotifyOfNewVersion)
            {
                // Check for any available update...
                using (GeneralClient webservice = GeneralClient.NewClient())
                {
                    // No progress handler is attached to this client, so when an update is found
                    // the announcement shows whatever UpdateStatus currently holds.
                    if (webservice.CheckForUpdate(ProductName, Version))
                    {
                        AnnouncementText = UpdateStatus;
                    }
                }
            }
        }

        public void GoToPlayback()
        {
            Logger.TraceInfo("GoToPlayback");

            var properties = new Dictionary<string, object>();
            properties["Application"] = this;

            if (Session != null) Session.GoToPage("resx://tubeCore/tubeCore.Resources/VideoPage", properties);
        }

        public void GoToPurchaseOutcomePage(string message)
        {
            Logger.TraceInfo("GoToPurchaseOutcomePage");

            if (Session == null)
            {
                return;
            }

            var properties = new Dictionary<string, object>();
            properties["Application"] = this;
            properties["Message"] = message;

            // Both overloads check Session, so the dictionary overload is also safe to call
            // directly, as the purchase worker does.
            GoToPurchaseOutcomePage(properties);
        }

        public void GoToPurchaseOutcomePage(Dictionary<string, object> properties)
        {
            Logger.TraceInfo("GoToPurchaseOutcomePage");

            if (Session == null)
            {
                return;
            }

            Session.GoToPage("resx://tubeCore/tubeCore.Resources/PurchaseOutcomePage", properties);
        }

        public void GoToSettingsPage()
        {
            Logger.TraceInfo("GoToSettingsPage");

            if (Session == null)
            {
                return;
            }

            var properties = new Dictionary<string, object>();
            // A new settings model is built on each visit, and InitializeSettingsPage then refills
            // it from the registry and from the current channel list.
            var settingsPage = new SettingsPage
                {
                    Settings = new VirtualList(),
                    Description = Resources.Settings_Page_Title,
                    IntroText = Resources.Settings_Intro_Text
                };

            InitializeSettingsPage(settingsPage);

            properties["Page"] = settingsPage;
            properties["Application"] = this;

            Session.GoToPage("resx://tubeCore/tubeCore.Resources/SettingsOptionPage", properties);
        }

        public void GoToPurchasePage()
        {
            Logger.TraceInfo("GoToPurchasePage");

            if (Session == null)
            {
                return;
            }

            // Get the product listing from our Products dictionary...
            CreditCardInfo = new CreditCardInformation("", "", "", "", "", "", "",
                                                       "", "", "", "", "", "", "", "", "", "", "usd")
                                 {
                                     Description = Resources.Purchase_Description,
                                     ItemName = Resources.Purchase_ItemName,
                                     Quantity = "1"
                                 };

            using (GeneralClient webservice = GeneralClient.NewClient())
            {
                try
                {
                    var productList = webservice.GetProductList(ProductName);
                    // The first product returned for this product name sets the price, formatted
                    // with the invariant culture so the decimal separator does not depend on the
                    // user's locale.
                    CreditCardInfo.PurchaseAmount = productList.First().Price.ToString(CultureInfo.InvariantCulture);
                }
                catch (Exception ex)
                {
                    Logger.TraceErr(ex);
                }
            }

            // A failed or empty price lookup leaves PurchaseAmount empty and shows the page saying
            // card entry is not available, so no payment form opens without a price.
            if (string.IsNullOrEmpty(CreditCardInfo.PurchaseAmount))
            {
                GoToCreditCardEditNotAvailablePage();
            }
            else
            {
                var properties = new Dictionary<string, object>();
                properties["Application"] = this;

                // Each drop-down gets its own Choice over the fixed month, year and card-type
                // option lists, and the markup binds to these by property name.
                var cardExpMonthChoice = new Choice() { Options = CreditCardExpiration.ExpMonths };
                properties["CardExpMonthChoice"] = cardExpMonthChoice;

                var cardExpYearChoice = new Choice() { Options = CreditCardExpiration.ExpYears };
                properties["CardExpYearChoice"] = cardExpYearChoice;

                var cardCreditCardTypeChoice = new Choice() { Options = CreditCardTypeList.CreateStringList() };
                properties["CardCreditCardTypeChoice"] = cardCreditCardTypeChoice;

                properties["purchaseAmount"] = CreditCardInfo.PurchaseAmount;

                Session.GoToPage("resx://tubeCore/tubeCore.Resources/CreditCardEditPage1", properties);
            }
        }

        public void GoToTestThisPage()
        {
            Logger.TraceInfo("GoToTestThisPage");

            if (Session == null)
            {
                return;
            }

            var properties = new Dictionary<string, object>();
            properties["Application"] = this;

            Session.GoToPage("resx://tubeCore/tubeCore.Resources/TestThisPage", properties);
        }

        public void GoToTestingPage()
        {
            Logger.TraceInfo("GoToTestingPage");

            if (Session == null)
            {
                return;
            }

            var properties = new Dictionary<string, object>();

            string address = "http://" + LicenseManager.Instance.ServerStreamingAddress + ":" +
                             LicenseManager.Instance.StreamingPort + "/" + Constants.ApplicationName + "/";
            var testingPage = new TestingPage(address);

            properties["Application"] = this;
            properties["Model"] = testingPage;

            Session.GoToPage("resx://tubeCore/tubeCore.Resources/TestingPage", properties);
        }

        public void GoToTestPage()
        {
            Logger.TraceInfo("GoToTestPage");

            if (Session == null)
            {
                return;
            }

            Session.GoToPage("resx://tubeCore/tubeCore.Resources/SettingsOptionPage");
        }

        /// <summary>
        /// This does nothing when the host environment is missing. Otherwise it shows a single OK
        /// button with the shared icon, and the result callback is empty.
        /// </summary>
        public void MessageBox(string text, string caption, int timeout = 5, bool modal = true)
        {
            Logger.TraceInfo("text: {0}, caption: {1}", text, caption);

            if (MediaCenterEnvironment == null)
            {
                return;
            }

            MediaCenterEnvironment.Dialog(text, caption, new object[] { DialogButtons.Ok }, timeout, modal, DialogIconImagePath,
                result => { });
        }

        /// <summary>
        /// The static overloads take the host explicitly, so they work before Current or its Host
        /// is assigned. They always show a modal dialog with a timeout of 30.
        /// </summary>
        public static void MessageBox(AddInHost host, string text)
        {
            MessageBox(host, text, "tubeCore", DialogIconImagePath);
        }

        public static void MessageBox(AddInHost host, string text, string caption, string iconPath)
        {
            Logger.TraceInfo("(direct) text: {0}, caption: {1}", text, caption);

            if (host != null)
            {
                host.MediaCenterEnvironment.Dialog(text, caption, new object[] { DialogButtons.Ok }, 30, true, iconPath,
                    result => { });
            }
        }

        /// <summary>
        /// Returns true only when the user picks Yes; with no environment it returns false without
        /// asking.
        /// </summary>
        public bool MessageBoxYN(string text, string caption)
        {
            var result = false;

            Logger.TraceInfo("text: {0}, caption: {1}", text, caption);

            if (MediaCenterEnvironment != null)
            {
                result = MediaCenterEnvironment.Dialog(text, caption, new object[] { DialogButtons.Yes, DialogButtons.No }, 0, true, DialogIconImagePath,
                                                           dialogResult => { }) == DialogResult.Yes;
            }

            return result;
        }

        public static string GetDialogIconImagePath()
        {
            var registryPath = string.Format(@"HKEY_LOCAL_MACHINE\Software\{0}\{1}", Constants.CompanyName, Constants.ApplicationName);
            var registryWow64Path = string.Format(@"HKEY_LOCAL_MACHINE\Software\Wow6432Node\{0}\{1}", Constants.CompanyName, Constants.ApplicationName);

            var installPath = Registry.GetValue(registryPath, "InstallLocation", null) as string ??
                Registry.GetValue(registryWow64Path, "InstallLocation", null) as string;

            var imagePath = string.Format(CultureInfo.CurrentCulture, "file://{0}{1}{2}", installPath, Path.DirectorySeparatorChar, "tubeCore.png");
            if (!File.Exists(imagePath.Substring("file://".Length)))
            {
                imagePath = Path.Combine(MediaBufferingFolder.FullName, "tubeCore.png");
                Resources.tubeCore.Save(imagePath);
                imagePath = "file://" + imagePath;
            }
            return imagePath;
        }

        public void ShowStartupPage(StartupPage page)
        {
            Logger.TraceInfo("ShowStartupPage");

            var properties = new Dictionary<string, object>();
            properties["Page"] = page;
            properties["Application"] = this;

            // ShowPage is used rather than GoToPage, the call used for other pages, so the startup
            // page goes through a different session call.
            if (Session != null) Session.ShowPage("resx://tubeCore/tubeCore.Resources/StartupPage", properties);
        }

        /// <summary>
        /// Stops playback by setting the play rate to zero. It still returns true when no
        /// MediaExperience is available and returns false only when an exception was thrown.
        /// </summary>
        public bool StopPlayback()
        {
            bool didStop;

            try
            {
                MediaExperience mediaExperience = GetMediaExperience();
                if (mediaExperience != null)
                {
                    mediaExperience.Transport.PlayRate = 0;
                }
                didStop = true;
            }
            catch (Exception e)
            {
                didStop = false;
                Logger.TraceErr(e);
            }
            return didStop;
        }

        public eLicenseStatus UpdateLicenseStatus()
        {
            Logger.TraceInfo("Updating license status.");

            eLicenseStatus status;

            try
            {
                // Name and key are cleared first so that Trial, Expired and Unknown leave them
                // empty; only the Licensed case fills them back in.
                LicenseName = string.Empty;
                LicenseKey = string.Empty;

                string name, key;
                TimeSpan trialRemaining;

                status = GetLicenseStatus(out name, out key, out trialRemaining);

                switch (status)
                {
                    case eLicenseStatus.Licensed:
                        LicenseName = name;
                        LicenseKey = key;
                        LicenseStatus = Resources.License_Status_Licensed;
                        break;

                    case eLicenseStatus.Unknown:
                        LicenseStatus = Resources.License_Status_Unknown;

                        break;

                    case eLicenseStatus.Trial:
                        // The trial text combines three parts; 12 remaining days gives the trial
                        // label, then "(12 " plus the days-remaining label and ")".
                        LicenseStatus = string.Format(CultureInfo.CurrentCulture, "{0} ({1} {2})", Resources.License_Status_Trial,
                                                                         trialRemaining.TotalDays, Resources.License_Days_Remaining);
                        break;

                    case eLicenseStatus.Expired:
                        LicenseStatus = Resources.License_Status_Expired;

                        break;

                    default:
                        // GetLicenseStatus returns only the four handled values. Any other value
                        // throws here, and the catch below turns it into Unknown.
                        throw new ArgumentOutOfRangeException();
                }
            }
            catch (Exception e)
            {
                status = eLicenseStatus.Unknown;
                Logger.TraceErr(e);
            }
            // Full features stay on for Licensed and Trial, while IsNotFullVersion is true for
            // everything except Licensed, so trial users see both the full features and the
            // purchase prompts.
            IsFullVersion = status == eLicenseStatus.Licensed || status == eLicenseStatus.Trial;
            IsNotFullVersion = (status != eLicenseStatus.Licensed);
            Logger.TraceInfo("License Status: {0}", status);

            return status;
        }

        /// <summary>
        /// Matches on FriendlyName alone, so when two devices share a friendly name the first one
        /// in the list is returned.
        /// </summary>
        internal DLNA FindExperienceByDeviceFriendlyName(string friendlyName)
        {
            DLNA experience;

            lock (_channels)
            {
                experience = _channels.Find(channel => channel.Device.FriendlyName == friendlyName);
            }
            return experience;
        }

        internal void InitializeApplication()
        {
            var appInfo = new AppInfo(Constants.ApplicationName);
            // Every UPnP HTTP request will carry a user agent made of the application title and
            // major.minor version, for example "Title 2.1".
            HTTPMessage.DefaultUserAgent = string.Format("{0} {1}.{2}", appInfo.Title, appInfo.Version.Major, appInfo.Version.Minor);

            // The media server model must be started and stored in Model before anything below
            // uses Model.Actions, such as the buffering settings and the NewDeviceFound hook.
            MediaServerModel.Start();
            Model = MediaServerModel.GetInstance();

            WindowsIdentity windowsIdentity = WindowsIdentity.GetCurrent();
            if (windowsIdentity == null)
            {
                throw new NullReferenceException("Identity cannot be null");
            }

            // Extender detection reads Host, so Host must be assigned before this method runs;
            // without it the result is false.
            IsExtender = IsRunningOnExtender();

            VersionInfo = string.Format(CultureInfo.CurrentCulture, "{0} Version {1}{2}", appInfo.Title,
                                                    appInfo.Version, IsExtender ? " (On Extender)" : string.Empty);
            Version = appInfo.Version;

            Logger.TraceInfo("================== {0}, {1} ==================", DateTime.Now.ToString("o"), windowsIdentity.Name.Replace('\\', '.'));
            Logger.TraceInfo(VersionInfo);

            // The thumbnail cache is wiped on each start. When deleting the whole folder fails,
            // each entry is removed separately, and the folder is then recreated if it is missing.
            var thumbnailCacheDirectory = new DirectoryInfo(Utility.ThumbnailCachePath);
            try
            {
                if (thumbnailCacheDirectory.Exists)
                {
                    Logger.TraceInfo("Removing {0}.", thumbnailCacheDirectory.FullName);
                    thumbnailCacheDirectory.Delete(true);
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
                try
                {
                    Logger.TraceInfo("Removing {0} failed. Removing all files instead.", thumbnailCacheDirectory.FullName);

                    var numDeleted = 0;
                    foreach (FileSystemInfo fileSystemInfo in thumbnailCacheDirectory.GetFileSystemInfos())
                    {
                        SafeDelete(fileSystemInfo);
                        numDeleted++;
                    }
                    Logger.TraceInfo("Removed {0} files.", numDeleted);
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex);
                }
            }

            if (!thumbnailCacheDirectory.Exists)
            {
                thumbnailCacheDirectory.Create();
            }

            // Trims the temporary media folder to its disk quota before any new buffering begins.
            CleanupTemporaryMediaFiles();

            if (!Directory.Exists(Utility.DataPath))
            {
                Directory.CreateDirectory(Utility.DataPath);
                Logger.TraceWarn("{0} created.", Utility.DataPath);
            }

            Fonts.Initialize();
            Logger.TraceInfo("Fonts initialized.");

            ThreadPool.QueueUserWorkItem(state => SayHello());

            // Commands are created here, not in the constructor, because their labels come from
            // Resources and their handlers depend on the page session and model set up above.
            SettingsCommand = new Command(null, Resources.Settings_Button, (sender, e) => GoToSettingsPage());
            LicensingCommand = new Command(null, Resources.License_Button, (sender, e) => GoToLicensingPage());
            ScanCommand = new Command(null, Resources.Scan_Button, (sender, e) => RescanForMediaServers());

            GoHomeCommand = new Command(null, Resources.GoHome_Button_Text, (sender, e) => GoToMenu());
            FavoritesCommand = new Command(null, Resources.Favorites_Button_Text, (sender, e) => GoToFavoritesPage());
            DownloadQueueCommand = new Command(null, Resources.DownloadQueue_Button_Text, (sender, e) => GoToDownloadQueuePage());

            PurchaseCommand = new Command(null, Resources.Purchase_Button_Text, (sender, e) => GoToPurchasePage());

            Logger.TraceInfo("Commands created.");

            // The buffering engine takes its folder, streaming endpoint, pre-allocation settings
            // and buffer timing from the license manager's configuration. Each value is logged so
            // support logs show the settings in effect.
            Model.Actions.Buffering.BufferedFilesDirectory = MediaTemporaryFolder;
            Logger.TraceInfo("Set buffered files directory to {0}", Model.Actions.Buffering.BufferedFilesDirectory);

            Model.Actions.Buffering.OverrideBufferCalculation = LicenseManager.Instance.OverrideBufferCalculation;
            Logger.TraceInfo("Override Buffer Calculation: {0}", Model.Actions.Buffering.OverrideBufferCalculation);

            Model.Actions.Buffering.StreamingPort = LicenseManager.Instance.StreamingPort;
            Logger.TraceInfo("Streaming port: {0}", Model.Actions.Buffering.StreamingPort);

            Model.Actions.Buffering.StreamingServerAddress = LicenseManager.Instance.ServerStreamingAddress;
            Logger.TraceInfo("Streaming address: {0}", Model.Actions.Buffering.StreamingServerAddress);

            Model.Actions.Buffering.PreAllocateFile = LicenseManager.Instance.PreAllocateFiles;
            Logger.TraceInfo("Preallocate files: {0}", Model.Actions.Buffering.PreAllocateFile);

            BufferingTimeInSeconds = LicenseManager.Instance.BufferingTimeInSeconds;
            Logger.TraceInfo("Buffering Time In Seconds: {0}", BufferingTimeInSeconds);

            Model.Actions.Buffering.DefaultPreAllocationSizeInBytes = LicenseManager.Instance.DefaultPreAllocationSizeInBytes;
            Logger.TraceInfo("Default PreAllocation Size In Bytes: {0:G}", Model.Actions.Buffering.DefaultPreAllocationSizeInBytes);

            ExpirationDate = LicenseManager.Instance.GetLocalTrialData().ExpirationDate;
            Logger.TraceInfo("Expiration Date: {0}", ExpirationDate);

            StreamTheVideo = LicenseManager.Instance.StreamTheVideo;
            Logger.TraceInfo("Video {0} streamed.", StreamTheVideo ? "will be" : "will not be");

            UpdateStatus = Resources.Update_Status_Unknown;
            SendLogFileStatus = Resources.Send_Log_File_Status_Unknown;
            UpdateLicenseStatus();

            Logger.TraceInfo("License Name: {0}", LicenseManager.Instance.GetLicense().LicenseName);
            Logger.TraceInfo("License Email: {0}", LicenseManager.Instance.GetLicense().LicenseEmail);
            // Only whether a license key is present gets logged, not the key itself.
            Logger.TraceInfo("License Key: {0}", string.IsNullOrEmpty(LicenseManager.Instance.GetLicense().LicenseKey) ? "not set" : "set");
            Logger.TraceInfo("Installation Date: {0}", LicenseManager.Instance.GetLicense().InstallationDate);
            Logger.TraceInfo("Last Update Sequence: {0}", LicenseManager.Instance.GetLicense().LastUpdateSequence);
            Logger.TraceInfo("Trial Days: {0}", LicenseManager.Instance.GetLicense().TrialDays);
            Logger.TraceInfo("Version Expiration Date: {0}", LicenseManager.Instance.GetLicense().VersionExpirationDate);
            Logger.TraceInfo("{0}: {1}", "ForceWatchLater", tubeCoreRegistry.ForceWatchLater);

            FeedbackText = string.Empty;
            BufferingProgress = new SearchResult(1);

            // EnableFeedback follows the debug mode setting. FeedbackText was already cleared
            // above, and its setter stores an empty string whenever feedback is disabled.
            EnableFeedback = LicenseManager.Instance.DebugMode;

            // Discovery events arrive on a network thread and are deferred to the UI thread, so
            // NewDeviceFound and AddChannel can change the menu's Content list safely.
            Model.Actions.ContentDirectory.NewDeviceFound += (sender, e) => Microsoft.MediaCenter.UI.Application.DeferredInvoke(NewDeviceFound, e);

            CreditCardInfo = new CreditCardInformation();
            CreditCardFormErr = new CreditCardFormErrors();

            WeatherInfo = new WeatherInfo();

            // A registry value that is not an integer, or is missing, falls back to 8 MB, and the
            // value is written back so the settings page finds a valid entry.
            if (!int.TryParse(tubeCoreRegistry.ConversionBufferSizeInMegs, out var bufferSizeInMegs))
            {
                bufferSizeInMegs = 8;
            }
            tubeCoreRegistry.ConversionBufferSizeInMegs = bufferSizeInMegs.ToString(CultureInfo.InvariantCulture);
            // Zip code lookup and thread start-up may block on the network, so they run on a pool
            // thread after the rest of initialisation.
            ThreadPool.QueueUserWorkItem(state => StartBackgroundThreads());

            ChannelHasBeenChosenBefore = false;
            MainMenuPage.IsInitialized = true;
            MainMenuPage.BackgroundMessage = Resources.Waiting_For_Devices;

            Logger.TraceInfo("Application initialization complete.");
        }

        /// <summary>
        /// Finds a zip code for the weather thread and starts the four long-running loops. All of
        /// them are background threads, so they do not keep the process alive.
        /// </summary>
        private void StartBackgroundThreads()
        {
            // Only full and trial versions read the postal code from Media Center; if that read
            // fails, the weather panel shows a no-zip-code message.
            if (IsFullVersion)
            {
                try
                {
                    ZipCode = MediaCenterEnvironment.UserInfo.PostalCode;
                    if (!string.IsNullOrEmpty(ZipCode))
                    {
                        Logger.TraceInfo(string.Format("Zip code retrieved from Media Center: {0}", ZipCode));
                    }
                }
                catch
                {
                    WeatherInfo.ErrorMessage = Resources.No_Weather_Available_Zipcode;
                }
            }

            // When no postal code was found, including in every non-full version, the zip code
            // comes from a lookup by IP address.
            if (string.IsNullOrEmpty(ZipCode))
            {
                Logger.TraceWarn("Zip code not configured. Will use IP address to retrieve zip code.");
                ZipCode = Utility.GetZipCodeByIP();
                Logger.TraceInfo(string.Format("Zip code retrieved: {0}", ZipCode));
            }

            // Device adding runs below normal priority, while removal, the clock and the weather
            // run at the lowest priority, since they can wait.
            AddDevicesThread = new Thread(AddDevicesThreadHandler)
            {
                IsBackground = true,
                Name = @"Add Devices",
                Priority = ThreadPriority.BelowNormal
            };            
            AddDevicesThread.Start();
            
            RemoveDevicesThread = new Thread(RemoveDevicesThreadHandler)
            {
                IsBackground = true,
                Name = @"Remove Devices",
                Priority = ThreadPriority.Lowest
            };            
            RemoveDevicesThread.Start();

            UpdateCurrentTimeThread = new Thread(UpdateCurrentTimeThreadHandler)
            {
                IsBackground = true,
                Name = @"Current Time",
                Priority = ThreadPriority.Lowest
            };
            UpdateCurrentTimeThread.Start();

            UpdateWeatherThread = new Thread(UpdateWeatherThreadHandler)
            {
                IsBackground = true,
                Name = @"Weather",
                Priority = ThreadPriority.Lowest
            };            
            UpdateWeatherThread.Start();
        }

        /// <summary>
        /// Takes an object so it can serve as its own DeferredInvoke callback. A call from a
        /// background thread re-queues itself onto the UI thread with a one-tick delay and fires
        /// there, which lets the clock, weather and purchase threads set bound properties.
        /// </summary>
        internal void NotifyPropertyChanged(object val)
        {
            var propertyName = (string) val;

            if (Microsoft.MediaCenter.UI.Application.IsApplicationThread)
            {
                FirePropertyChanged(propertyName);
            }
            else
            {
                Microsoft.MediaCenter.UI.Application.DeferredInvoke(NotifyPropertyChanged, propertyName, new TimeSpan(1));
            }
        }

        /// <summary>
        /// Adds a channel and its main-menu thumbnail under the lock. Both share the same id, which
        /// RemoveChannel relies on to find the thumbnail. If the channel's display name equals the
        /// DefaultDeviceName registry value (default "None"), its thumbnail is invoked at once, so
        /// that device opens automatically.
        /// </summary>
        private void AddChannel(DLNA channel)
        {
            try
            {
                ThumbnailCommand thumbnail;

                // Finally store in channels list...
                lock (_channels)
                {
                    channel.Id = _nextChannelId++;
                    _channels.Add(channel);

                    // Add thumbnail...
                    thumbnail = channel.CreateThumbnailCommand(MainMenuPage);
                    thumbnail.Id = channel.Id;
                    MainMenuPage.Content.Add(thumbnail);

                    // Check if we set a default device and set it...
                    var deviceDisplayName = (string)UserRegistryKey.GetValue("DefaultDeviceName", "None");
                    if (GetDeviceDisplayName(channel) == deviceDisplayName)
                    {
                        thumbnail.InvokeHandler();
                    }
                }
            }
            catch (Exception e)
            {
                Logger.TraceErr(e);
            }
        }

        /// <summary>
        /// Repeats the control-point scan about every 30.3 seconds until _appDone is set. Devices
        /// that answer raise NewDeviceFound, which refreshes their LastUpdated.
        /// </summary>
        private void AddDevicesThreadHandler()
        {
            Logger.TraceInfo("Starting add devices handler.");

            while (!_appDone)
            {
                InitializeDeviceScan();
                Thread.Sleep(TimeSpan.FromSeconds(30.3));
            }
        }

        /// <summary>
        /// Keeps the temporary media folder within a quota taken from the drive that holds it. The
        /// quota is the drive's total size divided by DiskPercentForVideoCache. Example: a 1000 GB
        /// drive with the value 10 allows 100 GB, so 120 GB of files means the oldest 20 GB or more
        /// are deleted. If no drive matches the folder's root, nothing is removed.
        /// </summary>
        private static void CleanupTemporaryMediaFiles()
        {
            Logger.TraceInfo("Cleaning up conversion files...");

            try
            {
                Logger.Trace0("Using a maximum of {0} percent of disk space for temporary files.", tubeCoreRegistry.DiskPercentForVideoCache);
                long totalSize = 0;
                var fileList = new List<FileInfo>();
                foreach (var fileInfo in MediaTemporaryFolder.GetFiles("*.*", SearchOption.AllDirectories))
                {
                    totalSize += fileInfo.Length;
                    fileList.Add(fileInfo);
                }

                var driveInfo = DriveInfo.GetDrives().FirstOrDefault(drive => drive.RootDirectory.Name == MediaTemporaryFolder.Root.Name);

                if (driveInfo != null)
                {
                    var maxSize = driveInfo.TotalSize / tubeCoreRegistry.DiskPercentForVideoCache;
                    var numBytesToRemove = (totalSize - maxSize);
                    if (numBytesToRemove > 0)
                    {
                        Logger.TraceInfo("Removing {0} bytes of temporary storage.", numBytesToRemove);

                        var deleteList = new List<FileInfo>();

                        deleteList.AddRange(fileList);

                        // oldest files first
                        deleteList.Sort((info, fileInfo) => (int)(info.CreationTime - fileInfo.CreationTime).TotalSeconds);

                        // Each deleted file's size is taken off the running total, and the loop
                        // stops as soon as the total fits within the quota or no files remain.
                        while (deleteList.Count > 0 && numBytesToRemove > 0)
                        {
                            var info = deleteList[0];
                            deleteList.RemoveAt(0);
                            totalSize -= info.Length;
                            SafeDelete(info);
                            numBytesToRemove = (totalSize - maxSize);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                Logger.TraceErr(e);
            }
        }

        /// <summary>
        /// Empties the channel list and the menu thumbnails together under the lock so they stay in
        /// step. The id counter is not reset.
        /// </summary>
        private void ClearMediaServers()
        {
            Logger.TraceInfo("Clearing media servers.");

            lock (_channels)
            {
                _channels.Clear();
                MainMenuPage.Content.Clear();
            }
        }

        /// <summary>
        /// Validates the first card page, writing a flag for each field into CreditCardFormErr for
        /// the form to show. The PurchaseAmount flag is recorded but not part of the result, which
        /// combines card number, card type, CVV2 and expiration.
        /// </summary>
        private bool CreditCardPage1HasErrors()
        {
            CreditCardFormErr.PurchaseAmount = Utility.IsStringEmpty(CreditCardInfo.PurchaseAmount);
            CreditCardFormErr.CardNumber = Utility.IsStringEmpty(CreditCardInfo.CardNumber) || !CreditCardUtility.IsValidNumber(CreditCardInfo.CardNumber);

            // The card type is derived from the number, not from the user's choice. A recognised
            // number overwrites CardType, and an unrecognised or empty number sets the type error.
            var cardType = Utility.IsStringEmpty(CreditCardInfo.CardNumber) ? null : CreditCardUtility.GetCardTypeFromNumber(CreditCardInfo.CardNumber);
            if (cardType != null) CreditCardInfo.CardType = cardType.Value.ToString();
            CreditCardFormErr.CardType = cardType == null;

            // CVV2 must have three or four characters; a numeric check follows below.
            CreditCardFormErr.CVV2 = Utility.IsStringEmpty(CreditCardInfo.CVV2) || (CreditCardInfo.CVV2.Length < 3 || CreditCardInfo.CVV2.Length > 4);

            int expMonth, expYear;

            CreditCardFormErr.ExpMonth = !int.TryParse(CreditCardInfo.ExpMonth, out expMonth);
            CreditCardFormErr.ExpYear = !int.TryParse(CreditCardInfo.ExpYear, out expYear);

            // Range checks run only when both parts parse as integers. In the current year, a
            // month before the current month is an error; in other years the month must be 1 to
            // 12; and any year before the current one is an error. Example: in June, 5 with this
            // year flags the month, and 13 with next year flags the month too.
            if (!CreditCardFormErr.ExpMonth && !CreditCardFormErr.ExpYear)
            {
                if (DateTime.Now.Year == expYear)
                {
                    CreditCardFormErr.ExpMonth = expMonth < DateTime.Now.Month;
                }
                else
                {
                    CreditCardFormErr.ExpMonth = expMonth < 1 || expMonth > 12;
                }
                CreditCardFormErr.ExpYear = expYear < DateTime.Now.Year;
            }

            // 0 is a valid value
            if (!CreditCardFormErr.CVV2)
            {
                int cvv2;
                CreditCardFormErr.CVV2 = !int.TryParse(CreditCardInfo.CVV2, out cvv2);
            }

            CreditCardFormErr.Expiration = CreditCardFormErr.ExpMonth || CreditCardFormErr.ExpYear;

            return CreditCardFormErr.CardNumber ||
                   CreditCardFormErr.CardType ||
                   CreditCardFormErr.CVV2 ||
                   CreditCardFormErr.Expiration;
        }

        //Process credit card and display errors if there are any
        private void CreditCardProcessingThreadHandler()
        {
            Logger.TraceInfo("CreditCardProcessingThreadHandler");

            // Resets the purchase display to processing with no message and clears old form errors
            // before any network work begins.
            UpdateCreditCardProcess(string.Empty, true, false);
            CreditCardFormErr.Wipe();

            var success = false;

            try
            {
                var error = Resources.Purchase_Error_Unknown;

                IPAddress ip;
                // The external IP is both a connectivity check and a field of the payment request;
                // when it cannot be parsed as an address, a no-network outcome page is shown and
                // no payment is attempted.
                if (!IPAddress.TryParse(MyIPAddress.GetExternalIPAddress(), out ip))
                {
                    error = Resources.Error_NoNetwork;
                    UpdateCreditCardProcess(string.Empty, true, false);
                    ExecuteActionOnUIThread(() => GoToPurchaseOutcomePage(string.Format(Resources.Purchase_Unsuccessful, error)));
                }
                else
                {
                    var status = Resources.Purchase_Trying_CreditCard;
                    var properties = new Dictionary<string, object>();
                    CreditCardInfo.IPAddress = ip.ToString();

                    properties["Application"] = this;
                    properties["Message"] = status;
                    properties["ShowOKButton"] = false;
                    // This outcome page hides its OK button and binds to PurchaseMessage, so later
                    // UpdateCreditCardProcess calls change its text while the payment runs.
                    properties["BindToApplicationPurchaseMessage"] = true;

                    IsBusy = true;
                    UpdateCreditCardProcess(status);

                    ExecuteActionOnUIThread(() => Session.GoToPage("resx://tubeCore/tubeCore.Resources/PurchaseOutcomePage", properties));

                    using (GeneralClient webservice = GeneralClient.NewClient())
                    {
                        // DoPayment returns the gateway status text through status, and that text
                        // replaces the "trying" message.
                        bool paymentSucceeded = webservice.DoPayment(CreditCardInfo, out status);
                        if (paymentSucceeded)
                        {
                            success = true;
                            UpdateCreditCardProcess(Resources.Purchase_Activating_License, true, true);

                            // The license name is the cardholder's first and last name joined by a
                            // space, and the key generated for it is activated on the UI thread,
                            // so ActivateLicense sees a matching key.
                            string name = CreditCardInfo.FirstName + " " + CreditCardInfo.LastName;
                            string key = GenerateLicenseKey(name);

                            ExecuteActionOnUIThread(() => ActivateLicense(name, key));
                            // The card details are wiped right after a successful payment so they
                            // do not stay in memory.
                            CreditCardInfo.Wipe();
                        }
                        else
                        {
                            // A failed status is read as comma-separated fields; when a fourth
                            // field exists and is not empty, it becomes the error shown. Example:
                            // "a,b,c,Declined" shows "Declined"; fewer fields keep the generic
                            // unknown-error text.
                            var parsedStatus = status.Split(',');
                            if (parsedStatus.Length > 3 && !string.IsNullOrEmpty(parsedStatus[3]))
                            {
                                error = parsedStatus[3];
                            }

                            ExecuteActionOnUIThread(() => GoToPurchaseOutcomePage(string.Format(Resources.Purchase_Unsuccessful, error)));
                        }
                    }
                }
            }
            finally
            {
                // Whatever happens, the busy flag is cleared and processing is marked finished,
                // with the success flag set only when DoPayment succeeded.
                IsBusy = false;
                UpdateCreditCardProcess(string.Empty, false, success);
            }

            Logger.TraceInfo("CreditCardProcessingThreadHandler");
        }

        /// <summary>
        /// Queues the action onto the UI thread with a 1 ms delay, because the credit-card worker
        /// must not navigate or show dialogs itself.
        /// </summary>
        private static void ExecuteActionOnUIThread(Action action)
        {
            Microsoft.MediaCenter.UI.Application.DeferredInvoke(
                args => action.Invoke(), TimeSpan.FromMilliseconds(1));
        }

        /// <summary>
        /// Builds the expected key for a name from the product's key list. The list comes from the
        /// web service; when that returns nothing or throws, the embedded list from Stash is used
        /// instead. The license object produces the final key from the name and these keys.
        /// </summary>
        internal static string GenerateLicenseKey(string name)
        {
            IList<Guid> keys = null;

            try
            {
                using (GeneralClient webservice = GeneralClient.NewClient())
                {
                    keys = (IList<Guid>)webservice.GetProductKeys(ProductName);

                    if (keys == null || keys.Count == 0)
                    {
                        keys = Stash();
                    }
                }
            }
            catch (Exception e)
            {
                Logger.TraceErr(e);
                if (keys == null || keys.Count == 0)
                {
                    keys = Stash();
                }
            }
            return LicenseManager.Instance.GetLicense().GenerateLicenseKey(name, null, keys);
        }

        /// <summary>
        /// Decrypts the embedded key list for the current product name and parses it into Guids.
        /// The cipher key and IV are reset first so decryption starts from a known state. Entries
        /// are separated by line breaks or spaces with empty entries dropped, and each must be a
        /// valid Guid string or the Guid constructor throws. An unknown product name throws
        /// InvalidOperationException.
        /// </summary>
        private static IList<Guid> Stash()
        {
            Crypto<RijndaelManaged>.ResetIV();
            Crypto<RijndaelManaged>.ResetKey();

            IList<Guid> keys1;
            string decrypted;
            switch (ProductName)
            {
                case @"tubeCoreV1":
                    decrypted = Crypto<RijndaelManaged>.BytesToAscii(
                        Crypto<RijndaelManaged>.DecryptFromBase64String(mireTec.Properties.Resources.tubeCoreV1_Keys)
                        );
                    string[] splitKeys1 = decrypted.Split(new[] { Environment.NewLine, " " },
                                                          StringSplitOptions.RemoveEmptyEntries);
                    keys1 = splitKeys1.Select(s => new Guid(s)).ToList();
                    break;

                case @"tubeCoreV2":
                    decrypted = Crypto<RijndaelManaged>.BytesToAscii(
                        Crypto<RijndaelManaged>.DecryptFromBase64String(mireTec.Properties.Resources.tubeCoreV2_Keys)
                        );
                    string[] splitKeys2 = decrypted.Split(new[] { Environment.NewLine, " " },
                                                          StringSplitOptions.RemoveEmptyEntries);

                    keys1 = splitKeys2.Select(s => new Guid(s)).ToList();
                    break;

                default:
                    throw new InvalidOperationException(@"Invalid Product Name: " + ProductName);
            }
            return keys1;
        }

        /// <summary>
        /// The display name is the device's friendly name, two spaces, then its model name. This is
        /// the string stored as DefaultDeviceName and matched in AddChannel; a null channel gives
        /// an empty string.
        /// </summary>
        private static string GetDeviceDisplayName(DLNA dlna)
        {
            if (dlna != null)
            {
                return dlna.Device.FriendlyName + @"  " + dlna.Device.ModelName;
            }
            return string.Empty;
        }

        /// <summary>
        /// Works out the license state without touching any bound properties. Licensed means the
        /// key generated for the stored name equals the stored key; otherwise the trial expiry
        /// decides, for example three days left gives Trial with 3 days and zero or fewer gives
        /// Expired. Any exception gives Unknown, with the out values left empty and zero.
        /// </summary>
        private static eLicenseStatus GetLicenseStatus(out string licenseName, out string licenseKey, out TimeSpan trialRemaining)
        {
            Logger.TraceInfo("Getting license status.");

            trialRemaining = TimeSpan.Zero;
            licenseKey = string.Empty;
            licenseName = string.Empty;

            eLicenseStatus status;

            try
            {
                // Generate what the license key should be for the user name saved on this machine...
                string licenseKeyToCompare = GenerateLicenseKey(LicenseManager.Instance.GetLicense().LicenseName);

                if (!string.IsNullOrEmpty(licenseKeyToCompare) && licenseKeyToCompare == LicenseManager.Instance.GetLicense().LicenseKey)
                {
                    licenseName = LicenseManager.Instance.GetLicense().LicenseName;
                    licenseKey = Utility.FormatLicenseKey(LicenseManager.Instance.GetLicense().LicenseKey);
                    status = eLicenseStatus.Licensed;
                }
                else
                {
                    TimeSpan trialRemainingTemp = (LicenseManager.Instance.GetLocalTrialData().ExpirationDate.Date -
                                                    DateTime.Now.Date);

                    if (trialRemainingTemp.TotalDays <= 0)
                    {
                        status = eLicenseStatus.Expired;
                    }
                    else
                    {
                        trialRemaining = trialRemainingTemp;
                        status = eLicenseStatus.Trial;
                    }
                }
            }
            catch (Exception e)
            {
                status = eLicenseStatus.Unknown;
                Logger.TraceErr(e);
            }
            return status;
        }

        /// <summary>
        /// Asks the content directory to create its control point, which starts a new discovery;
        /// results come back through the NewDeviceFound event.
        /// </summary>
        private void InitializeDeviceScan()
        {
            Model.Actions.ContentDirectory.OnCreateControlPoint();
        }

        /// <summary>
        /// Rebuilds the settings list. Three on/off options map to registry values. Full and trial
        /// versions also get a default-device list made of "None" followed by each channel's
        /// display name. Finally comes the conversion buffer list, in megabytes. Errors are logged
        /// and leave the settings built so far.
        /// </summary>
        private void InitializeSettingsPage(SettingsPage page)
        {
            try
            {
                page.Settings.Clear();

                page.Settings.Add(new BooleanRegistryValueCommand(
                        Resources.Settings_ForceWmvOnPlayOn_Name,
                        Resources.Settings_ForceWmvOnPlayOn_Desc,
                        UserRegistryKey,
                        "ForceWmvOnPlayOn"
                        )
                );

                page.Settings.Add(new BooleanRegistryValueCommand(
                        Resources.Settings_NotifyOfNewVersion_Name,
                        Resources.Settings_NotifyOfNewVersion_Desc,
                        UserRegistryKey,
                        "NotifyOfNewVersion"
                        )
                );

                page.Settings.Add(new BooleanRegistryValueCommand(
                        Resources.Settings_DisableImages_Name,
                        Resources.Settings_DisableImages_Desc,
                        UserRegistryKey,
                        "DisableImages"
                        )
                );

                int defaultIndex;

                if (IsFullVersion)
                {
                    // Settings drop down list menu
                    var deviceNameList = new List<string> { "None" };
                    deviceNameList.AddRange(_channels.Select(GetDeviceDisplayName));

                    var defaultDeviceCommand = new ListRegistryValueCommand(
                            Resources.Settings_DefaultDeviceName_Name,
                            Resources.Settings_DefaultDeviceName_Desc,
                            UserRegistryKey,
                            "DefaultDeviceName",
                            deviceNameList
                            );

                    // The loop finds the index of "None" among the options, which is 0 because
                    // "None" is added first, and makes it the list's default.
                    defaultIndex = -1;
                    foreach (object option in defaultDeviceCommand.Choices.Options)
                    {
                        defaultIndex++;
                        if ((option as string) == "None")
                        {
                            break;
                        }
                    }
                    defaultDeviceCommand.Choices.DefaultIndex = defaultIndex;

                    page.Settings.Add(defaultDeviceCommand);
                }

                // Settings drop down list menu
                var bufferSize = new List<string>();
                #region conversion buffer sizes
                bufferSize.Add(@"8");
                bufferSize.Add(@"16");
                bufferSize.Add(@"32");
                bufferSize.Add(@"64");
                bufferSize.Add(@"128");
                bufferSize.Add(@"256");
                bufferSize.Add(@"512");
                bufferSize.Add(@"1024");
                bufferSize.Add(@"2048");
                #endregion
                var bufferSizeCommand = new ListRegistryValueCommand(
                        Resources.Settings_ConversionBufferSizeInMegs_Name,
                        Resources.Settings_ConversionBufferSizeInMegs_Desc,
                        UserRegistryKey,
                        "ConversionBufferSizeInMegs",
                        bufferSize
                        );

                // The default buffer size is "8", the first entry, so the index found is 0; this
                // matches the 8 MB fallback in InitializeApplication.
                defaultIndex = -1;
                foreach (string size in bufferSize)
                {
                    defaultIndex++;
                    if (size == "8")
                    {
                        break;
                    }
                }
                bufferSizeCommand.Choices.DefaultIndex = defaultIndex;

                page.Settings.Add(bufferSizeCommand);
            }
            catch (Exception e)
            {
                Logger.TraceErr(e);
            }
        }

        /// <summary>
        /// Treats the session as running on an extender when the host reports Video capability
        /// without Console capability. Missing keys count as false, and any failure is logged and
        /// reported as not an extender.
        /// </summary>
        private bool IsRunningOnExtender()
        {
            var isExtender = false;

            try
            {
                bool hasConsoleCapabilities = false;
                if (Host != null && Host.MediaCenterEnvironment.Capabilities.ContainsKey("Console"))
                {
                    hasConsoleCapabilities = ((bool)Host.MediaCenterEnvironment.Capabilities["Console"]);
                }

                bool hasVideoCapabilities = false;
                if (Host != null && Host.MediaCenterEnvironment.Capabilities.ContainsKey("Video"))
                {
                    hasVideoCapabilities = ((bool)Host.MediaCenterEnvironment.Capabilities["Video"]);
                }

                if (hasVideoCapabilities && !hasConsoleCapabilities)
                {
                    isExtender = true;
                }
            }
            catch (Exception e)
            {
                Logger.TraceErr(e);
            }

            Logger.TraceInfo("Checking this {0} an extender.", isExtender ? "is" : "is not");

            return isExtender;
        }

        /// <summary>
        /// Runs on the UI thread through DeferredInvoke. A device that is already known only gets
        /// its LastUpdated refreshed, which keeps it away from the stale-device sweep; an unknown
        /// device is wrapped in a new channel and added with the current time.
        /// </summary>
        private void NewDeviceFound(object args)
        {
            try
            {
                var deviceFoundArgs = (mireTec.DLNA.MediaReceiver.Models.EventArgs.NewDeviceFoundEventArgs)args;
                Logger.Trace0("Device {0} found.", deviceFoundArgs.Device.FriendlyName);

                lock (_channels)
                {
                    // Devices are matched with Device.Equals, not by friendly name, so two servers
                    // with the same name stay separate channels.
                    DLNA existingChannel = _channels.Find(exp => exp.Device.Equals(deviceFoundArgs.Device));
                    if (existingChannel == null)
                    {
                        AddChannel(new DLNA(deviceFoundArgs.Device) { LastUpdated = DateTime.Now });
                    }
                    else
                    {
                        existingChannel.LastUpdated = DateTime.Now;
                    }
                }
            }
            catch (Exception e)
            {
                Logger.TraceErr(e);
            }
        }

        /// <summary>
        /// Removes the channel and the first thumbnail carrying its id. Removing a channel that is
        /// already gone changes nothing, which matters because the sweep may queue the same stale
        /// channel more than once.
        /// </summary>
        private void RemoveChannel(DLNA channel)
        {
            try
            {
                int channelId = channel.Id;

                lock (_channels)
                {
                    _channels.Remove(channel);

                    for (int i = 0; i < MainMenuPage.Content.Count; i++)
                    {
                        var thumbnail = (ThumbnailCommand)MainMenuPage.Content[i];
                        if (thumbnail.Id == channelId)
                        {
                            MainMenuPage.Content.RemoveAt(i);
                            break;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                Logger.TraceErr(e);
            }
        }

        /// <summary>
        /// Every 15 seconds, channels last seen more than 45 seconds ago are collected under the
        /// lock. Their removal is deferred to the UI thread, which owns the menu's Content list, so
        /// they disappear a moment after the sweep.
        /// </summary>
        private void RemoveDevicesThreadHandler()
        {
            Logger.TraceInfo("Starting remove devices handler.");

            while (!_appDone)
            {
                lock (_channels)
                {
                    var staleDevices = _channels.Select(channel => new { channel, age = DateTime.Now - channel.LastUpdated })
                        .Where(e => e.age.TotalSeconds > DlnaStaleDeviceTimeoutInSeconds)
                        .Select(e => e.channel).ToList();

                    foreach (var staleDevice in staleDevices)
                    {
                        Microsoft.MediaCenter.UI.Application.DeferredInvoke(channel => RemoveChannel((DLNA)channel), staleDevice);
                    }
                }

                Thread.Sleep(TimeSpan.FromSeconds(15));
            }
        }

        /// <summary>
        /// A manual rescan empties the list first, so only servers that answer the new discovery
        /// come back, and they come back with new ids.
        /// </summary>
        private void RescanForMediaServers()
        {
            ClearMediaServers();
            InitializeDeviceScan();
        }

        /// <summary>
        /// Changes only the message, on the UI thread, leaving the processing and success flags as
        /// they were.
        /// </summary>
        private void UpdateCreditCardProcess(string message)
        {
            Microsoft.MediaCenter.UI.Application.DeferredInvoke(
                args => PurchaseMessage = message, TimeSpan.FromMilliseconds(1));
        }

        /// <summary>
        /// All three purchase properties are set together in one deferred call, so the bound page
        /// never shows a new message with an old processing or success state.
        /// </summary>
        private void UpdateCreditCardProcess(string message, bool processing, bool successful)
        {
            Microsoft.MediaCenter.UI.Application.DeferredInvoke(
                args =>
                        {
                            ProcessingCreditCard = processing;
                            PurchaseSuccessful = successful;
                            PurchaseMessage = message;
                        }, TimeSpan.FromMilliseconds(1));
        }

        /// <summary>
        /// Sets the clock text every second. The property notifies only when the short time string
        /// changes, which is roughly once a minute.
        /// </summary>
        private void UpdateCurrentTimeThreadHandler()
        {
            Logger.TraceInfo("Starting time update handler.");
            while (!_appDone)
            {
                CurrentTime = DateTime.Now.ToShortTimeString();
                Thread.Sleep(1000);
            }
        }

        /// <summary>
        /// Every 30 seconds, while online and with a known zip code, current conditions are copied
        /// field by field into the existing WeatherInfo. City is cleared and the icon is scaled to
        /// 32 by 32. ErrorMessage is null after a good update and holds the exception message after
        /// a failure; when offline or without a zip code, the last values stay.
        /// </summary>
        private void UpdateWeatherThreadHandler()
        {
            Logger.TraceInfo("Starting weather handler.");
            while (!_appDone)
            {
                if (Utility.IsConnectedToInternet() && !string.IsNullOrEmpty(ZipCode))
                {
                    string errorMessage = null;
                    try
                    {
                        weather_gov.WeatherInfo weatherInfo = WeatherHelper.GetCurrentConditions(ZipCode);
                        WeatherInfo.LastUpdated = weatherInfo.LastUpdated;
                        WeatherInfo.City = string.Empty;
                        WeatherInfo.Temperature = weatherInfo.Temperature;
                        WeatherInfo.High = weatherInfo.High;
                        WeatherInfo.Low = weatherInfo.Low;
                        WeatherInfo.Current = weatherInfo.Current;
                        WeatherInfo.Humidity = weatherInfo.Humidity;
                        WeatherInfo.WindCondition = weatherInfo.WindCondition;
                        WeatherInfo.Image = MediaCenterImage.GetMediaCenterCompatibleImage(weatherInfo.Image, WeatherIconSize, WeatherIconSize);
                    }
                    catch (Exception e)
                    {
                        Logger.TraceErr(e);
                        errorMessage = e.Message;
                    }
                    WeatherInfo.ErrorMessage = errorMessage;
                }
                Thread.Sleep(30000); // Update Every 30 Seconds
            }
        }

        /// <summary>
        /// Builds the details line from the item's date and duration. For full and trial versions
        /// with a resumable item, a second format also adds the resume point as
        /// hours:minutes:seconds, where hours may pass 24: 1 day, 2 h, 3 min and 4 s gives
        /// "26:03:04".
        /// </summary>
        public static string GetMetaDataString(AVItem avItem)
        {
            var metadataString = string.Format(
                                    CultureInfo.CurrentCulture,
                                    Resources.DetailsPage_Metadata,
                                    avItem.Date.ToShortDateString(),
                                    avItem.Duration);

            if (Application.Current.IsFullVersion && avItem.CanResume())
            {
                TimeSpan resume = avItem.PlaybackStartPosition();
                string time = string.Format("{0:00}:{1:00}:{2:00}", (int)resume.TotalHours, resume.Minutes, resume.Seconds);
                metadataString = string.Format(
                    CultureInfo.CurrentCulture,
                    Resources.DetailsPage_Metadata2,
                    avItem.Date.ToShortDateString(),
                    avItem.Duration,
                    time);
            }

            return metadataString;
        }

        /// <summary>
        /// Setting _appDone makes each background loop exit after its current sleep.
        /// </summary>
        ~Application()
        {
            _appDone = true;
        }
    }
}
