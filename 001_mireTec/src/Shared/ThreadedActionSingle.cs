/*
 * Runs submitted actions on one background thread and keeps only the newest pending request.
 * Submit pushes items onto a shared stack under its lock. The worker loop polls the stack, pops
 * the top item, clears the rest and invokes the action with its data outside the lock. Dispose
 * sets the done flag and waits a bounded time for the loop to end. For example, if A, B and C are
 * pushed while an action runs, only C runs next and A and B are dropped.
 */
using System;
using System.Collections.Generic;
using System.Threading;

namespace mireTec.Shared
{
    public class ThreadedActionSingle<T> : IDisposable where T : class
    {
        #region Fields

        /// <summary>
        /// Serves both as the Monitor.Wait timeout when the stack is empty and as the sleep after
        /// every other pass of the loop.
        /// </summary>
        private const int _pauseTimeBetweenCheckingForItems = 1; //in mills.

        private readonly Thread _thread;
        /// <summary>
        /// A stack rather than a queue, so Pop yields the last item pushed. It is also the lock
        /// object shared by Submit and the worker.
        /// </summary>
        private readonly Stack<ThreadedActionQueueItem<T>> _items = new Stack<ThreadedActionQueueItem<T>>();
        private bool _done;
        private bool _disposed;

        #endregion

        #region Constructor/Dispose

        public ThreadedActionSingle(string name, ThreadPriority priority = ThreadPriority.BelowNormal)
        {
            // Marked as background so that a worker still running does not keep the process alive.
            _thread = new Thread(ThreadHandler)
                          {
                              Name = name,
                              Priority = priority,
                              IsBackground = true
                          };
            _thread.Start();
        }

        public void Dispose()
        {
            Logger.Trace0("enter.");
            try
            {
                if (!_disposed)
                {
                    _done = true;
                    // Waits at most three seconds. If the current action takes longer, Dispose
                    // returns anyway and _disposed is still set, so later calls do nothing.
                    _thread.Join(3000);
                    _disposed = true;
                }
            }
            catch (Exception exc)
            {
                _done = true;
                Logger.TraceErr(exc);
                throw new Exception(exc.Message, exc);
            }
            Logger.Trace0("exit.");
        }
        #endregion

        #region Methods (public)

        public void Submit(ThreadedActionQueueItem<T> item)
        {
            // Null items, and items without an action, are dropped silently.
            if (item != null && item.Action != null)
            {
                lock (_items)
                {
                    _items.Push(item);
                }
            }
        }

        #endregion

        #region Methods (private)
        private void ThreadHandler()
        {
            while (!_done)
            {
                bool isLocked = false;
                try
                {
                    // Only peeks while holding the lock; the wait lets go of it, so Submit is not
                    // kept out, and keeps the idle loop to about one check per millisecond.
                    lock (_items)
                    {
                        if (_items.Count == 0)
                        {
                            Monitor.Wait(_items, _pauseTimeBetweenCheckingForItems);
                            continue;
                        }
                    }

                    // If the thread object is already locked elsewhere, this pass does nothing and
                    // the stack is left for the next pass.
                    isLocked = Monitor.TryEnter(_thread);
                    if (isLocked)
                    {
                        ThreadedActionQueueItem<T> item = null;
                        lock (_items)
                        {
                            if (_items.Count > 0)
                            {
                                item = _items.Pop();
                                //Purge the queue so only the most recently submitted item is run
                                _items.Clear();
                            }
                        }
                        if (item != null) 
                        {
                            // Runs outside the items lock so Submit is never blocked by a long
                            // action; an exception here is logged and the worker goes on.
                            item.Action(item.Data);
                        }
                    }
                }
                catch (Exception exc)
                {
                    Logger.TraceErr(exc);
                }
                finally
                {
                    // Released only if it was acquired, so a failed TryEnter or an early continue
                    // never exits a monitor that was not entered.
                    if(isLocked) Monitor.Exit(_thread);
                }
                Thread.Sleep(_pauseTimeBetweenCheckingForItems);
            }
        }

        #endregion
    }

}
