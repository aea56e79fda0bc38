/*
 * Exposes user settings as static properties, each reading or writing one named value under
 * Utility.UserRegistryKey. Every get queries the key again and falls back to a fixed default when
 * the value is absent. Every set writes straight through, with no caching or validation.
 */
using System;

namespace mireTec.Shared
{
    public static class tubeCoreRegistry
    {
        /// <summary>
        /// The value names are public so other code can address the same entries directly. Changing
        /// a string here moves the setting to a new name, and values stored under the old name are
        /// no longer read.
        /// </summary>
        public const string REG_FORCE_WMV_ON_PLAY_ON_NAME = "ForceWmvOnPlayOn";
        public const string REG_DEFAULT_DEVICE_NAME_NAME = "DefaultDeviceName";
        public const string REG_NOTIFY_OF_NEW_VERSION_NAME = "NotifyOfNewVersion";
        public const string REG_CONVERSION_BUFFER_SIZE_IN_MEGS_NAME = "ConversionBufferSizeInMegs";
        public const string REG_STORE_FAVORITES_BY_USER_NAME = "StoreFavoritesByUser";
        public const string REG_STORE_DOWNLOADS_BY_USER_NAME = "StoreDownloadsByUser";
        public const string REG_DISK_PERCENT_FOR_VIDEO_CACHE_NAME = "DiskPercentForVideoCache";
        public const string REG_FORCE_WATCH_LATER_NAME = "ForceWatchLater";
        public const string REG_DISABLE_IMAGES_NAME = "DisableImages";
        public static short DiskPercentForVideoCache
        {
            get
            {
                // Convert.ToInt16 accepts a number or a numeric string, so a stored "25" reads as
                // 25. A missing value gives 10, while text or a number outside the short range
                // throws.
                return Convert.ToInt16(Utility.UserRegistryKey.GetValue(REG_DISK_PERCENT_FOR_VIDEO_CACHE_NAME, 10));
            }
            set
            {
                // Any short is written as given, including negative values or values above 100.
                Utility.UserRegistryKey.SetValue(REG_DISK_PERCENT_FOR_VIDEO_CACHE_NAME, value);
            }
        }

        public static bool NotifyOfNewVersion
        {
            get
            {
                // A missing value reads as false. Convert.ToBoolean takes a stored "True" or
                // "False" string or a number, where any non-zero number reads as true; other text
                // throws.
                return Convert.ToBoolean(Utility.UserRegistryKey.GetValue(REG_NOTIFY_OF_NEW_VERSION_NAME, false));
            }
            set
            {
                Utility.UserRegistryKey.SetValue(REG_NOTIFY_OF_NEW_VERSION_NAME, value);
            }
        }
        public static bool ForceWmvOnPlayOn
        {
            get
            {
                return Convert.ToBoolean(Utility.UserRegistryKey.GetValue(REG_FORCE_WMV_ON_PLAY_ON_NAME, false));
            }
            set
            {
                Utility.UserRegistryKey.SetValue(REG_FORCE_WMV_ON_PLAY_ON_NAME, value);
            }
        }

        public static string DefaultDeviceName
        {
            get
            {
                // A missing value gives the literal "None". The cast throws if a non-string value
                // is stored under this name.
                return (string) Utility.UserRegistryKey.GetValue(REG_DEFAULT_DEVICE_NAME_NAME, "None");
            }
            set
            {
                Utility.UserRegistryKey.SetValue(REG_DEFAULT_DEVICE_NAME_NAME, value);
            }
        }

        public static string ConversionBufferSizeInMegs
        {
            get
            {
                // Returned as text rather than a number: a missing value gives "8", and a stored
                // non-string value makes the cast throw.
                return (string)Utility.UserRegistryKey.GetValue(REG_CONVERSION_BUFFER_SIZE_IN_MEGS_NAME, "8");
            }
            set
            {
                Utility.UserRegistryKey.SetValue(REG_CONVERSION_BUFFER_SIZE_IN_MEGS_NAME, value);
            }
        }

        public static bool StoreFavoritesByUser
        {
            get
            {
                return Convert.ToBoolean(Utility.UserRegistryKey.GetValue(REG_STORE_FAVORITES_BY_USER_NAME, false));
            }
            set
            {
                Utility.UserRegistryKey.SetValue(REG_STORE_FAVORITES_BY_USER_NAME, value);
            }
        }
     
        public static bool StoreDownloadsByUser
        {
            get
            {
                return Convert.ToBoolean(Utility.UserRegistryKey.GetValue(REG_STORE_DOWNLOADS_BY_USER_NAME, false));
            }
            set
            {
                Utility.UserRegistryKey.SetValue(REG_STORE_DOWNLOADS_BY_USER_NAME, value);
            }
        }

        public static bool ForceWatchLater
        {
            get
            {
                return Convert.ToBoolean(Utility.UserRegistryKey.GetValue(REG_FORCE_WATCH_LATER_NAME, false));
            }
            set
            {
                Utility.UserRegistryKey.SetValue(REG_FORCE_WATCH_LATER_NAME, value);
            }
        }

        public static bool DisableImages
        {
            get
            {
                // Follows the same pattern as the other flags: an absent value means false, so
                // writing false and having no value at all read the same.
                return Convert.ToBoolean(Utility.UserRegistryKey.GetValue(REG_DISABLE_IMAGES_NAME, false));
            }
            set
            {
                Utility.UserRegistryKey.SetValue(REG_DISABLE_IMAGES_NAME, value);
            }
        }
    }
}
