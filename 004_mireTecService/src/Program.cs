/*
 * Hosts the agent loader in one of two ways: handed to the service runtime, or, with --console
 * among the arguments, run in the foreground, where Main itself calls OnStart and then OnStop in
 * the order the runtime would.
 */
using System;
using System.ServiceProcess;
using Mono.Unix;
using Mono.Unix.Native;

namespace mireTec.Service
{
    /// <summary>
    /// The service program: hosts the agents through Loader, as a service (mono-service) or, with
    /// --console, in the foreground until Ctrl-C or SIGTERM.
    /// </summary>
    public class Program : ServiceBase
    {
        public const string Name = "mireTec Service";

        private readonly Loader _loader = new Loader(Name);

        public Program()
        {
            ServiceName = Name;
        }

        public static void Main(string[] args)
        {
            // Without --console, ServiceBase.Run hands the process to the service runtime, which
            // calls OnStart and OnStop.
            if (Array.IndexOf(args, "--console") < 0)
            {
                Run(new Program());
                return;
            }

            var program = new Program();
            program.OnStart(args);
            Console.WriteLine("{0} started; Ctrl-C or SIGTERM stops it.", Name);
            // Blocks the main thread until either signal arrives; only then is the loader stopped.
            UnixSignal.WaitAny(new[] { new UnixSignal(Signum.SIGINT), new UnixSignal(Signum.SIGTERM) });
            program.OnStop();
            Console.WriteLine("{0} stopped.", Name);
        }

        protected override void OnStart(string[] args)
        {
            _loader.Initialize();
            _loader.Start();
        }

        protected override void OnStop()
        {
            _loader.Stop();
        }
    }
}
