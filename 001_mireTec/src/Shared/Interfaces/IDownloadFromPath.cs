/*
 * Contract for a downloader: Download starts the work and Cancel stops it. Events report progress
 * and stopping, and ask the host for a UPnP device by name.
 */
namespace mireTec.Shared.Interfaces {
    using System;
    using OpenSource.UPnP;
    using Shared.Conversion;
    
    public interface IDownloadFromPath {
        event EventHandler<LaunchDlnaStopConversionEventArgs> DownloadingStopped;
        event EventHandler<SystemUpdateProgressEventArgs> DisplayProgress;
        event EventHandler<SystemUpdateProgressEventArgs> SaveProgress;
        event GetDeviceDelegate GetDevice;
        void Download(Download download);
        void Cancel();
    }
}
