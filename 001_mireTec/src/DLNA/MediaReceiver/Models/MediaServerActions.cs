/*
 * Bundles the browsing, buffering and download actions; MediaServerModel builds it once in its
 * constructor, so callers of its Actions share these same objects.
 */
using mireTec.DLNA.MediaReceiver.Models.Interfaces;

namespace mireTec.DLNA.MediaReceiver.Models
{
    /// <summary>
    /// The actions of the media server model.
    /// </summary>
    public class MediaServerActions
    {
        /// <summary>
        /// ContentDirectory may be the real actions or the simulator, which MediaServerModel picks
        /// from the mock path given to Start.
        /// </summary>
        internal MediaServerActions(IContentDirectoryActions contentDirectory, IBufferingAction buffering, IDownloadAction download)
        {
            ContentDirectory = contentDirectory;
            Buffering = buffering;
            Download = download;
        }

        public IContentDirectoryActions ContentDirectory { get; private set; }

        public IBufferingAction Buffering { get; private set; }

        public IDownloadAction Download { get; private set; }
    }
}
