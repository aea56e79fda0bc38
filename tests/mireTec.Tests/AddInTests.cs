using System;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Threading;
using Xunit;

namespace mireTec.Tests
{
    /// <summary>
    /// Starts the add-in as Media Center does: the stand-in host's shell calls tubeCore's entry class.
    /// The shell runs as a process (a copy of bin/MediaCenterShell.exe with its own .exe.config) and is
    /// driven through its standard input and output, with the media server stand-in on port 52170.
    /// </summary>
    public class AddInTests
    {
        private const string ServerName = "AddIn Test Server";

        private const string ShellName = "MediaCenterShell.AddInTests.exe";

        // No cloud in this test: its addresses lead to a port where nothing listens.
        private const string Settings = @"<?xml version=""1.0"" encoding=""utf-8""?>
<configuration>
  <appSettings>
    <add key=""StorageFolder"" value=""testdata/addin"" />
    <add key=""IPAddress"" value=""127.0.0.1"" />
    <add key=""UPnPDeviceLocations"" value=""http://127.0.0.1:52170/description.xml"" />
    <add key=""CloudServiceAddress"" value=""http://127.0.0.1:52171/General.svc"" />
    <add key=""ExternalIPAddressLookup"" value=""http://127.0.0.1:52171/ip"" />
    <add key=""WeatherServiceAddress"" value=""http://127.0.0.1:52171/NDFD.svc"" />
    <add key=""ZipCodeByIPLookup"" value=""http://127.0.0.1:52171/zip"" />
    <add key=""NotificationServicePort"" value=""52172"" />
  </appSettings>
</configuration>";

        [Fact]
        public void LaunchShowsTheStartupPageThenTheMainMenuWithTheMediaServer()
        {
            string bin = AppDomain.CurrentDomain.BaseDirectory;
            string folder = Path.Combine(Path.GetTempPath(), "mireTec-addin-" + Guid.NewGuid().ToString("N"));
            string shellPath = Path.Combine(bin, ShellName);
            Directory.CreateDirectory(folder);
            File.WriteAllBytes(Path.Combine(folder, "Intro.mpg"), new byte[1000]);
            File.Copy(Path.Combine(bin, "MediaCenterShell.exe"), shellPath, true);
            File.WriteAllText(shellPath + ".config", Settings);

            var output = new StringBuilder();
            string listed = "Page.Content[0]: command \"" + ServerName + "\"";
            Process server = Process.Start(new ProcessStartInfo(Path.Combine(bin, "MediaServer.exe"), "\"" + folder + "\" 52170 \"" + ServerName + "\"") { UseShellExecute = false, RedirectStandardOutput = true });
            Process shell = null;
            try
            {
                Assert.NotNull(server.StandardOutput.ReadLine());
                shell = Process.Start(new ProcessStartInfo(shellPath) { UseShellExecute = false, RedirectStandardInput = true, RedirectStandardOutput = true });
                shell.OutputDataReceived += (sender, e) => { lock (output) output.AppendLine(e.Data); };
                shell.BeginOutputReadLine();

                // The page is printed again on "show"; the server is listed once the add-in has found it.
                DateTime deadline = DateTime.Now.AddSeconds(60);
                while (!Text(output).Contains(listed) && DateTime.Now < deadline)
                {
                    shell.StandardInput.WriteLine("show");
                    Thread.Sleep(1000);
                }

                shell.StandardInput.WriteLine("quit");
                Assert.True(shell.WaitForExit(20000));
                shell.WaitForExit();
            }
            finally
            {
                if (shell != null && !shell.HasExited)
                {
                    shell.Kill();
                }

                if (!server.HasExited)
                {
                    server.Kill();
                }

                server.WaitForExit();
                File.Delete(shellPath);
                File.Delete(shellPath + ".config");
                Directory.Delete(folder, true);
            }

            string text = Text(output);
            int startup = text.IndexOf("page StartupPage", StringComparison.Ordinal);
            int menu = text.IndexOf("page MainMenu", StringComparison.Ordinal);
            Assert.True(startup >= 0 && startup < menu, text);
            // No licence key lists ship: the status is the new store's trial, not Unknown.
            Assert.Contains("Application.LicenseStatus = \"Trial (14 days remaining)\"", text);
            Assert.True(text.IndexOf(listed, menu, StringComparison.Ordinal) > menu, text);
        }

        /// <summary>
        /// Runs a copy of the shell (bin/<name>.exe, with the settings as its .exe.config and a
        /// registry of its own: HOME is a new temporary folder), sends it the lines one at a time,
        /// then quit, and returns all it printed. A line "?text" is not sent: the line before it is
        /// sent again each second until the output since that line holds the text (60 s at most).
        /// </summary>
        internal static string RunShell(string name, string settings, params string[] lines)
        {
            return RunShell(name, settings, null, lines);
        }

        /// <summary>
        /// RunShell, where a line "!text" is not sent: act is called with the text.
        /// </summary>
        internal static string RunShell(string name, string settings, Action<string> act, params string[] lines)
        {
            string home = Path.Combine(Path.GetTempPath(), name + "-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(home);
            try
            {
                return RunShellAt(home, name, settings, act, lines);
            }
            finally
            {
                Directory.Delete(home, true);
            }
        }

        /// <summary>
        /// RunShell with HOME, and so the registry, in the given folder, which stays for the next run.
        /// </summary>
        internal static string RunShellAt(string home, string name, string settings, params string[] lines)
        {
            return RunShellAt(home, name, settings, null, lines);
        }

        private static string RunShellAt(string home, string name, string settings, Action<string> act, string[] lines)
        {
            string bin = AppDomain.CurrentDomain.BaseDirectory;
            string shellPath = Path.Combine(bin, name + ".exe");
            Directory.CreateDirectory(home);
            File.Copy(Path.Combine(bin, "MediaCenterShell.exe"), shellPath, true);
            File.WriteAllText(shellPath + ".config", settings);

            var output = new StringBuilder();
            var start = new ProcessStartInfo(shellPath) { UseShellExecute = false, RedirectStandardInput = true, RedirectStandardOutput = true };
            start.EnvironmentVariables["HOME"] = home;
            Process shell = Process.Start(start);
            try
            {
                shell.OutputDataReceived += (sender, e) => { lock (output) output.AppendLine(e.Data); };
                shell.BeginOutputReadLine();
                string last = "show";
                int mark = 0;
                foreach (string line in lines)
                {
                    if (line.StartsWith("!", StringComparison.Ordinal))
                    {
                        act(line.Substring(1));
                        continue;
                    }

                    if (line.StartsWith("?", StringComparison.Ordinal))
                    {
                        DateTime deadline = DateTime.Now.AddSeconds(60);
                        while (Text(output).IndexOf(line.Substring(1), mark, StringComparison.Ordinal) < 0 && DateTime.Now < deadline)
                        {
                            Thread.Sleep(1000);
                            shell.StandardInput.WriteLine(last);
                        }

                        continue;
                    }

                    mark = Text(output).Length;
                    last = line;
                    shell.StandardInput.WriteLine(line);
                }

                shell.StandardInput.WriteLine("quit");
                shell.WaitForExit(20000);
            }
            finally
            {
                if (!shell.HasExited)
                {
                    shell.Kill();
                }

                shell.WaitForExit();
                File.Delete(shellPath);
                File.Delete(shellPath + ".config");
            }

            return Text(output);
        }

        private static string Text(StringBuilder output)
        {
            lock (output)
            {
                return output.ToString();
            }
        }
    }
}
