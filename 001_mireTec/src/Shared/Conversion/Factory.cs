/*
 * Exchanges conversion work through files in one shared storage folder, and runs the external
 * converter executable. Requests, cancellations and responses are built as XML-serializable
 * message objects and written as <name>.request or <name>.response files, where the name is the
 * file identifier. The readers rebuild the same paths and deserialize those files. The converter
 * is started with quoted arguments that carry an interrupt name and the storage folder, which
 * match the <name>.interrupt file that WriteInterruptFile writes with a timeout. Waiting on the
 * child is a polling loop that a shared static flag can cut short, and Converter wraps one such
 * run together with its Process handle.
 */
using System;
using System.Threading;
using System.IO;
using System.Diagnostics;
using System.ComponentModel;
using System.Text;

using mireTec.Shared.Conversion.Messages;

namespace mireTec.Shared.Conversion
{
    /// <summary>
    /// All members are static, and the only shared mutable state is InterruptConversionProcess;
    /// every path is otherwise derived from MessageConstants and Utility settings on each call.
    /// </summary>
    public static class Factory
    {
        /// <summary>
        /// Maps the message kind to the file suffix that the Clear*Files patterns also match. Any
        /// other enum value throws ArgumentOutOfRangeException, so a new DataSetFileType needs a
        /// case here.
        /// </summary>
        public static string GetDataSetFileExtension(MessageConstants.DataSetFileType fileType)
        {
            switch (fileType)
            {
                case MessageConstants.DataSetFileType.Request:
                    return ".request";
                case MessageConstants.DataSetFileType.Response:
                    return ".response";
                default:
                    throw new ArgumentOutOfRangeException("fileType");
            }
        }

        public static string GetRequestFilePath(string filename)
        {
            return Factory.GetDataSetFilePath(filename, MessageConstants.DataSetFileType.Request);
        }

        public static string GetResponseFilePath(string filename)
        {
            return Factory.GetDataSetFilePath(filename, MessageConstants.DataSetFileType.Response);
        }

        /// <summary>
        /// Any extension on filename is dropped before the suffix is added. For Request, "abc",
        /// "abc.request" and "abc.xml" all give &lt;storage&gt;\abc.request, while "a.b.c" loses
        /// only ".c" and gives a.b.request; a Guid string has no dot and passes through whole.
        /// </summary>
        public static string GetDataSetFilePath(string filename, MessageConstants.DataSetFileType fileType)
        {
            return Path.Combine(
                MessageConstants.ConversionFileStoragePath,
                Path.GetFileNameWithoutExtension(filename) + Factory.GetDataSetFileExtension(fileType));
        }

        public static void WriteData(string filename, ConversionRequest request)
        {
            Factory.WriteData(filename, request, MessageConstants.DataSetFileType.Request);
        }

        public static void WriteData(string filename, ConversionResponse response)
        {
            Factory.WriteData(filename, response, MessageConstants.DataSetFileType.Response);
        }

        /// <summary>
        /// The log line uses the current thread's Name, which may be null. Writing is delegated to
        /// EntityBase.SaveToFile at the GetDataSetFilePath path, so readers that rebuild the same
        /// path find the file.
        /// </summary>
        public static void WriteData<T>(string filename, EntityBase<T> entity, MessageConstants.DataSetFileType fileType)
        {
            Logger.TraceInfo("({0}) writing dataset filetype: {1}", Thread.CurrentThread.Name, fileType);

            string fileFullPath = GetDataSetFilePath(filename, fileType);

            entity.SaveToFile(fileFullPath);
        }

        public static ConversionRequest ReadRequest(string filename)
        {
            Logger.TraceInfo("({0}) reading dataset file: {1}", Thread.CurrentThread.Name, filename);

            // Builds the same path that GetDataSetFilePath gives for Request. File.ReadAllText
            // throws if the file is missing, and nothing here catches it.
            string filepath = Path.Combine(
                MessageConstants.ConversionFileStoragePath,
                Path.GetFileNameWithoutExtension(filename) + Factory.GetDataSetFileExtension(MessageConstants.DataSetFileType.Request));

            string xml = File.ReadAllText(filepath);
            return EntityBase<ConversionRequest>.Deserialize(xml);
        }

