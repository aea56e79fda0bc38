/*
 * Adapts Factory.Converter to the IMpeg2Dvrms interface. The three convert methods all forward to
 * one private ConvertTo, which does not use isUrl and does not change with the target format. The
 * converter from the latest run is kept so that IsActive and Interrupt, which the agent calls from
 * other threads, reach the conversion while Execute is still running. The latest exit code is kept
 * for GetExceptionInfo.
 */
namespace mireTec.Converter.Agent
{
    using System;

    using mireTec.Shared;
    using mireTec.Shared.Conversion;
    using mireTec.Shared.Interfaces;

    public class Mpeg2DvrmsCommandLine : IMpeg2Dvrms
    {
        /// <summary>
        /// Exit code of the last Execute call; it starts at -10000, which GetExceptionInfo reports
        /// if no run has finished.
        /// </summary>
        private int _runErrorCode;
        private Factory.Converter _converter;

        public Mpeg2DvrmsCommandLine()
        {
            _runErrorCode = -10000;
        }

        private bool ConvertTo(Guid fileIdentifier, string inputPath, string outputPath, long contentLength, string contentTitle, string contentDescription, TimeSpan contentDuration)
        {
            Logger.TraceInfo("calling Factory.Converter({0}, {1}, {2},  {3}, {4}, {5}, {6})",
                fileIdentifier, inputPath, outputPath, contentLength, contentTitle, contentDuration, contentDescription);            
            // Stored before Execute so that a concurrent IsActive or Interrupt call sees this run;
            // the constructor takes duration before description.
            _converter = new Factory.Converter(fileIdentifier, inputPath, outputPath, contentLength, contentTitle, contentDuration, contentDescription);
            _runErrorCode = _converter.Execute();
            // Success means an exit code of exactly 0.
            return _runErrorCode == 0;
        }

        public bool ConvertToDvrms(Guid fileIdentifier, string inputPath, string outputPath, bool isUrl, long contentLength, string contentTitle, string contentDescription, TimeSpan contentDuration)
        {
            return ConvertTo(fileIdentifier, inputPath, outputPath, contentLength, contentTitle, contentDescription, contentDuration);
        }

        public bool ConvertToWmv(Guid fileIdentifier, string inputPath, string outputPath, bool isUrl, long contentLength, string contentTitle, string contentDescription, TimeSpan contentDuration)
        {
            return ConvertTo(fileIdentifier, inputPath, outputPath, contentLength, contentTitle, contentDescription, contentDuration);
        }

        public bool ConvertToWtv(Guid fileIdentifier, string inputPath, string outputPath, bool isUrl, long contentLength, string contentTitle, string contentDescription, TimeSpan contentDuration)
        {
            return ConvertTo(fileIdentifier, inputPath, outputPath, contentLength, contentTitle, contentDescription, contentDuration);
        }

        public bool IsActive()
        {
            return _converter != null && _converter.IsActive();
        }

        /// <summary>
        /// Both overloads return true whether or not there is a converter to interrupt.
        /// </summary>
        public bool Interrupt()
        {
            if (_converter != null)
                _converter.Interrupt();
            return true;
        }

        public bool Interrupt(uint timeout)
        {
            if (_converter != null)
                _converter.Interrupt(timeout);
            return true;
        }

        public bool GetExceptionInfo(out int error, out string errorString)
        {
            error = _runErrorCode;
            // Turns the stored code into message text through Factory; it returns true every time,
            // so the agent always takes this message when a conversion fails.
            errorString = Factory.GetWindowsSystemErrorMessage(_runErrorCode);
            return true;
        }

    }
}
