/*
 * Converts an input path or URL to DVR-MS, WMV or WTV, each call taking the same identifier, paths
 * and content metadata. IsActive, Interrupt (optionally with a timeout) and GetExceptionInfo's out
 * error code and text cover a conversion's state.
 */
namespace mireTec.Shared.Interfaces {
    using System;

    public interface IMpeg2Dvrms {
        bool ConvertToDvrms(Guid fileIdentifier, string inputPath, string outputPath, bool isUrl, long contentLength, string contentTitle, string contentDescription, TimeSpan contentDuration);
        bool ConvertToWmv(Guid fileIdentifier, string inputPath, string outputPath, bool isUrl, long contentLength, string contentTitle, string contentDescription, TimeSpan contentDuration);
        bool ConvertToWtv(Guid fileIdentifier, string inputPath, string outputPath, bool isUrl, long contentLength, string contentTitle, string contentDescription, TimeSpan contentDuration);
        bool IsActive();
        bool Interrupt();
        bool Interrupt(uint timeout);
        bool GetExceptionInfo(out int error, out string errorString);
    }
}