        /// <summary>
        /// The reader is read to its end but not disposed, so the caller keeps ownership of it.
        /// </summary>
        public static ConversionRequest ReadRequest(StreamReader reader)
        {
            Logger.TraceInfo("({0}) reading dataset from stream", Thread.CurrentThread.Name);

            string xml = reader.ReadToEnd();
            return EntityBase<ConversionRequest>.Deserialize(xml);
        }

        public static ConversionResponse ReadResponse(string filename)
        {
            Logger.TraceInfo("({0}) reading response dataset file: {1}", Thread.CurrentThread.Name, filename);

            string filepath = Path.Combine(
                MessageConstants.ConversionFileStoragePath,
                Path.GetFileNameWithoutExtension(filename) + Factory.GetDataSetFileExtension(MessageConstants.DataSetFileType.Response));

            string xml = File.ReadAllText(filepath);
            return EntityBase<ConversionResponse>.Deserialize(xml);
        }

        public static ConversionResponseResponse ReadResponseMessage(string filename)
        {
            ConversionResponseResponse conversionResponseResponse = null;

            // The extension is swapped for .response here and again inside ReadResponse, so "id",
            // "id.request" and "id.response" all read the same file.
            ConversionResponse conversionResponse = Factory.ReadResponse(Path.GetFileNameWithoutExtension(filename) + Factory.GetDataSetFileExtension(MessageConstants.DataSetFileType.Response));

            // Only the first Response element is returned; when there are none the result stays
            // null, so callers must check for null.
            if (conversionResponse.Items.Count > 0)
            {
                conversionResponseResponse = conversionResponse.Items[0];
            }

            return conversionResponseResponse;
        }

        /// <summary>
        /// The shorter overloads fill in defaults through a chain: an empty title, a TimeSpan.Zero
        /// duration (serialized as "00:00:00") and an empty description.
        /// </summary>
        public static void WriteConversionRequestFile(Guid fileIdentifier, MessageConstants.ConversionRequestType conversionRequestType, string input, string output, long contentLength)
        {
            Factory.WriteConversionRequestFile(fileIdentifier, conversionRequestType, input, output, contentLength, string.Empty);
        }

        public static void WriteConversionRequestFile(Guid fileIdentifier, MessageConstants.ConversionRequestType conversionRequestType, string input, string output, long contentLength, string contentTitle)
        {
            Factory.WriteConversionRequestFile(fileIdentifier, conversionRequestType, input, output, contentLength, contentTitle, TimeSpan.Zero);
        }

        public static void WriteConversionRequestFile(Guid fileIdentifier, MessageConstants.ConversionRequestType conversionRequestType, string input, string output, long contentLength, string contentTitle, TimeSpan contentDuration)
        {
            Factory.WriteConversionRequestFile(fileIdentifier, conversionRequestType, input, output, contentLength, contentTitle, contentDuration, string.Empty);
        }

        public static void WriteConversionRequestFile(Guid fileIdentifier, MessageConstants.ConversionRequestType conversionRequestType, string input, string output, long contentLength, string contentTitle, TimeSpan contentDuration, string contentDescription)
        {
            Logger.TraceInfo("Sending Request for conversion...");

            // isUrl is always true for requests built here. Each *Specified flag is set so that
            // XmlSerializer emits the matching value-type element; without it that element is left
            // out of the XML.
            ConversionRequest conversionRequest = new ConversionRequest();
            conversionRequest.Items.Add(new ConversionRequestConvertTo()
                {
                    fileIdentifier = fileIdentifier.ToString(),
                    type = conversionRequestType.ToString(),
                    source = input,
                    outputPath = output,
                    isUrl = true,
                    isUrlSpecified = true,
                    contentTitle = contentTitle,
                    contentLength = contentLength,
                    contentLengthSpecified = true,
                    contentDuration = contentDuration.ToString(),
                    contentDescription = contentDescription
                }
            );

            // The file is named by the GUID text, giving <storage>\<guid>.request.
            Factory.WriteData(fileIdentifier.ToString(), conversionRequest);
        }

