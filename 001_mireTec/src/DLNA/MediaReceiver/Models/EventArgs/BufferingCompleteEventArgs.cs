using System;
using System.IO;

namespace mireTec.DLNA.MediaReceiver.Models.EventArgs
{
    /// <summary>
    /// Event data for enough of an item buffered to start playback: the buffered file, and the
    /// address it is played from (the file itself, or the streaming server's address for it).
    /// </summary>
    public class BufferingCompleteEventArgs : System.EventArgs
    {
        public BufferingCompleteEventArgs(FileInfo mediaFile)
        {
            MediaFile = mediaFile;
            PlaybackUri = new Uri(mediaFile.FullName);
        }

        public BufferingCompleteEventArgs(FileInfo mediaFile, string streamingServerAddress, int streamingPort)
        {
            MediaFile = mediaFile;
            PlaybackUri = new UriBuilder(Uri.UriSchemeHttp, streamingServerAddress, streamingPort, mediaFile.Name).Uri;
        }

        public FileInfo MediaFile { get; private set; }

        public Uri PlaybackUri { get; private set; }
    }
}
