using System.Collections.Generic;
using mireTec.DLNA.MediaReceiver.Models.Interfaces;

namespace mireTec.DLNA.MediaReceiver.Models
{
    /// <summary>
    /// The one media receiver model of the process: its actions on media servers and the downloads
    /// it has started. Start picks the real content directory actions, or the simulator that reads
    /// recorded replies from a mock path.
    /// </summary>
    public class MediaServerModel
    {
        private static readonly object SyncRoot = new object();

        private static MediaServerModel _instance;

        private MediaServerModel(string mockPath)
        {
            IContentDirectoryActions contentDirectory;
            if (string.IsNullOrEmpty(mockPath))
            {
                contentDirectory = new ContentDirectoryActions();
            }
            else
            {
                contentDirectory = new ContentDirectoryActionsSimulator();
            }

            Actions = new MediaServerActions(contentDirectory, new BufferingAction(), new DownloadAction());
            DownloadInformations = new List<IDownloadInformation>();
        }

        public static bool IsStarted
        {
            get { return _instance != null; }
        }

        /// <summary>
        /// Gets the folder of recorded Browse replies, or null when real devices are used.
        /// </summary>
        public static string MockPath { get; private set; }

        public MediaServerActions Actions { get; private set; }

        public List<IDownloadInformation> DownloadInformations { get; private set; }

        public static void Start()
        {
            Start(null);
        }

        /// <summary>
        /// Creates the model once; later calls keep the model already started.
        /// </summary>
        public static void Start(string mockPath)
        {
            lock (SyncRoot)
            {
                if (_instance == null)
                {
                    MockPath = mockPath;
                    _instance = new MediaServerModel(mockPath);
                }
            }
        }

        /// <summary>
        /// Returns the model, starting it without a mock path if it has not been started.
        /// </summary>
        public static MediaServerModel GetInstance()
        {
            lock (SyncRoot)
            {
                if (_instance == null)
                {
                    Start();
                }

                return _instance;
            }
        }
    }
}