        /// <summary>
        /// Unlike the request writers, this takes the identifier as a string and uses it as-is for
        /// &lt;storage&gt;\&lt;fileIdentifier&gt;.response.
        /// </summary>
        public static void WriteConversionResponseFile(string fileIdentifier, bool responseSuccessful, string responseMessage, string responseErrorMessage)
        {
            Logger.TraceInfo("({0}) sending response. success? {1}, message: {2}, error message: {3}", Thread.CurrentThread.Name, responseSuccessful, responseMessage, responseErrorMessage);

            ConversionResponse conversionResponse = new ConversionResponse();
            conversionResponse.Items.Add(new ConversionResponseResponse()
                {
                    message = responseMessage,
                    errorMessage = responseErrorMessage,
                    successful = responseSuccessful,
                    successfulSpecified = true
                }
            );

            Factory.WriteData(fileIdentifier, conversionResponse);
        }

        /// <summary>
        /// A cancellation uses the same message shape as a conversion request, marked by the Cancel
        /// type, an empty source, isUrl false and contentLength -1. It is written to the
        /// &lt;guid&gt;.request path for that identifier.
        /// </summary>
        public static void WriteConversionCancellationFile(Guid fileIdentifier, string outputFileName)
        {
            Logger.TraceInfo("Sending Request conversion cancellation...");

            ConversionRequest conversionRequest = new ConversionRequest();
            conversionRequest.Items.Add(new ConversionRequestConvertTo()
                {
                    fileIdentifier = fileIdentifier.ToString(),
                    type = MessageConstants.ConversionRequestType.Cancel.ToString(),
                    source = string.Empty,
                    outputPath = outputFileName,
                    isUrl = false,
                    isUrlSpecified = true,
                    contentLength = -1,
                    contentLengthSpecified = true,
                    contentDuration = TimeSpan.Zero.ToString(),
                    contentDescription = string.Empty
                }
            );

            Factory.WriteData(fileIdentifier.ToString(), conversionRequest);
        }

        /// <summary>
        /// Same as a single cancellation, but typed CancelAll and with an empty output path; the
        /// GUID here only names the request file.
        /// </summary>
        public static void WriteConversionCancellationAllFile(Guid fileIdentifier)
        {
            Logger.TraceInfo("Sending Request conversion cancellation...");

            ConversionRequest conversionRequest = new ConversionRequest();
            conversionRequest.Items.Add(new ConversionRequestConvertTo()
                {
                    fileIdentifier = fileIdentifier.ToString(),
                    type = MessageConstants.ConversionRequestType.CancelAll.ToString(),
                    source = string.Empty,
                    outputPath = string.Empty,
                    isUrl = false,
                    isUrlSpecified = true,
                    contentLength = -1,
                    contentLengthSpecified = true,
                    contentDuration = TimeSpan.Zero.ToString(),
                    contentDescription = string.Empty
                }
            );

            Factory.WriteData(fileIdentifier.ToString(), conversionRequest);
        }

        public static void ClearRequestFiles()
        {
            ClearFiles(MessageConstants.ConversionFileStoragePath, "*.request");
        }

        public static void ClearResponseFiles()
        {
            ClearFiles(MessageConstants.ConversionFileStoragePath, "*.response");
        }

        /// <summary>
        /// Deletes every file in folder that matches pathSpec, and does nothing when the storage
        /// folder does not exist. Any exception, including one from a single locked file, ends the
        /// loop early; it is logged and swallowed, so callers get no failure signal.
        /// </summary>
        private static void ClearFiles(string folder, string pathSpec)
        {
            Logger.TraceInfo("({0}) clearing {1} files from {2}", Thread.CurrentThread.Name, pathSpec, folder);

            try 
            {
                if (Directory.Exists(MessageConstants.ConversionFileStoragePath))
                {
                    string[] files = Directory.GetFiles(folder, pathSpec);

                    foreach (string file in files)
                    {
                        Logger.TraceInfo("({0}) deleting {1}", Thread.CurrentThread.Name, file);
                        File.Delete(file);
                    }
                }
            }
            catch (Exception e)
            {
                Logger.TraceErr("({0}) Exception", Thread.CurrentThread.Name);
                Logger.TraceErr(e);
            }
        }

