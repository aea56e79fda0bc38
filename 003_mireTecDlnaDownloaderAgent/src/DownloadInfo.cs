namespace mireTec.DlnaDownloader.Agent
{
    using mireTec.Shared;
    using mireTec.Shared.Interfaces;

    /// <summary>
    ///   The download a downloader is working on, passed with its progress and stop events.
    /// </summary>
    public class DownloadInfo
    {
        /// <summary>
        ///   Initializes a new instance of the <see cref="DownloadInfo" /> class.
        /// </summary>
        /// <param name="downloader"> The downloader it belongs to. </param>
        public DownloadInfo(IDownloadFromPath downloader)
        {
            this.Downloader = downloader;
        }

        /// <summary>
        ///   Gets or sets the download being worked on; null until a download starts.
        /// </summary>
        public Download Download { get; set; }

        /// <summary>
        ///   Gets the downloader doing the work.
        /// </summary>
        public IDownloadFromPath Downloader { get; private set; }
    }
}
