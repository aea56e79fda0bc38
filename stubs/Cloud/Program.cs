// Stand-in of the maker's cloud service on 127.0.0.1, for running and testing this project.
// Usage: mono CloudService.exe <dataFolder> [port]
// Serves http://127.0.0.1:<port>/General.svc (contract IGeneral, BasicHttpBinding) and the
// external-IP look-up at http://127.0.0.1:<port>/ip; the NDFD weather service at
// http://127.0.0.1:<port>/NDFD.svc (contract ndfdXMLPortType), the ZIP-by-IP look-up at /zip and
// the weather icons at /weather/icons/. Runs until Ctrl-C or SIGTERM.
namespace CloudService
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.IO;
    using System.ServiceModel;
    using System.Threading;
    using System.Xml;
    using mireTec.Services.Cloud;
    using mireTec.Services.Weather.NDFD;

    internal static class Program
    {
        private static int Main(string[] args)
        {
            if (args.Length < 1 || !Directory.Exists(args[0]))
            {
                Console.Error.WriteLine("usage: mono CloudService.exe <dataFolder> [port]");
                return 1;
            }

            string dataFolder = Path.GetFullPath(args[0]);
            int port = args.Length > 1 ? int.Parse(args[1], CultureInfo.InvariantCulture) : 52200;
            string baseAddress = string.Format(CultureInfo.InvariantCulture, "http://127.0.0.1:{0}/", port);

            var hosts = new List<ServiceHost>();
            hosts.Add(Host(new GeneralService(dataFolder), typeof(IGeneral), baseAddress + "General.svc"));
            hosts.Add(Host(new WeatherService(dataFolder, baseAddress), typeof(ndfdXMLPortType), baseAddress + "NDFD.svc"));

            var lookups = new Lookups(dataFolder, baseAddress);
            lookups.Start();

            Console.WriteLine("CloudService listening: " + baseAddress + " (data folder " + dataFolder + ")");
            Console.Out.Flush();

            var stop = new ManualResetEvent(false);
            Console.CancelKeyPress += (sender, e) =>
            {
                e.Cancel = true;
                stop.Set();
            };
            stop.WaitOne();

            lookups.Stop();
            foreach (ServiceHost host in hosts)
            {
                host.Close();
            }

            return 0;
        }

        /// <summary>
        /// Hosts one service object on a BasicHttpBinding address, with room for uploaded files.
        /// Exact host name matching makes Mono listen on 127.0.0.1 only (not on every address)
        /// and lets the look-up share the port.
        /// </summary>
        private static ServiceHost Host(object service, Type contract, string address)
        {
            var binding = new BasicHttpBinding
            {
                MaxReceivedMessageSize = int.MaxValue,
                ReaderQuotas = XmlDictionaryReaderQuotas.Max,
                HostNameComparisonMode = HostNameComparisonMode.Exact
            };
            var host = new ServiceHost(service);
            host.AddServiceEndpoint(contract, binding, address);
            host.Open();
            return host;
        }
    }
}