        /// <summary>
        /// Creates the storage folder if needed, then writes timeout to
        /// &lt;storage&gt;\&lt;name&gt;.interrupt as the four raw bytes of a uint in the machine's
        /// byte order. An existing file is left untouched because of the Exists check and
        /// FileMode.CreateNew, so a second call while the file exists does not change its timeout.
        /// Errors are logged and swallowed.
        /// </summary>
        public static void WriteInterruptFile(string name, uint timeout)
        {
            try
            {
                DirectoryInfo directory = new DirectoryInfo(MessageConstants.ConversionFileStoragePath);

                if (!directory.Exists)
                {
                    directory.Create();
                }

                string filePath = Path.Combine(directory.FullName, name + ".interrupt");

                if (!File.Exists(filePath))
                {
                    using (FileStream fs = File.Open(filePath, FileMode.CreateNew, FileAccess.Write))
                    {
                        byte[] bytes = BitConverter.GetBytes(timeout);
                        fs.Write(bytes, 0, bytes.Length);
                    }
                }
            }
            catch (Exception e)
            {
                Logger.TraceErr("({0}) Exception", Thread.CurrentThread.Name);
                Logger.TraceErr(e);
            }
        }

        /// <summary>
        /// Holds the settings for one converter run and the Process it starts, so another thread
        /// can query IsActive or request an interrupt while Execute blocks.
        /// </summary>
        public class Converter
        {
            /// <summary>
            /// Without credentials the converter runs as the current user, because
            /// RunMpeg2dvrmsProcess impersonates only when a username is given.
            /// </summary>
            public Converter(
                Guid fileIdentifier,
                string input,
                string output,
                long length,
                string title,
                TimeSpan duration,
                string description)
                : this(fileIdentifier, input, output, length, title, duration, description, null, null, null)
            {

            }

            public Converter(
                Guid fileIdentifier,
                string input,
                string output,
                long length,
                string title,
                TimeSpan duration,
                string description,
                string username,
                string password,
                string domain)
            {
                Identifier = fileIdentifier;
                Input = input;
                Output = output;
                Title = title;
                Description = description;
                Duration = duration;
                Length = length;
                Username = username;
                Password = password;
                Domain = domain;
            }

            /// <summary>
            /// Null until Execute starts the child. It is assigned through the ref parameter, so it
            /// is visible here while the run is still waiting.
            /// </summary>
            public Process Process
            {
                get
                {
                    return _process; 
                }
            }

            /// <summary>
            /// Identifier is the only publicly settable property. Its text names both the interrupt
            /// file and the --interrupt-name argument, so calling Interrupt after changing it
            /// writes a file under a name the running child was not given.
            /// </summary>
            public Guid     Identifier  { get; set; }
            public string   Input       { get; private set; }
            public string   Output      { get; private set; }
            public string   Title       { get; private set; }
            public string   Description { get; private set; }
            public TimeSpan Duration    { get; private set; }
            public long     Length      { get; private set; }
            public string   Username    { get; private set; }
            public string   Password    { get; private set; }
            public string   Domain      { get; private set; }

            /// <summary>
            /// Blocks until the child exits or the shared InterruptConversionProcess flag is set.
            /// It then returns the child's exit code or one of the fixed codes set in
            /// RunMpeg2dvrmsProcess.
            /// </summary>
            public int Execute()
            {
                return RunMpeg2dvrmsProcess(ref _process, Input, Output, Length, Identifier.ToString(), Title, Username, Password, Domain);
            }

            /// <summary>
            /// Uses UInt32.MaxValue as the timeout written to the interrupt file.
            /// </summary>
            public void Interrupt()
            {
                Interrupt(UInt32.MaxValue);
            }

            /// <summary>
            /// Writes &lt;storage&gt;\&lt;Identifier&gt;.interrupt, matching the name and folder
            /// this run passed to the child as --interrupt-name and --interrupt-directory. It does
            /// not touch InterruptConversionProcess, so the Execute wait loop continues until the
            /// child itself exits.
            /// </summary>
            public void Interrupt(uint timeout)
            {
                WriteInterruptFile(Identifier.ToString(), timeout);
            }

            /// <summary>
            /// Reports active only while a Process has been assigned and has not exited. If
            /// HasExited throws, the error is logged and false is returned.
            /// </summary>
            public bool IsActive()
            {
                bool active;

                try
                {
                    active = _process != null && _process.HasExited != true;
                }
                catch (Exception e)
                {
                    active = false;
                    Logger.TraceErr(e);
                }

                return active;
            }

