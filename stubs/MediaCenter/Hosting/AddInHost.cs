// Stand-in of the Windows Media Center host for running tubeCore here: the host an add-in is
// launched in, and the add-in's entry interfaces.
using System;
using System.Collections.Generic;

namespace Microsoft.MediaCenter.Hosting
{
    /// <summary>
    /// Implemented by the add-in class the host loads.
    /// </summary>
    public interface IAddInModule
    {
        void Initialize(Dictionary<string, object> appInfo, Dictionary<string, object> entryPointInfo);

        void Uninitialize();
    }

    /// <summary>
    /// Implemented by the add-in class the host launches.
    /// </summary>
    public interface IAddInEntryPoint
    {
        void Launch(AddInHost host);
    }

    public class AddInHost
    {
        /// <summary>
        /// Host side: made once by the host program; it becomes Current.
        /// </summary>
        internal AddInHost()
        {
            MediaCenterEnvironment = new MediaCenterEnvironment();
            Current = this;
        }

        public static AddInHost Current { get; private set; }

        public MediaCenterEnvironment MediaCenterEnvironment { get; private set; }

        /// <summary>
        /// Host side: a page session has shown a page (its URI and properties).
        /// </summary>
        internal event Action<PageSession, string, IDictionary<string, object>> PageShown;

        /// <summary>
        /// Host side: something for the user to see (a dialog, playback, a page that cannot open).
        /// </summary>
        internal event Action<string> Notice;

        internal static void ShowPage(PageSession session, string source, IDictionary<string, object> properties)
        {
            var host = Current;
            if (host != null && host.PageShown != null)
            {
                host.PageShown(session, source, properties);
            }
        }

        internal static void Tell(string text)
        {
            var host = Current;
            if (host != null && host.Notice != null)
            {
                host.Notice(text);
            }
        }
    }
}
