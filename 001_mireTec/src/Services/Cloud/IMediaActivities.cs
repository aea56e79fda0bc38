/*
 * Contract for reporting when a download or a playback starts and stops; each call returns a bool.
 */
using mireTec.DLNA.MediaReceiver.Models.LegacyEntities;
using mireTec.Shared;

namespace mireTec.Services.Cloud
{
    public interface IMediaActivities : IActivities
    {
        bool DownloadStarted(Download download);
        bool DownloadStopped(Download download);
        bool PlaybackStarted(AVItem item);
        bool PlaybackStopped(AVItem item);
    }
}
