/*
 * Per-download state for one AVItem, holding its target file, a wait handle, a cancel flag and
 * byte counts; Download(byteTrigger) pairs with the OnByteTrigger handler, and Action links back
 * to an IDownloadAction.
 */
using System;
using System.IO;
using System.Threading;
using mireTec.DLNA.MediaReceiver.Models.LegacyEntities;

namespace mireTec.DLNA.MediaReceiver.Models.Interfaces
{
    public interface IDownloadInformation
    {
        EventHandler OnByteTrigger { get; set; }

        AVItem Item { get; }
        Guid ItemId { get; }

        Object UserState { get; }

        Boolean CancelDownload { get; set; }

        IDownloadAction Action { get; }
        void Download();
        void Download(UInt64 byteTrigger);

        FileInfo MediaFile { get; }

        EventWaitHandle Event { get; }

        Boolean PreAllocateDownloadFile { get; set; }

        UInt64 DefaultPreAllocationSizeInBytes { get; set; }

        Boolean SaveItemIcon { get; set; }

        Boolean IsDownloading { get; }
        UInt64 TotalBytesDownloaded { get; }
    }
}
