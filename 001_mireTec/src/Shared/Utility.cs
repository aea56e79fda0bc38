namespace mireTec.Shared
{
    using System;
    using System.Configuration;
    using System.Diagnostics;
    using System.IO;
    using System.Linq;
    using System.Net;
    using System.Net.NetworkInformation;
    using System.Net.Sockets;
    using System.Security;
    using Microsoft.Win32;

    /// <summary>
    /// Shared helpers: storage folders, settings, registry, network and event log.
    /// </summary>
    public static partial class Utility
    {
        /// <summary>
        /// A value from the program's appSettings, or null when it is not set.
        /// </summary>
        public static string GetSetting(string name)
        {
            string value = ConfigurationManager.AppSettings[name];
            return string.IsNullOrEmpty(value) ? null : value;
        }

        /// <summary>
        /// The folder that holds the program's data, ending with a separator: the StorageFolder
        /// setting (relative to the folder this library was loaded from, the programs' folder), else
        /// the common application data folder.
        /// </summary>
        public static string SystemStoragePath
        {
            get
            {
                string folder = GetSetting("StorageFolder");
                folder = folder == null
                    ? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), Constants.CompanyName, Constants.ApplicationName)
                    : Path.Combine(Path.GetDirectoryName(typeof(Utility).Assembly.Location), folder);
                return Path.GetFullPath(folder).TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;
            }
        }

        public static string LogFilePath
        {
            get { return Path.Combine(SystemStoragePath, "Logs", Constants.ApplicationName + ".log"); }
        }

        public static string TemporaryStoragePath
        {
            get { return Path.Combine(SystemStoragePath, "Temp"); }
        }

        public static DirectoryInfo UtilityDataStorageFolder
        {
            get { return new DirectoryInfo(Path.Combine(SystemStoragePath, "Data")); }
        }

        public static string UtilityDatabasePath
        {
            get { return Path.Combine(UtilityDataStorageFolder.FullName, "UtilityData.db"); }
        }

        /// <summary>
        /// The current user's settings key, HKCU\Software\company\application, created when missing.
        /// </summary>
        public static RegistryKey UserRegistryKey
        {
            get { return Registry.CurrentUser.CreateSubKey(string.Format(@"Software\{0}\{1}", Constants.CompanyName, Constants.ApplicationName)); }
        }

        public static bool IsStringEmpty(string value)
        {
            return value == null || value.Trim().Length == 0;
        }

        public static void EmergencyWriteEventLog(string message)
        {
            try
            {
                EventLog.WriteEntry(Constants.ApplicationName, message, EventLogEntryType.Error);
            }
            catch (Exception e)
            {
                Logger.TraceErr(e);
            }
        }

        /// <summary>
        /// The address this machine is reached at: the IPAddress setting, else its first IPv4
        /// address, else the loopback address.
        /// </summary>
        public static IPAddress GetIPAddress()
        {
            string setting = GetSetting("IPAddress");

            if (setting != null)
            {
                return IPAddress.Parse(setting);
            }

            return Dns.GetHostAddresses(Dns.GetHostName())
                       .FirstOrDefault(a => a.AddressFamily == AddressFamily.InterNetwork && !IPAddress.IsLoopback(a))
                   ?? IPAddress.Loopback;
        }

        /// <summary>
        /// The physical address of the first network interface that is up, other than loopback.
        /// </summary>
        public static string GetMacAddress()
        {
            NetworkInterface adapter = NetworkInterface.GetAllNetworkInterfaces()
                .FirstOrDefault(n => n.OperationalStatus == OperationalStatus.Up && n.NetworkInterfaceType != NetworkInterfaceType.Loopback);

            return adapter == null ? string.Empty : adapter.GetPhysicalAddress().ToString();
        }

        /// <summary>
        /// The folder that holds the converter program: the AlternateExecutableFolder setting,
        /// else the folder this library was loaded from.
        /// </summary>
        public static string AlternateExecutableFolder
        {
            get { return GetSetting("AlternateExecutableFolder") ?? Path.GetDirectoryName(typeof(Utility).Assembly.Location); }
        }

        public static string GetSpecialFolderPath(Environment.SpecialFolder folder)
        {
            return Environment.GetFolderPath(folder);
        }

        public static SecureString ToSecureString(string value)
        {
            SecureString secure = new SecureString();

            foreach (char c in value ?? string.Empty)
            {
                secure.AppendChar(c);
            }

            secure.MakeReadOnly();
            return secure;
        }
    }
}
