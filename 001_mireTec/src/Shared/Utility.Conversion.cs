namespace mireTec.Shared
{
    using System.Diagnostics;
    using System.IO;
    using Microsoft.Win32;

    /// <summary>
    /// Helpers of the conversion launchers: the Media Center version, the media folder and the
    /// state of the service program.
    /// </summary>
    public static partial class Utility
    {
        /// <summary>
        /// The Media Center version Windows keeps in the registry (5.0 on Vista, 6.0 on Windows 7),
        /// else 6.0.
        /// </summary>
        public static string GetMediaCenterVersion()
        {
            using (RegistryKey key = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\Windows\CurrentVersion\Media Center"))
            {
                object ident = key == null ? null : key.GetValue("Ident");
                return ident == null ? "6.0" : ident.ToString();
            }
        }

        /// <summary>
        /// The folder that downloads are converted into, created when missing.
        /// </summary>
        public static DirectoryInfo MediaStorageFolder
        {
            get { return Directory.CreateDirectory(Path.Combine(SystemStoragePath, "Media")); }
        }

        /// <summary>
        /// Whether the service program (mireTec.Service.exe) is running. It is asked of the
        /// process list, since ServiceController is not implemented under Mono.
        /// </summary>
        public static bool IsSystemServiceRunning()
        {
            Process[] processes = Process.GetProcessesByName("mireTec.Service");

            foreach (Process process in processes)
            {
                process.Dispose();
            }

            return processes.Length > 0;
        }
    }
}
