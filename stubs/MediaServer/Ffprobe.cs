// Stand-in DLNA media server on 127.0.0.1, for running and testing this project.
// The length of a media file or address as Debian's ffprobe reads it; the Media Center stand-in
// (stubs/MediaCenter) compiles this file too, for the length of what it plays.
namespace MediaServer
{
    using System;
    using System.Diagnostics;
    using System.Globalization;

    internal static class Ffprobe
    {
        /// <summary>
        /// The media's length, or null when ffprobe can't tell.
        /// </summary>
        public static TimeSpan? Duration(string media)
        {
            ProcessStartInfo startInfo = new ProcessStartInfo("ffprobe", "-v error -show_entries format=duration -of csv=p=0 \"" + media + "\"")
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
                RedirectStandardError = true
            };
            try
            {
                using (Process ffprobe = Process.Start(startInfo))
                {
                    string output = ffprobe.StandardOutput.ReadToEnd().Trim();
                    ffprobe.WaitForExit();
                    double seconds;
                    return double.TryParse(output, NumberStyles.Float, CultureInfo.InvariantCulture, out seconds) ? TimeSpan.FromSeconds(seconds) : (TimeSpan?)null;
                }
            }
            catch (System.ComponentModel.Win32Exception)
            {
                return null;
            }
        }
    }
}
