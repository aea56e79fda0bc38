// Stand-in of the Windows Media Center host for running tubeCore here: the host's program. It loads
// tubeCore.dll from its own folder, initializes and launches the add-in's entry class, prints each
// page shown and what can be invoked on it, and reads typed lines (also from a pipe; it ends at EOF).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using Microsoft.MediaCenter.Hosting;
using Microsoft.MediaCenter.UI;

namespace MediaCenterShell
{
    /// <summary>
    /// Loads tubeCore.dll from this program's folder, has the shell initialize and launch its first
    /// concrete IAddInEntryPoint class, feeds typed lines to the shell until end of input or a
    /// false answer, then runs Uninitialize on the application thread, waiting up to five seconds,
    /// and exits.
    /// </summary>
    internal static class Program
    {
        private static int Main()
        {
            var path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "tubeCore.dll");
            var addIn = Assembly.LoadFrom(path);
            var entryType = LoadableTypes(addIn).FirstOrDefault(t => t.IsClass && !t.IsAbstract && typeof(IAddInEntryPoint).IsAssignableFrom(t));
            if (entryType == null)
            {
                Console.Error.WriteLine("{0} has no class implementing IAddInEntryPoint.", path);
                return 1;
            }

            var host = new AddInHost();
            var shell = new Shell(host);
            var entryPoint = (IAddInEntryPoint)Activator.CreateInstance(entryType, true);
            var module = entryPoint as IAddInModule;

            Console.WriteLine("launching {0}", entryType.FullName);
            shell.Run(() =>
            {
                if (module != null)
                {
                    var appInfo = new Dictionary<string, object> { { "Title", addIn.GetName().Name } };
                    var entryPointInfo = new Dictionary<string, object>
                    {
                        { "Title", addIn.GetName().Name },
                        { "AddIn", entryType.FullName + ", " + addIn.GetName().Name }
                    };
                    module.Initialize(appInfo, entryPointInfo);
                }

                entryPoint.Launch(host);
            });

            Console.WriteLine(Shell.Help);
            string line;
            while ((line = Console.ReadLine()) != null && shell.Execute(line.Trim()))
            {
            }

            if (module != null)
            {
                var done = new ManualResetEvent(false);
                Microsoft.MediaCenter.UI.Application.DeferredInvoke(args =>
                {
                    module.Uninitialize();
                    done.Set();
                });
                done.WaitOne(5000);
            }

            Environment.Exit(0);
            return 0;
        }

        private static IEnumerable<Type> LoadableTypes(Assembly assembly)
        {
            try
            {
                return assembly.GetTypes();
            }
            catch (ReflectionTypeLoadException e)
            {
                return e.Types.Where(t => t != null);
            }
        }
    }
}
