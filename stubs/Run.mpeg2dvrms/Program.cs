// Stand-in of the converter program Run.mpeg2dvrms.exe that Factory starts, for running and
// testing this project. It takes the same command line:
//   -i <input> -o <output> -l <length> --interrupt-name <name> --interrupt-directory <folder>
//   --disable-file-logging --content-title <title>
// and hands the conversion to ffmpeg (`ffmpeg -i IN -c copy -f wtv OUT`, `-f asf` for .dvr-ms).
// Progress is published through ConversionActivity (<name>.activity in the folder); when
// <name>.interrupt appears there, ffmpeg is stopped. Exit codes are Windows system error codes,
// as the callers expect: 0 done, 2 input not found, 13 ffmpeg failed, 87 bad command line, 1
// interrupted (Windows' 1223, cancelled, does not fit Linux's 8-bit exit status).
namespace Run.mpeg2dvrms
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Globalization;
    using System.IO;
    using System.Threading;
    using mireTec.Shared.Conversion;

    internal static class Program
    {
        private const int ErrorInterrupted = 1;
        private const int ErrorFileNotFound = 2;
        private const int ErrorInvalidData = 13;
        private const int ErrorInvalidParameter = 87;

        private static int Main(string[] args)
        {
            Dictionary<string, string> options = new Dictionary<string, string>();
            for (int i = 0; i < args.Length; i++)
            {
                bool hasValue = args[i] != "--disable-file-logging" && i + 1 < args.Length;
                options[args[i]] = hasValue ? args[++i] : string.Empty;
            }

            string input;
            string output;
            string length;
            string name;
            string directory;
            if (!options.TryGetValue("-i", out input) || !options.TryGetValue("-o", out output) || !options.TryGetValue("-l", out length)
                || !options.TryGetValue("--interrupt-name", out name) || !options.TryGetValue("--interrupt-directory", out directory))
            {
                Console.Error.WriteLine("usage: Run.mpeg2dvrms.exe -i <input> -o <output> -l <length> --interrupt-name <name> --interrupt-directory <folder> [--disable-file-logging] [--content-title <title>]");
                return ErrorInvalidParameter;
            }

            string title;
            options.TryGetValue("--content-title", out title);

            string interruptPath = Path.Combine(directory, name + MessageConstants.INTERRUPT_EXTENSION);
            if (File.Exists(interruptPath))
            {
                File.Delete(interruptPath);
            }

            ConversionActivity activity = ConversionActivity.CreateWriter(directory, name, input, output);
            activity.DownloadTotal = long.Parse(length, CultureInfo.InvariantCulture);
            activity.IsDownloading = true;
            activity.Write();

            int code = Convert(input, output, title, activity, interruptPath);

            if (code == 0)
            {
                activity.CurrentFileSize = new FileInfo(output).Length;
                activity.DownloadCurrent = activity.CurrentFileSize;
                activity.PercentComplete = 100;
            }

            activity.IsDownloading = false;
            activity.Write();
            return code;
        }

        private static int Convert(string input, string output, string title, ConversionActivity activity, string interruptPath)
        {
            Uri uri;
            bool isLocal = !Uri.TryCreate(input, UriKind.Absolute, out uri) || uri.IsFile;
            if (isLocal && !File.Exists(uri != null && uri.IsFile ? uri.LocalPath : input))
            {
                Console.Error.WriteLine("Input not found: " + input);
                return ErrorFileNotFound;
            }

            string format = string.Equals(Path.GetExtension(output), ".dvr-ms", StringComparison.OrdinalIgnoreCase) ? "asf" : "wtv";
            ProcessStartInfo startInfo = new ProcessStartInfo("ffmpeg")
            {
                Arguments = string.Format(
                    "-nostdin -y -hide_banner -loglevel error -i {0} -c copy -metadata {1} -f {2} -progress pipe:1 -nostats {3}",
                    Quote(input), Quote("title=" + title), format, Quote(output)),
                UseShellExecute = false,
                RedirectStandardOutput = true
            };

            using (Process ffmpeg = Process.Start(startInfo))
            {
                bool interrupted = false;
                Thread watcher = new Thread(() =>
                {
                    while (!ffmpeg.HasExited)
                    {
                        if (File.Exists(interruptPath))
                        {
                            interrupted = true;
                            File.Delete(interruptPath);
                            try
                            {
                                ffmpeg.Kill();
                            }
                            catch (InvalidOperationException)
                            {
                                // ffmpeg had just finished.
                            }

                            return;
                        }

                        Thread.Sleep(200);
                    }
                }) { IsBackground = true };
                watcher.Start();

                string line;
                while ((line = ffmpeg.StandardOutput.ReadLine()) != null)
                {
                    long size;
                    if (line.StartsWith("total_size=", StringComparison.Ordinal)
                        && long.TryParse(line.Substring("total_size=".Length), NumberStyles.Integer, CultureInfo.InvariantCulture, out size))
                    {
                        activity.DownloadCurrent = size;
                        activity.CurrentFileSize = File.Exists(output) ? new FileInfo(output).Length : 0;
                        activity.PercentComplete = activity.DownloadTotal > 0 ? (int)(size * 100 / activity.DownloadTotal) : 0;
                        activity.Write();
                    }
                }

                ffmpeg.WaitForExit();
                watcher.Join();

                if (interrupted)
                {
                    return ErrorInterrupted;
                }

                return ffmpeg.ExitCode == 0 ? 0 : ErrorInvalidData;
            }
        }

        /// <summary>
        /// One argument for ffmpeg's command line, as Mono splits it: in double quotes, with
        /// backslashes and quotes escaped.
        /// </summary>
        private static string Quote(string value)
        {
            return "\"" + (value ?? string.Empty).Replace("\\", "\\\\").Replace("\"", "\\\"") + "\"";
        }
    }
}