            private Process _process;
        }

        /// <summary>
        /// Static and shared by every run in the process: setting it true ends the wait loop of
        /// whichever RunMpeg2dvrmsProcess call is polling. Each run resets it to false at its
        /// start, so a value set before a run begins has no effect.
        /// </summary>
        public static bool InterruptConversionProcess { get; set; }

        /// <summary>
        /// Overload that runs without impersonation.
        /// </summary>
        public static int RunMpeg2dvrmsProcess(
            ref Process conversionProcess,
            string inputPath, 
            string outputPath, 
            long contentLength,
            string interruptName,
            string contentTitle)
        {
            return RunMpeg2dvrmsProcess(ref conversionProcess, inputPath, outputPath, contentLength, interruptName, contentTitle, null, null, null);
        }

        public static int RunMpeg2dvrmsProcess(
            ref Process conversionProcess,
            string inputPath,
            string outputPath,
            long contentLength,
            string interruptName,
            string contentTitle,
            string username,
            string password,
            string domain)
        {
            Logger.Trace0("enter");

            // Stays -10000 when an exception is thrown before any code is assigned, for example
            // when Process.Start fails. -10001 is used when the flag ends the wait.
            int processCode = -10000;
            InterruptConversionProcess = false;

            try
            {
                ProcessStartInfo startInfo = new ProcessStartInfo();
                string arguments = CreateRunMpeg2DvrmsCommandLineArguments(inputPath, outputPath, contentLength, interruptName, contentTitle);
                startInfo.Arguments = arguments;
                startInfo.UseShellExecute = false;
                startInfo.CreateNoWindow = true;

                // Credentials and the fixed working directory are applied only for a non-empty
                // username; otherwise the child runs under the caller's account.
                if (string.IsNullOrEmpty(username) == false)
                {
                    startInfo.UserName = username;
                    startInfo.Password = Utility.ToSecureString(password);
                    startInfo.Domain = domain;
                    startInfo.WorkingDirectory = Constants.PROCESS_IMPERSONATION_WORKING_DIRECTORY;
                }

                // The path is not wrapped in quotes: FileName is taken whole, and a quoted one
                // fails under Mono.
                startInfo.FileName = GetRunMpeg2DvrmsCommandLinePath();

                Logger.TraceInfo("Starting mpeg2dvrms process.");
                Logger.TraceInfo("{0} {1}", startInfo.FileName, startInfo.Arguments);

                // The ref assignment publishes the Process to the caller before the wait begins.
                // The using block disposes it on the way out, so the caller's reference outlives
                // the underlying handle.
                using (conversionProcess = Process.Start(startInfo))
                {
                    Logger.TraceInfo("mpeg2dvrms process started waiting for exit.");

                    // Polls every 100 ms. Another thread can set InterruptConversionProcess to
                    // stop the wait even though the child has not exited.
                    while (InterruptConversionProcess == false && conversionProcess.HasExited == false)
                    {
                        Thread.Sleep(100);
                    }

                    if (InterruptConversionProcess)
                    {
                        Logger.TraceInfo("mpeg2dvrms process was interrupted.");

                        processCode = -10001;
                    }
                    else
                    {
                        Logger.TraceInfo("mpeg2dvrms process exited.");

                        processCode = conversionProcess.ExitCode;
                    }
                    
                    // A fixed 3-second pause follows both outcomes, so a child still closing after
                    // an interrupt gets that long before the check below kills it. A kill is then
                    // followed by up to 30 seconds of waiting.
                    Thread.Sleep(3000);
                    
                    if (conversionProcess.HasExited == false)
                    {
                        // Kill can throw if the child exits between the check and the call. Such
                        // errors are logged, and the saved code is still returned.
                        try
                        {
                            conversionProcess.Kill();
                            conversionProcess.WaitForExit(30000);
                        }
                        catch (Exception e)
                        {
                            Logger.TraceErr(e);
                        }
                    }
                    
                    Logger.TraceInfo("mpeg2dvrms process return code: {0}.", processCode);
                }
            }
            catch (Exception e)
            {
                // Start and wait failures are logged and swallowed, so the caller sees only
                // processCode, which stays -10000 if no code was set yet.
                Logger.TraceErr("({0}) Exception", Thread.CurrentThread.Name);
                Logger.TraceErr(e);
            }

            Logger.Trace0("exit");

            return processCode;
        }

