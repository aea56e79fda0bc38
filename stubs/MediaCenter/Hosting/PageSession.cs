// Stand-in of the Windows Media Center host for running tubeCore here: page sessions. A page opens
// only if the add-in assembly holds its resource; there is no markup engine, so the host is told
// the page and its properties.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Resources;

namespace Microsoft.MediaCenter.Hosting
{
    public class PageSession
    {
        public void GoToPage(string source)
        {
            GoToPage(source, null);
        }

        public virtual void GoToPage(string source, IDictionary<string, object> uiProperties)
        {
            LoadPage(source, null, uiProperties);
        }

        /// <summary>
        /// Shows the page without recording it in any history. sourceData is not used here.
        /// </summary>
        protected virtual void LoadPage(string source, object sourceData, IDictionary<string, object> uiProperties)
        {
            Open(source, uiProperties);
        }

        internal bool Open(string source, IDictionary<string, object> uiProperties)
        {
            if (!HasPageResource(source))
            {
                AddInHost.Tell("page not found: " + source);
                return false;
            }

            AddInHost.ShowPage(this, source, uiProperties);
            return true;
        }

        /// <summary>
        /// A URI resx://tubeCore/tubeCore.Resources/MainMenu names the assembly tubeCore, the
        /// resource base name tubeCore.Resources and the resource MainMenu.
        /// </summary>
        private static bool HasPageResource(string source)
        {
            const string Scheme = "resx://";
            if (source == null || !source.StartsWith(Scheme, StringComparison.OrdinalIgnoreCase))
            {
                return false;
            }

            var parts = source.Substring(Scheme.Length).Split('/');
            if (parts.Length != 3)
            {
                return false;
            }

            try
            {
                var assembly = AppDomain.CurrentDomain.GetAssemblies().FirstOrDefault(a => a.GetName().Name == parts[0])
                               ?? Assembly.Load(parts[0]);
                return new ResourceManager(parts[1], assembly).GetObject(parts[2]) != null;
            }
            catch (Exception e)
            {
                AddInHost.Tell(string.Format("cannot read {0}: {1}", source, e.Message));
                return false;
            }
        }
    }

    /// <summary>
    /// Keeps the pages gone to, so that BackPage returns to the one before.
    /// </summary>
    public class HistoryOrientedPageSession : PageSession
    {
        private readonly List<KeyValuePair<string, IDictionary<string, object>>> _history = new List<KeyValuePair<string, IDictionary<string, object>>>();

        public override void GoToPage(string source, IDictionary<string, object> uiProperties)
        {
            if (Open(source, uiProperties))
            {
                lock (_history)
                {
                    _history.Add(new KeyValuePair<string, IDictionary<string, object>>(source, uiProperties));
                }
            }
        }

        /// <summary>
        /// Shows the page gone to before the last one again; does nothing with no such page.
        /// </summary>
        public void BackPage()
        {
            KeyValuePair<string, IDictionary<string, object>> page;
            lock (_history)
            {
                if (_history.Count < 2)
                {
                    AddInHost.Tell("no earlier page");
                    return;
                }

                _history.RemoveAt(_history.Count - 1);
                page = _history[_history.Count - 1];
            }

            Open(page.Key, page.Value);
        }
    }
}
