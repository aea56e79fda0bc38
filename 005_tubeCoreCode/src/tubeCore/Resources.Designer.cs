// tubeCore's strongly-typed resource class over Resources.resx (base name tubeCore.Resources), in
// the shape ResGen gives, with the members the code reads. The pages and images in Resources.resx
// are opened by their resx:// URIs, not through this class.
namespace tubeCore {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources() {
        }
        
        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("tubeCore.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Overrides the current thread's CurrentUICulture property for all
        ///   resource lookups using this strongly typed resource class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to tubeCore
        /// </summary>
        internal static string Caption {
            get {
                return ResourceManager.GetString("Caption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to From {0} ({1})
        /// </summary>
        internal static string DetailsPage_Additional {
            get {
                return ResourceManager.GetString("DetailsPage_Additional", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to {0}  |  {1}
        /// </summary>
        internal static string DetailsPage_Metadata {
            get {
                return ResourceManager.GetString("DetailsPage_Metadata", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to {0}  |  {1}  |  Resume at {2}
        /// </summary>
        internal static string DetailsPage_Metadata2 {
            get {
                return ResourceManager.GetString("DetailsPage_Metadata2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Play downloaded file
        /// </summary>
        internal static string DetailsPage_PlayDownloadedFile {
            get {
                return ResourceManager.GetString("DetailsPage_PlayDownloadedFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Play
        /// </summary>
        internal static string DetailsPage_StartPlayback {
            get {
                return ResourceManager.GetString("DetailsPage_StartPlayback", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Stop
        /// </summary>
        internal static string DetailsPage_StopPlayback {
            get {
                return ResourceManager.GetString("DetailsPage_StopPlayback", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Watch later
        /// </summary>
        internal static string DownloadQueue_Button_Add {
            get {
                return ResourceManager.GetString("DownloadQueue_Button_Add", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Remove from Watch Later
        /// </summary>
        internal static string DownloadQueue_Button_Remove {
            get {
                return ResourceManager.GetString("DownloadQueue_Button_Remove", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Watch Later
        /// </summary>
        internal static string DownloadQueue_Button_Text {
            get {
                return ResourceManager.GetString("DownloadQueue_Button_Text", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Watch Later
        /// </summary>
        internal static string DownloadQueue_Page_Title {
            get {
                return ResourceManager.GetString("DownloadQueue_Page_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The item was added to the Watch Later queue.
        /// </summary>
        internal static string Downloads_Added_Message {
            get {
                return ResourceManager.GetString("Downloads_Added_Message", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Clear download error
        /// </summary>
        internal static string Downloads_Button_ClearError {
            get {
                return ResourceManager.GetString("Downloads_Button_ClearError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The download error was cleared; the item will be downloaded again.
        /// </summary>
        internal static string Downloads_Error_Cleared {
            get {
                return ResourceManager.GetString("Downloads_Error_Cleared", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Watch Later
        /// </summary>
        internal static string Downloads_Message_Caption {
            get {
                return ResourceManager.GetString("Downloads_Message_Caption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The item was removed from the Watch Later queue.
        /// </summary>
        internal static string Downloads_Removed_Message {
            get {
                return ResourceManager.GetString("Downloads_Removed_Message", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to This item can no longer be found on its media server. Do you want to remove it?
        /// </summary>
        internal static string Error_AVItemPathNotFound {
            get {
                return ResourceManager.GetString("Error_AVItemPathNotFound", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The media server of this item cannot be found. Do you want to remove it?
        /// </summary>
        internal static string Error_MediaServerNameNotFound {
            get {
                return ResourceManager.GetString("Error_MediaServerNameNotFound", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to no network connection is available
        /// </summary>
        internal static string Error_NoNetwork {
            get {
                return ResourceManager.GetString("Error_NoNetwork", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Playback could not be stopped. Restart Media Center if the video keeps playing.
        /// </summary>
        internal static string Error_StopPlaybackCritical {
            get {
                return ResourceManager.GetString("Error_StopPlaybackCritical", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The item was added to your favorites.
        /// </summary>
        internal static string Favorites_Added_Message {
            get {
                return ResourceManager.GetString("Favorites_Added_Message", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Add to favorites
        /// </summary>
        internal static string Favorites_Button_Add {
            get {
                return ResourceManager.GetString("Favorites_Button_Add", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Remove from favorites
        /// </summary>
        internal static string Favorites_Button_Remove {
            get {
                return ResourceManager.GetString("Favorites_Button_Remove", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Favorites
        /// </summary>
        internal static string Favorites_Button_Text {
            get {
                return ResourceManager.GetString("Favorites_Button_Text", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Favorites
        /// </summary>
        internal static string Favorites_Message_Caption {
            get {
                return ResourceManager.GetString("Favorites_Message_Caption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Favorites
        /// </summary>
        internal static string Favorites_Page_Title {
            get {
                return ResourceManager.GetString("Favorites_Page_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The item was removed from your favorites.
        /// </summary>
        internal static string Favorites_Removed_Message {
            get {
                return ResourceManager.GetString("Favorites_Removed_Message", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Folder
        /// </summary>
        internal static string Favorites_Type_Collection {
            get {
                return ResourceManager.GetString("Favorites_Type_Collection", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Media server
        /// </summary>
        internal static string Favorites_Type_Device {
            get {
                return ResourceManager.GetString("Favorites_Type_Device", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Video
        /// </summary>
        internal static string Favorites_Type_Item {
            get {
                return ResourceManager.GetString("Favorites_Type_Item", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Home
        /// </summary>
        internal static string GoHome_Button_Text {
            get {
                return ResourceManager.GetString("GoHome_Button_Text", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Hide images
        /// </summary>
        internal static string ImageDisplay_Button_Disable {
            get {
                return ResourceManager.GetString("ImageDisplay_Button_Disable", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Show images
        /// </summary>
        internal static string ImageDisplay_Button_Enable {
            get {
                return ResourceManager.GetString("ImageDisplay_Button_Enable", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Your license is activated. Thank you for buying tubeCore.
        /// </summary>
        internal static string License_Activated {
            get {
                return ResourceManager.GetString("License_Activated", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to License
        /// </summary>
        internal static string License_Button {
            get {
                return ResourceManager.GetString("License_Button", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to days remaining
        /// </summary>
        internal static string License_Days_Remaining {
            get {
                return ResourceManager.GetString("License_Days_Remaining", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Your trial has been extended.
        /// </summary>
        internal static string License_Extended {
            get {
                return ResourceManager.GetString("License_Extended", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The license key is not valid for this name.
        /// </summary>
        internal static string License_Invalid {
            get {
                return ResourceManager.GetString("License_Invalid", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Trial expired
        /// </summary>
        internal static string License_Status_Expired {
            get {
                return ResourceManager.GetString("License_Status_Expired", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Licensed
        /// </summary>
        internal static string License_Status_Licensed {
            get {
                return ResourceManager.GetString("License_Status_Licensed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Trial
        /// </summary>
        internal static string License_Status_Trial {
            get {
                return ResourceManager.GetString("License_Status_Trial", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Unknown
        /// </summary>
        internal static string License_Status_Unknown {
            get {
                return ResourceManager.GetString("License_Status_Unknown", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Your trial ends in {0} days.
        /// </summary>
        internal static string License_Trial_Ending_Soon {
            get {
                return ResourceManager.GetString("License_Trial_Ending_Soon", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Your trial has expired.
        /// </summary>
        internal static string License_Trial_Expired {
            get {
                return ResourceManager.GetString("License_Trial_Expired", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The downloaded file could not be deleted.
        /// </summary>
        internal static string Media_File_Could_Not_Be_Deleted {
            get {
                return ResourceManager.GetString("Media_File_Could_Not_Be_Deleted", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The downloaded file is missing. Do you want to remove the item from the Watch Later queue?
        /// </summary>
        internal static string Media_File_Missing {
            get {
                return ResourceManager.GetString("Media_File_Missing", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Error
        /// </summary>
        internal static string MessageBox_Error_Caption {
            get {
                return ResourceManager.GetString("MessageBox_Error_Caption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No weather: the ZIP code is not known.
        /// </summary>
        internal static string No_Weather_Available_Zipcode {
            get {
                return ResourceManager.GetString("No_Weather_Available_Zipcode", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to &gt;
        /// </summary>
        internal static string Path_Replacement_Character {
            get {
                return ResourceManager.GetString("Path_Replacement_Character", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Add to playlist
        /// </summary>
        internal static string Playlist_Button_Add {
            get {
                return ResourceManager.GetString("Playlist_Button_Add", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Payment accepted. Activating your license...
        /// </summary>
        internal static string Purchase_Activating_License {
            get {
                return ResourceManager.GetString("Purchase_Activating_License", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Buy now
        /// </summary>
        internal static string Purchase_Button_Text {
            get {
                return ResourceManager.GetString("Purchase_Button_Text", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to tubeCore full version license
        /// </summary>
        internal static string Purchase_Description {
            get {
                return ResourceManager.GetString("Purchase_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to an unknown error occurred
        /// </summary>
        internal static string Purchase_Error_Unknown {
            get {
                return ResourceManager.GetString("Purchase_Error_Unknown", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to tubeCore
        /// </summary>
        internal static string Purchase_ItemName {
            get {
                return ResourceManager.GetString("Purchase_ItemName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Processing your credit card, please wait...
        /// </summary>
        internal static string Purchase_Trying_CreditCard {
            get {
                return ResourceManager.GetString("Purchase_Trying_CreditCard", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The purchase did not go through: {0}.
        /// </summary>
        internal static string Purchase_Unsuccessful {
            get {
                return ResourceManager.GetString("Purchase_Unsuccessful", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Scan
        /// </summary>
        internal static string Scan_Button {
            get {
                return ResourceManager.GetString("Scan_Button", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The log file has not been sent.
        /// </summary>
        internal static string Send_Log_File_Status_Unknown {
            get {
                return ResourceManager.GetString("Send_Log_File_Status_Unknown", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Settings
        /// </summary>
        internal static string Settings_Button {
            get {
                return ResourceManager.GetString("Settings_Button", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The size of the buffer used while converting a video, in megabytes.
        /// </summary>
        internal static string Settings_ConversionBufferSizeInMegs_Desc {
            get {
                return ResourceManager.GetString("Settings_ConversionBufferSizeInMegs_Desc", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Conversion buffer size (MB)
        /// </summary>
        internal static string Settings_ConversionBufferSizeInMegs_Name {
            get {
                return ResourceManager.GetString("Settings_ConversionBufferSizeInMegs_Name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The media server that opens by itself when tubeCore starts.
        /// </summary>
        internal static string Settings_DefaultDeviceName_Desc {
            get {
                return ResourceManager.GetString("Settings_DefaultDeviceName_Desc", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Default media server
        /// </summary>
        internal static string Settings_DefaultDeviceName_Name {
            get {
                return ResourceManager.GetString("Settings_DefaultDeviceName_Name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Do not show the pictures of folders and videos; browsing is faster.
        /// </summary>
        internal static string Settings_DisableImages_Desc {
            get {
                return ResourceManager.GetString("Settings_DisableImages_Desc", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Disable images
        /// </summary>
        internal static string Settings_DisableImages_Name {
            get {
                return ResourceManager.GetString("Settings_DisableImages_Name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Ask PlayOn servers for WMV video, so that the seek bar works.
        /// </summary>
        internal static string Settings_ForceWmvOnPlayOn_Desc {
            get {
                return ResourceManager.GetString("Settings_ForceWmvOnPlayOn_Desc", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Force WMV on PlayOn
        /// </summary>
        internal static string Settings_ForceWmvOnPlayOn_Name {
            get {
                return ResourceManager.GetString("Settings_ForceWmvOnPlayOn_Name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Choose how tubeCore works. Each change is saved at once.
        /// </summary>
        internal static string Settings_Intro_Text {
            get {
                return ResourceManager.GetString("Settings_Intro_Text", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Tell me on the main menu when a new version is available.
        /// </summary>
        internal static string Settings_NotifyOfNewVersion_Desc {
            get {
                return ResourceManager.GetString("Settings_NotifyOfNewVersion_Desc", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Notify of new versions
        /// </summary>
        internal static string Settings_NotifyOfNewVersion_Name {
            get {
                return ResourceManager.GetString("Settings_NotifyOfNewVersion_Name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Settings
        /// </summary>
        internal static string Settings_Page_Title {
            get {
                return ResourceManager.GetString("Settings_Page_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Starting tubeCore...
        /// </summary>
        internal static string Startup_Message {
            get {
                return ResourceManager.GetString("Startup_Message", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Testing the network connection...
        /// </summary>
        internal static string Testing_Status_Network_Begin {
            get {
                return ResourceManager.GetString("Testing_Status_Network_Begin", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The network test failed with an error.
        /// </summary>
        internal static string Testing_Status_Network_Error {
            get {
                return ResourceManager.GetString("Testing_Status_Network_Error", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The network test failed: nothing was received.
        /// </summary>
        internal static string Testing_Status_Network_Failed {
            get {
                return ResourceManager.GetString("Testing_Status_Network_Failed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The network connection works.
        /// </summary>
        internal static string Testing_Status_Network_Success {
            get {
                return ResourceManager.GetString("Testing_Status_Network_Success", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Thank you
        /// </summary>
        internal static string ThankYou {
            get {
                return ResourceManager.GetString("ThankYou", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Not checked for updates yet.
        /// </summary>
        internal static string Update_Status_Unknown {
            get {
                return ResourceManager.GetString("Update_Status_Unknown", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Looking for media servers...
        /// </summary>
        internal static string Waiting_For_Devices {
            get {
                return ResourceManager.GetString("Waiting_For_Devices", resourceCulture);
            }
        }
                /// <summary>
        ///   The dialog icon (a PNG, kept as bytes in Resources.resx).
        /// </summary>
        internal static System.Drawing.Bitmap tubeCore {
            get {
                object obj = ResourceManager.GetObject("tubeCore", resourceCulture);
                return new System.Drawing.Bitmap(new System.IO.MemoryStream((byte[])(obj)));
            }
        }
    }
}
