/*
 * Does not run a conversion itself; it builds the command path and arguments for a WTV conversion
 * and hands them to OnDataAvailable as a LaunchCommandAndArguments. StartConversion runs
 * Initialize and then RequestConversion, which reaches RequestConversionToWtv unless the output
 * file already exists. When the file exists, no command is raised. Stopping, cancellation and
 * DVR-MS requests throw NotSupportedException, and IsConversionActive always reports false.
 */
using System;
using mireTec.DLNA.MediaReceiver.Models.LegacyEntities;

namespace mireTec.Shared.Conversion
{
    public class LaunchMpeg2DvrmsGetCommand : LaunchMpeg2DvrmsBase
    {
        public LaunchMpeg2DvrmsGetCommand()
            : base(false)
        {
            // Fixed to WTV, because the DVR-MS override below only throws.
            ConversionRequestType = MessageConstants.ConversionRequestType.Wtv;
        }
        public string Command { get; private set; }
        public string Arguments { get; private set; }
        public override bool StopConversion(bool success, object state)
        {
            throw new NotSupportedException();
        }
        /// <summary>
        /// Returns true after the command is handed on, or after an existing output file is found;
        /// in that case Command and Arguments stay unset.
        /// </summary>
        public override bool StartConversion(AVItem avItem, object state)
        {
            Initialize(avItem);
            State = state;
            var playbackFile = GetPlaybackFile();
            var contentLength = Convert.ToInt64(avItem.Size) + ContentPadding;
            RequestConversion(avItem.PlaybackUri.AbsoluteUri, playbackFile.FullName, contentLength, avItem.Title);
            return true;            
        }

        protected override void RequestConversionToDvrms(string input, string output, long contentLength, string contentTitle)
        {
            throw new NotSupportedException();
        }
        protected override void RequestConversionToWtv(string input, string output, long contentLength, string contentTitle)
        {
            Command = Factory.GetRunMpeg2DvrmsCommandLinePath();
            Arguments = Factory.CreateRunMpeg2DvrmsCommandLineArguments(input, output, contentLength, FileIdentifier.ToString(), contentTitle);
            // Subscribers get the prepared launch data synchronously on this thread.
            DataAvailable(new LaunchCommandAndArguments(Command, Arguments));
        }
        protected override void RequestConversionCancellation(string output)
        {
            throw new NotSupportedException();
        }

        public override bool IsConversionActive
        {
            get { return false; }  
        }

    }
    public class LaunchCommandAndArguments
    {
        public LaunchCommandAndArguments(string command, string arguments)
        {
            Command = command;
            Arguments = arguments;
        }
        public string Arguments { get; set; }
        public string Command { get; set; }
    }
}
