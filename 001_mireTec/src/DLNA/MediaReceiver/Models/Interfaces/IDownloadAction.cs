/*
 * Contract for downloading an AVItem to a local file, either blocking through Download or in the
 * background through DownloadAsync; the userState object identifies a background download,
 * matching the Object key type of DownloadInformations and the argument of DownloadCancelAsync.
 */
using System;
using System.Collections.Generic;
using mireTec.DLNA.MediaReceiver.Models.EventArgs;
using mireTec.DLNA.MediaReceiver.Models.LegacyEntities;

namespace mireTec.DLNA.MediaReceiver.Models.Interfaces
{
    public interface IDownloadAction
    {
        event EventHandler<DownloadEventArgs> ProgressChanged;
        void OnProgressChanged(DownloadEventArgs e);

        event EventHandler<DownloadEventArgs> TriggerProgressChanged;
        void OnTriggerProgressChanged(DownloadEventArgs e);

        event EventHandler<DownloadCompleteEventArgs> DownloadCompleted;
        void OnDownloadCompleted(DownloadCompleteEventArgs e);

        Dictionary<Object, IDownloadInformation> DownloadInformations { get;}

        bool PreAllocateFile { get; set; }

        void Download(AVItem item, Guid baseFileNameGuid);

        void DownloadAsync(AVItem item, Guid baseFileNameGuid, Object userState);

        void DownloadCancelAsync(Object userState);
    }
}