        /// <summary>
        /// With no alternate folder this resolves to &lt;Program Files
        /// (x86)&gt;\&lt;CompanyName&gt;\mireTec Service\Run.mpeg2dvrms.exe; otherwise it uses the
        /// same executable name inside Utility.AlternateExecutableFolder.
        /// </summary>
        public static string GetRunMpeg2DvrmsCommandLinePath()
        {
            string runMpeg2DvrmsCommandLinePath;

            if (string.IsNullOrEmpty(Utility.AlternateExecutableFolder))
            {
                string programFilesFolderPath = Utility.GetSpecialFolderPath(Environment.SpecialFolder.ProgramFilesX86);
                string companyFolderPath = Path.Combine(programFilesFolderPath, Constants.CompanyName);
                runMpeg2DvrmsCommandLinePath = Path.Combine(companyFolderPath, "mireTec Service");
            }
            else
            {
                runMpeg2DvrmsCommandLinePath = Utility.AlternateExecutableFolder;
            }

            return Path.Combine(runMpeg2DvrmsCommandLinePath, "Run.mpeg2dvrms.exe");
        }

        /// <summary>
        /// Every string argument goes through QuoteArgument, and contentLength is formatted as a
        /// plain number. For example, input C:\in.mpg, output C:\out.dvr-ms, length 1000, name abc
        /// and title My Show yield -i "C:\in.mpg" -o "C:\out.dvr-ms" -l 1000 --interrupt-name "abc"
        /// --interrupt-directory "&lt;storage&gt;" --disable-file-logging --content-title "My
        /// Show".
        /// </summary>
        public static string CreateRunMpeg2DvrmsCommandLineArguments(
            string inputPath,
            string outputPath, 
            long contentLength,
            string interruptName, 
            string contentTitle)
        {
            // The trailing separator is removed before quoting. Otherwise it would be doubled
            // inside the quoted --interrupt-directory value.
            string directoryPath = MessageConstants.ConversionFileStoragePath.TrimEnd(Path.DirectorySeparatorChar);

            const string arguments = "-i {0} -o {1} -l {2} --interrupt-name {3} --interrupt-directory {4} --disable-file-logging --content-title {5}";

            return string.Format(arguments, QuoteArgument(inputPath), QuoteArgument(outputPath), contentLength, QuoteArgument(interruptName), QuoteArgument(directoryPath), QuoteArgument(contentTitle));
        }

        /// <summary>
        /// Wraps a value in double quotes following the Windows command-line parsing rules.
        /// Backslashes stay literal unless they come before a quote; then they are doubled and one
        /// more is added to escape the quote. Null becomes "", an empty argument.
        /// </summary>
        private static string QuoteArgument(string value)
        {
            StringBuilder builder = new StringBuilder("\"");
            int backslashes = 0;

            // Backslashes are counted rather than written until the next character decides how
            // many to emit. For example, a\"b becomes "a\\\"b", because the single backslash
            // before the quote turns into 2*1+1 = 3.
            foreach (char c in value ?? string.Empty)
            {
                if (c == '\\')
                {
                    backslashes++;
                    continue;
                }

                if (c == '"')
                {
                    builder.Append('\\', backslashes * 2 + 1);
                }
                else
                {
                    builder.Append('\\', backslashes);
                }

                builder.Append(c);
                backslashes = 0;
            }

            // Trailing backslashes sit just before the closing quote, so they are doubled: C:\dir\
            // becomes "C:\dir\\".
            builder.Append('\\', backslashes * 2);
            builder.Append('"');
            return builder.ToString();
        }

        /// <summary>
        /// A Win32Exception built from a code looks up the system's message text for that error
        /// number.
        /// </summary>
        public static string GetWindowsSystemErrorMessage(int windowsSystemErrorNumber)
        {
            Win32Exception win32Exception = new Win32Exception(windowsSystemErrorNumber);

            return win32Exception.Message;
        }
    }
}
