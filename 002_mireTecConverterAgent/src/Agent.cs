/*
 * Runs a file-based conversion service. A watcher thread polls the storage directory every second
 * for *.request files, parses each one, queues it and deletes the file. A fixed pool of file
 * server threads each takes one queued request at a time, runs it and writes a response file named
 * after the request file. Running conversions are tracked per server thread name in two
 * dictionaries under one lock, so cancel, cancel-all and Stop can interrupt a conversion that is
 * running on another thread. Construct the agent, then call Start; Stop and Start can be repeated
 * because Start builds fresh threads for any that have already run.
 */
namespace mireTec.Converter.Agent
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Text;
    using System.Threading;

    using mireTec.Shared;
    using mireTec.Shared.Conversion;
    using mireTec.Shared.Conversion.Messages;
    using mireTec.Shared.Interfaces;

    public class Agent : IServiceAgent
    {
        /// <summary>
        /// Holds one server thread per MessageConstants.MAX_SERVER_INSTANCES, built unstarted in
        /// the constructor; their names double as the keys into the conversion dictionaries.
        /// </summary>
        private readonly List<Thread> _threads;
        /// <summary>
        /// Read by the watcher and by every server loop; setting it, from Stop or from a shutdown
        /// request, makes each loop exit at its next check.
        /// </summary>
        private bool _done;
        private Thread _fileWatcherThread;

        // Taken around each read and write of ConversionModels and ConversionFileOfThread, which
        // the file server threads share.
        private readonly object _conversionsLock = new object();

        /// <summary>
        /// Holds the converter running on each server thread, keyed by thread name; an entry exists
        /// from the start of a dvr-ms or wtv conversion until CleanupConversion removes it.
        /// </summary>
        private Dictionary<string, IMpeg2Dvrms> ConversionModels { get; set; }

        /// <summary>
        /// Holds the output path of each thread's current conversion, keyed like ConversionModels,
        /// so a cancel request can find the thread from an output path.
        /// </summary>
        private Dictionary<string, string> ConversionFileOfThread { get; set; }

        /// <summary>
        /// Filled by the watcher and drained by the server threads; both sides lock on the queue
        /// itself.
        /// </summary>
        private Queue<Request> ConversionRequestQueue { get; set; }

        public string Name
        {
            get { return "MPEG2 Converter"; }
        }

        private static void Write(string format, params object[] args)
        {
            Logger.TraceInfo(format, args);
        }

        public Agent()
        {
            ConversionRequestQueue = new Queue<Request>();
            _threads = new List<Thread>();
            // Threads are only created here; Start launches them.
            for (var c = 0; c < MessageConstants.MAX_SERVER_INSTANCES; c++)
            {
                var name = string.Concat("File Server ", c);
                Write("({0}) creating thread {1}", Thread.CurrentThread.Name, name);
                var thread = new Thread(FileServerThread)
                                          {
                                              Name = name, 
                                              IsBackground = true, 
                                              Priority = ThreadPriority.BelowNormal
                                          };
                _threads.Add(thread);
            }

            // Access rights for built-in users are granted only when this call creates the
            // directory, not when the directory already exists.
            if (!Directory.Exists(MessageConstants.ConversionFileStoragePath))
            {
                Write("({0}) creating directory {1}", Thread.CurrentThread.Name, MessageConstants.ConversionFileStoragePath);
                Directory.CreateDirectory(MessageConstants.ConversionFileStoragePath);

                FileAccessSecurity.AllowReadAndExecuteRights(MessageConstants.ConversionFileStoragePath, System.Security.Principal.WellKnownSidType.BuiltinUsersSid);
            }

            Factory.ClearRequestFiles();
            Factory.ClearResponseFiles();

            _done = false;
            Write("Starting file watcher for {0} in {1}", "*.request", MessageConstants.ConversionFileStoragePath);
            _fileWatcherThread = new Thread(FileWatcherThreadHandler)
            {
                Name = "File Watcher", 
                IsBackground = true, 
                Priority = ThreadPriority.BelowNormal
            };

            ConversionModels = new Dictionary<string, IMpeg2Dvrms>();
            ConversionFileOfThread = new Dictionary<string, string>();
            IsStarted = false;
        }

        /// <summary>
        /// Polls rather than waiting for file events: each pass lists the *.request files, hands
        /// each to NewFileFound and sleeps one second. An exception ends the watcher unless the
        /// storage directory has disappeared; in that case the directory is recreated and the outer
        /// loop restarts, which restartCount counts.
        /// </summary>
        private void FileWatcherThreadHandler()
        {
            // Starts at -1 so that the first pass logs a restart count of 0.
            var restartCount = -1;
            while (true)
            {   
                restartCount++;

                Write("({0}) file watcher started. restart count: {1}", Thread.CurrentThread.Name, restartCount);

                try
                {
                    var root = new DirectoryInfo(MessageConstants.ConversionFileStoragePath);

                    var files = new List<FileSystemInfo>();
                    while (!_done)
                    {
                        files.AddRange(root.GetFileSystemInfos("*.request"));

                        foreach (var file in files)
                            NewFileFound(file);

                        // The list is reused across passes, so it must be emptied here or the same
                        // files would be handed over again.
                        files.Clear();

                        Thread.Sleep(TimeSpan.FromSeconds(1));
                    }
                    // Reached only when _done is set; it leaves the outer restart loop.
                    break;
                }
                catch (Exception ex)
                {
                    Logger.TraceErr("({0}) Exception", Thread.CurrentThread.Name);
                    Logger.TraceErr(ex);

                    // Recreating the directory here does not repeat the access-rights grant that
                    // the constructor makes.
                    if (!Directory.Exists(MessageConstants.ConversionFileStoragePath))
                    {
                        Logger.TraceErr("({0}) recreating directory {1}", Thread.CurrentThread.Name, MessageConstants.ConversionFileStoragePath);
                        Directory.CreateDirectory(MessageConstants.ConversionFileStoragePath);
                        continue;
                    }

                    break;
                }
            }      
        }

        /// <summary>
        /// Reads the whole request file, parses it with Factory.ReadRequest and queues it together
        /// with the file's name, which later names the response file. Any failure is logged and the
        /// file is left in place, so the next one-second pass tries it again.
        /// </summary>
        private void NewFileFound(FileSystemInfo file)
        {
            try
            {
                ConversionRequest cr;
                // The text is re-encoded as UTF-8 bytes so the parser reads from an in-memory
                // stream; ReadAllText has already closed the file, so it is not held open while
                // parsing.
                var text = File.ReadAllText(file.FullName);
                using (var stream = new MemoryStream(Encoding.UTF8.GetBytes(text)))
                    cr = Factory.ReadRequest(new StreamReader(stream));

                lock (ConversionRequestQueue)
                {
                    Write("({0}) enqueue {1}", Thread.CurrentThread.Name, file.FullName);
                    ConversionRequestQueue.Enqueue(new Request(cr, Path.GetFileName(file.FullName)));
                    // The file is deleted inside the queue lock, after the enqueue, so it is
                    // removed only once its request is queued. If Delete throws, the request is
                    // already queued and the file stays, so the next pass queues it a second time.
                    File.Delete(file.FullName);
                }
            }
            catch (Exception ex)
            {
                Logger.TraceErr("({0}) Exception", Thread.CurrentThread.Name);
                Logger.TraceErr(ex);
            }
        }

        public bool IsStarted { get; private set; }

        /// <summary>
        /// Throws if the agent is already started. A thread that has run cannot be started again,
        /// so any thread that is no longer Unstarted is replaced by a new one with the same name;
        /// this keeps the dictionary keys the same across restarts.
        /// </summary>
        public void Start()
        {
            Write("({0}) Starting File Servers", Thread.CurrentThread.Name);

            if (IsStarted)
                throw new InvalidOperationException("Server already started.");

            _done = false;
            for (var c = 0; c < _threads.Count; c++)
                if (_threads[c].ThreadState != ThreadState.Unstarted)
                    _threads[c] = new Thread(FileServerThread) { Name = _threads[c].Name, IsBackground = true, Priority = ThreadPriority.BelowNormal };
            if (_fileWatcherThread.ThreadState != ThreadState.Unstarted)
                _fileWatcherThread = new Thread(FileWatcherThreadHandler) { Name = _fileWatcherThread.Name, IsBackground = true, Priority = ThreadPriority.BelowNormal };

            foreach (var thread in _threads)
                thread.Start();

            // Set before the watcher starts; the server threads are already polling the queue at
            // this point.
            IsStarted = true;

            _fileWatcherThread.Start();

            Write("({0}) File servers and file watcher started successfully.", Thread.CurrentThread.Name);

        }

        /// <summary>
        /// Throws unless the agent is started. It stops the watcher first so that no new requests
        /// are queued. Then, for each server thread, it interrupts that thread's running conversion
        /// so the blocking convert call can return, waits up to 15 seconds, and aborts the thread
        /// if it has not ended.
        /// </summary>
        public void Stop()
        {
            Write("({0}) Stopping File Servers", Thread.CurrentThread.Name);

            if (!IsStarted)
                throw new InvalidOperationException("Server is not running.");

            _done = true;

            // The watcher ends within about one polling second of _done being set, unless it is in
            // the middle of reading a file.
            _fileWatcherThread.Join();

            foreach (var thread in _threads)
            {
                CleanupConversion(thread.Name);
                if (!thread.Join(TimeSpan.FromSeconds(15)))
                    thread.Abort();
            }

            IsStarted = false;

            Write("({0}) File servers stopped successfully.", Thread.CurrentThread.Name);
        }

        /// <summary>
        /// Each pass takes at most one request under the queue lock and handles it outside the
        /// lock, so other threads can dequeue meanwhile; the pass then sleeps one second. An
        /// exception that reaches this catch ends the thread for good. RequestReceived catches
        /// nearly everything, so this catch mainly sees a ThreadAbortException rethrown after that
        /// method's handler.
        /// </summary>
        private void FileServerThread()
        {
            try
            {
                while (!_done)
                {                   
                    Request request = null;
                    lock (ConversionRequestQueue)
                    {
                        if (ConversionRequestQueue.Count > 0)
                            request = ConversionRequestQueue.Dequeue();
                    }

                    if (request != null)
                        RequestReceived(request);

                    Thread.Sleep(1000);
                }
            }
            catch (Exception ex)
            {
                Logger.TraceErr(ex);
            }
        }

        /// <summary>
        /// Looks only at the first item of the request. A system item sets _done, which stops all
        /// loops; a convert-to item is routed by its type. Whatever happens, the finally block
        /// writes a response with status, result and error, and after a finished or failed
        /// conversion it removes this thread's converter.
        /// </summary>
        private void RequestReceived(Request request)
        {
            Write("({0}) Request received.", Thread.CurrentThread.Name);
            var result = string.Empty;
            var error = string.Empty;
            var status = false;
            // Decides whether the finally block cleans up this thread's conversion; it stays false
            // after a thread abort.
            var requestComplete = false;

            try
            {
                if (request.ConversionRequest.Items.Count > 0)
                {
                    #region Process Commands

                    if (request.ConversionRequest.Items[0] is ConversionRequestSystem)
                    {
                        Write("({0}) Shutdown request.", Thread.CurrentThread.Name);
                        result = "Shutting down.";
                        status = true;
                        // Only ends the loops; IsStarted stays true, so Stop can still be called
                        // and will simply join threads that are already ending.
                        _done = true;
                    }

                    // Checking _done first means nothing new starts once shutdown has begun,
                    // whether it came from this request or from Stop.
                    if (!_done && request.ConversionRequest.Items[0] is ConversionRequestConvertTo)
                    {
                        Write("({0}) Conversion request.", Thread.CurrentThread.Name);
                        var req = (ConversionRequestConvertTo)request.ConversionRequest.Items[0];
                        // Used when parsing fails: an unrecognised type string is logged and then
                        // handled as a wtv conversion. Parsing ignores case, so "DVRMS" and
                        // "dvrms" both match Dvrms.
                        var type = MessageConstants.ConversionRequestType.Wtv;
                        try
                        {
                            type = (MessageConstants.ConversionRequestType)Enum.Parse(typeof(MessageConstants.ConversionRequestType), req.type, true);
                        }
                        catch (Exception ex)
                        {
                            Logger.TraceErr(ex);
                        }

                        switch (type)
                        {
                            case MessageConstants.ConversionRequestType.Dvrms:
                                {
                                    Write("({0}) dvr-ms Request received.", Thread.CurrentThread.Name);
                                    // Removes and interrupts any converter still registered for
                                    // this thread before the new one is registered.
                                    CleanupConversion(Thread.CurrentThread.Name);
                                    IMpeg2Dvrms model;
                                    lock (_conversionsLock)
                                    {
                                        // Registered under the lock before the blocking call, so
                                        // Cancel, CancelAll and Stop on other threads can find
                                        // this converter and interrupt it while it runs.
                                        ConversionModels[Thread.CurrentThread.Name] = CreateConverter();

                                        model = ConversionModels[Thread.CurrentThread.Name];
                                        ConversionFileOfThread[Thread.CurrentThread.Name] = req.outputPath;
                                    }

                                    Write("({0}) Transmitting control to mpeg2dvrms. source: {1}, output: {2}, isurl: {3}, length: {4}",
                                        Thread.CurrentThread.Name, req.source, req.outputPath, req.isUrl, req.contentLength);
                                    // Blocks until the conversion ends or is interrupted. new Guid
                                    // and TimeSpan.Parse throw on malformed strings; the outer
                                    // catch turns that into a failed response, and because the
                                    // model is already registered, the finally block still cleans
                                    // it up.
                                    status = model.ConvertToDvrms(new Guid(req.fileIdentifier), req.source, req.outputPath, req.isUrl, req.contentLength, req.contentTitle, req.contentDescription, TimeSpan.Parse(req.contentDuration));
                                    int errorCode;
                                    string errorMessage;
                                    if (!status && model.GetExceptionInfo(out errorCode, out errorMessage))
                                    {
                                        error = errorMessage;
                                    }
                                    Write("({0}) Control returned from mpeg2dvrms.", Thread.CurrentThread.Name);
                                    requestComplete = true;
                                    // The result text is set whatever the outcome; status and
                                    // error carry success or failure.
                                    result = "Conversion completed.";

                                    break;
                                }

                            case MessageConstants.ConversionRequestType.Wmv:
                                {
                                    // status stays false and no converter is created.
                                    result = "Conversion not supported.";
                                    break;
                                }

                            case MessageConstants.ConversionRequestType.Wtv:
                                {
                                    Write("({0}) wtv Request received.", Thread.CurrentThread.Name);
                                    CleanupConversion(Thread.CurrentThread.Name);
                                    IMpeg2Dvrms model;
                                    lock (_conversionsLock)
                                    {
                                        ConversionModels[Thread.CurrentThread.Name] = CreateConverter();

                                        model = ConversionModels[Thread.CurrentThread.Name];
                                        ConversionFileOfThread[Thread.CurrentThread.Name] = req.outputPath;
                                    }

                                    Write("({0}) Transmitting control to mpeg2dvrms. source: {1}, output: {2}, isurl: {3}, length: {4}",
                                        Thread.CurrentThread.Name, req.source, req.outputPath, req.isUrl, req.contentLength);
                                    status = model.ConvertToWtv(new Guid(req.fileIdentifier), req.source, req.outputPath, req.isUrl, req.contentLength, req.contentTitle, req.contentDescription, TimeSpan.Parse(req.contentDuration));
                                    int errorCode;
                                    string errorMessage; 
                                    if (!status && model.GetExceptionInfo(out errorCode, out errorMessage))
                                    {
                                        error = errorMessage;
                                    }
                                    Write("({0}) Control returned from mpeg2dvrms.", Thread.CurrentThread.Name);
                                    requestComplete = true;
                                    result = "Conversion completed.";
                                    break;
                                }

                            case MessageConstants.ConversionRequestType.Cancel:
                                {
                                    Write("({0}) Cancel request received for {1}.", Thread.CurrentThread.Name,
                                             req.outputPath);
                                    // Matches the output path exactly; if several threads share
                                    // that path, the last match found is the one cancelled.
                                    var threadName = FindThreadWithFile(req.outputPath);
                                    if (!string.IsNullOrEmpty(threadName))
                                    {
                                        result = "Conversion has been cancelled.";
                                        // Removes that thread's entries and interrupts its
                                        // converter if it is active; the target thread still
                                        // writes its own response for its request once its convert
                                        // call returns.
                                        CleanupConversion(threadName);

                                        status = true;
                                    }
                                    else
                                    {
                                        result = "File not found.";
                                    }

                                    break;
                                }

                            case MessageConstants.ConversionRequestType.CancelAll:
                                {
                                    Write("({0}) Cancel All request received.", Thread.CurrentThread.Name);
                                    if (CancelAllConversions())
                                    {
                                        result = "All conversions have been cancelled.";
                                        status = true;
                                    }
                                    else
                                    {
                                        error = "Could not cancel all conversions.";
                                    }

                                    break;
                                }

                            default:
                                // Reached only by a type value outside the named cases, such as an
                                // undefined numeric string that Enum.Parse accepts; the outer
                                // catch reports it as a failed request.
                                throw new ArgumentOutOfRangeException();
                        }
                    }

                    #endregion
                }
            }
            catch (ThreadAbortException)
            {
                // Skips cleanup after an abort; the finally block still writes the response, and
                // the runtime rethrows the abort once this handler ends.
                requestComplete = false;
                Logger.TraceErr("({0}) ThreadAbortException", Thread.CurrentThread.Name);
            }
            catch (Exception ex)
            {
                // A failed request still releases its converter in the finally block.
                requestComplete = true;

                Logger.TraceErr("({0}) Exception", Thread.CurrentThread.Name);
                Logger.TraceErr(ex);

                error = ex.Message;
                status = false;
            }
            finally
            {
                // Written for every dequeued request, successful or not, under the request file's
                // name.
                Factory.WriteConversionResponseFile(request.FileName, status, result, error);

                if (requestComplete)
                    CleanupConversion(Thread.CurrentThread.Name);
            }
        }

        private static IMpeg2Dvrms CreateConverter()
        {
            return new Mpeg2DvrmsCommandLine();
        }

        /// <summary>
        /// Can be called by any thread for any server thread's name, and does nothing if that name
        /// has no registered converter. Both entries are taken out under the lock, so when the
        /// owning thread and a cancelling thread race, only one of them gets the model and
        /// interrupts it. The interrupt runs outside the lock so that waiting on it does not hold
        /// up other threads' registrations or lookups.
        /// </summary>
        private void CleanupConversion(string threadName)
        {
            IMpeg2Dvrms model;
            lock (_conversionsLock)
            {
                if (!ConversionModels.TryGetValue(threadName, out model))
                    return;

                ConversionModels.Remove(threadName);

                if (ConversionFileOfThread.ContainsKey(threadName))
                {
                    ConversionFileOfThread.Remove(threadName);
                }
            }

            Write("({0}) cleaning up.", Thread.CurrentThread.Name);
            if (model.IsActive())
            {
                Write("({0}) conversion is active, interrupting with a timeout of up to 30 seconds.", Thread.CurrentThread.Name);
                // The log message describes 30000 as a wait of up to 30 seconds.
                model.Interrupt(30000);
            }
        }

        /// <summary>
        /// Returns null when no thread's current output path equals fileName.
        /// </summary>
        private string FindThreadWithFile(string fileName)
        {
            string threadName = null;
            lock (_conversionsLock)
            {
                foreach (var entry in ConversionFileOfThread.Where(pair => pair.Value == fileName))
                    threadName = entry.Key;
            }

            return threadName;
        }

        /// <summary>
        /// Runs cleanup under every server thread's name in turn and returns true in every case.
        /// </summary>
        private bool CancelAllConversions()
        {
            Write("({0}) cancelling all conversions.", Thread.CurrentThread.Name);
            foreach (var thread in _threads)
            {
                CleanupConversion(thread.Name);
            }
            return true;
        }

        /// <summary>
        /// Pairs a parsed request with the name of the file it came from, which later names the
        /// response file.
        /// </summary>
        private class Request
        {
            public ConversionRequest ConversionRequest { get; private set; }

            public string FileName { get; private set; }

            public Request(ConversionRequest conversionRequest, string fileName)
            {
                ConversionRequest = conversionRequest;
                FileName = fileName;
            }
        }
    }
}
