/*
 * Contract for buffering an AVItem to local files before playback: StartBuffering takes the item,
 * a Guid and a buffer time, Stop and ClearBuffers end and discard that work, and progress and
 * completion come back through events, each paired with a public On method that raises it.
 */
using System;
using System.IO;
using mireTec.DLNA.MediaReceiver.Models.EventArgs;
using mireTec.DLNA.MediaReceiver.Models.LegacyEntities;

namespace mireTec.DLNA.MediaReceiver.Models.Interfaces
{
    public interface IBufferingAction
    {
        IDownloadAction DownloadAction { get; }

        /// <summary>
        /// Both progress events carry DownloadEventArgs, so one handler can serve either.
        /// </summary>
        event EventHandler<DownloadEventArgs> ProgressChanged;
        void OnProgressChanged(DownloadEventArgs e);

        event EventHandler<DownloadEventArgs> TriggerProgressChanged;
        void OnTriggerProgressChanged(DownloadEventArgs e);

        event EventHandler<BufferingCompleteEventArgs> BufferingComplete;
        void OnBufferingComplete(BufferingCompleteEventArgs e);

        void StartBuffering(AVItem item, Guid baseFileNameGuid, TimeSpan bufferTime);
        void Stop();
        void ClearBuffers();

        Boolean IsDownloading { get; }

        UInt64 BufferSizeInBytes { get; set; }
        UInt64 DefaultBufferSizeInBytes { get; set; }
        DirectoryInfo BufferedFilesDirectory { get; set; }

        String StreamingServerAddress { get; set; }
        Int32 StreamingPort { get; set; }

        Boolean OverrideBufferCalculation { get; set; }

        Boolean PreAllocateFile { get; set;  }

        UInt64 CalculateBufferSize();

        UInt64 DefaultPreAllocationSizeInBytes { get; set; }
    }
}
