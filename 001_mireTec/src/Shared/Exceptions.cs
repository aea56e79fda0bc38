namespace mireTec.Shared
{
    using System;

    public class mireTecException : Exception
    {
        public mireTecException(string message) : base(message) { }

        public mireTecException(string message, Exception innerException) : base(message, innerException) { }
    }

    public class DownloadInterruptedException : mireTecException
    {
        public DownloadInterruptedException(string message) : base(message) { }

        public DownloadInterruptedException(string message, Exception innerException) : base(message, innerException) { }
    }

    /// <summary>
    /// The media server named by a download could not be found.
    /// </summary>
    public class DeviceLocateException : mireTecException
    {
        public DeviceLocateException(string message, string deviceName) : base(message)
        {
            DeviceName = deviceName;
        }

        public string DeviceName { get; private set; }
    }

    /// <summary>
    /// The item a download's path names could not be found on its media server.
    /// </summary>
    public class PathLocateException : mireTecException
    {
        public PathLocateException(string message, string path) : base(message)
        {
            Path = path;
        }

        public string Path { get; private set; }
    }
}
