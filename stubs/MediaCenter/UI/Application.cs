// Stand-in of the Windows Media Center host for running tubeCore here: the one application (UI)
// thread, which runs the work handed to DeferredInvoke in order.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;

namespace Microsoft.MediaCenter.UI
{
    public delegate void DeferredHandler(object args);

    public static class Application
    {
        private static readonly List<Work> Queue = new List<Work>();
        private static readonly Stopwatch Clock = Stopwatch.StartNew();
        private static readonly Thread AppThread;
        private static bool _running;

        static Application()
        {
            AppThread = new Thread(Run) { IsBackground = true, Name = "Media Center application thread" };
            AppThread.Start();
        }

        public static bool IsApplicationThread
        {
            get { return Thread.CurrentThread == AppThread; }
        }

        public static void DeferredInvoke(DeferredHandler method)
        {
            DeferredInvoke(method, null, TimeSpan.Zero);
        }

        public static void DeferredInvoke(DeferredHandler method, object args)
        {
            DeferredInvoke(method, args, TimeSpan.Zero);
        }

        /// <summary>
        /// Queues the call to run on the application thread after the delay; calls due at the
        /// same time run in the order they were queued.
        /// </summary>
        public static void DeferredInvoke(DeferredHandler method, object args, TimeSpan delay)
        {
            if (method == null)
            {
                throw new ArgumentNullException("method");
            }

            lock (Queue)
            {
                var work = new Work { Method = method, Args = args, Due = Clock.Elapsed + delay };
                var index = Queue.FindIndex(w => w.Due > work.Due);
                Queue.Insert(index < 0 ? Queue.Count : index, work);
                Monitor.PulseAll(Queue);
            }
        }

        /// <summary>
        /// Host side: waits until nothing is queued or running on the application thread, or
        /// until stopWaiting says so (a dialog waits for an answer, say).
        /// </summary>
        internal static void WaitForIdle(Func<bool> stopWaiting)
        {
            lock (Queue)
            {
                while ((Queue.Count > 0 || _running) && !stopWaiting())
                {
                    Monitor.Wait(Queue, 50);
                }
            }
        }

        private static void Run()
        {
            while (true)
            {
                Work work;
                lock (Queue)
                {
                    _running = false;
                    Monitor.PulseAll(Queue);

                    while (Queue.Count == 0 || Queue[0].Due > Clock.Elapsed)
                    {
                        if (Queue.Count == 0)
                        {
                            Monitor.Wait(Queue);
                        }
                        else
                        {
                            var wait = Queue[0].Due - Clock.Elapsed;
                            Monitor.Wait(Queue, wait > TimeSpan.Zero ? wait : TimeSpan.Zero);
                        }
                    }

                    work = Queue[0];
                    Queue.RemoveAt(0);
                    _running = true;
                }

                try
                {
                    work.Method(work.Args);
                }
                catch (Exception e)
                {
                    Console.Error.WriteLine("Unhandled exception on the application thread: {0}", e);
                }
            }
        }

        private class Work
        {
            public DeferredHandler Method;
            public object Args;
            public TimeSpan Due;
        }
    }
}
