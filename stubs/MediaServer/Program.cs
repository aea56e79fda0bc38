// Stand-in DLNA media server on 127.0.0.1, for running and testing this project.
// Usage: mono MediaServer.exe <folder> [port] [friendlyName]
// Runs until Ctrl-C or SIGTERM.
namespace MediaServer
{
    using System;
    using System.Globalization;
    using System.IO;
    using System.Threading;

    internal static class Program
    {
        private static int Main(string[] args)
        {
            if (args.Length < 1 || !Directory.Exists(args[0]))
            {
                Console.Error.WriteLine("usage: mono MediaServer.exe <folder> [port] [friendlyName]");
                return 1;
            }

            int port = args.Length > 1 ? int.Parse(args[1], CultureInfo.InvariantCulture) : 52100;
            string friendlyName = args.Length > 2 ? args[2] : "Stand-in Media Server";

            Server server = new Server(args[0], port, friendlyName);
            server.Start();
            Console.WriteLine("MediaServer listening: " + server.DescriptionURL);
            Console.Out.Flush();

            ManualResetEvent stop = new ManualResetEvent(false);
            Console.CancelKeyPress += (sender, e) =>
            {
                e.Cancel = true;
                stop.Set();
            };
            stop.WaitOne();
            server.Stop();
            return 0;
        }
    }
}
