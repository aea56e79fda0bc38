// Stand-in of the Windows Media Center host for running tubeCore here: the record of what the
// add-in asked the host to play (host side only; tubeCore imports this namespace but uses none
// of it).
namespace Microsoft.MediaCenter.Media
{
    internal class PlayedMedia
    {
        public PlayedMedia(MediaType mediaType, string media, bool addToQueue)
        {
            MediaType = mediaType;
            Media = media;
            AddToQueue = addToQueue;
        }

        public MediaType MediaType { get; private set; }

        public string Media { get; private set; }

        public bool AddToQueue { get; private set; }
    }
}
