using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using mireTec.Shared.Interfaces;

namespace mireTec.Shared
{
    /// <summary>
    ///     Allows you to add Actions to a Queue and have them run on a single dedicated thread.
    ///     Due to System.Threading locking this is slower than <see cref="ThreadedActionQueueFast{T}"/>
    ///     Use this for simplified instrumentation and long running or infrequent async operations.
    ///     Call Dispose to clean up any used resources when finished.
    /// </summary>
    public class ThreadedActionQueue<T> : IThreadedActionQueue<T>, IDisposable
    {
        private bool _disposed;

        /// <summary>
        ///     Constructor creates a Thread with the passed name
        ///     Make sure to Dispose this instance after use
        /// </summary>
        /// <param name="name"></param>
        public ThreadedActionQueue( string name, ThreadPriority priority = ThreadPriority.BelowNormal )
        {
            Name = name;
            DoneWithThread = false;
            ThreadedItemQueue = new Queue<ThreadedActionQueueItem<T>>();

            // IsBackground lets the process exit without waiting for this thread; the instance
            // itself is passed as the start parameter.
            QueueThread = new Thread( new ParameterizedThreadStart( OnManageQueueThread ) )
                          {
                              Name = name,
                              Priority = priority,
                              IsBackground = true
                          };
            QueueThread.Start( this );

            PauseTimeBetweenQueueCheckInMilliseconds = 50;
            PauseTimeBetweenActionsInMilliseconds = 0;
        }

        private Queue<ThreadedActionQueueItem<T>> ThreadedItemQueue { get; set; }
        private bool DoneWithThread { get; set; }
        private Thread QueueThread { get; set; }

        public string Name { get; private set; }

        /// <summary>
        /// Returns a copy, so changes to the array do not affect the queue.
        /// </summary>
        public ThreadedActionQueueItem<T>[] Queue { get { return ThreadedItemQueue.ToArray(); } }
        public int PauseTimeBetweenQueueCheckInMilliseconds { get; set; }
        public int PauseTimeBetweenActionsInMilliseconds { get; set; }

        public void Dispose()
        {
            Logger.Trace0( "enter." );
            try
            {
                if ( !_disposed )
                {
                    if ( ThreadedItemQueue != null )
                    {
                        // Pending items are dropped under the lock, so nothing still queued runs
                        // after Dispose; an action already running still finishes.
                        lock ( ThreadedItemQueue )
                        {
                            ThreadedItemQueue.Clear();
                            DoneWithThread = true;
                        }
                    }
                    else
                    {
                        DoneWithThread = true;
                    }

                    // Waits up to 30 s for the loop to notice DoneWithThread; _disposed is set
                    // only after this, so a second call is then a no-op.
                    QueueThread.Join( 30000 );
                    _disposed = true;
                }
            }
            catch ( Exception e )
            {
                Logger.TraceErr( e );
                throw new Exception( e.Message, e );
            }
            Logger.Trace0( "exit." );
        }

        private void OnManageQueueThread( object data )
        {
            Logger.Trace0( "enter." );
            ThreadedActionQueue<T> thiz = (ThreadedActionQueue<T>)data;
            Queue<ThreadedActionQueueItem<T>> itemQueue = thiz.ThreadedItemQueue;
            while ( !DoneWithThread )
            {
                ThreadedActionQueueItem<T> item;
                // The lock is held only while an item is taken and while idling, so Enqueue, Clear
                // and Dispose on other threads do not wait for a running action.
                lock ( itemQueue )
                {
                    if ( !thiz.Paused && thiz.ThreadedItemQueue.Count > 0 )
                    {
                        Logger.Trace0( "ThreadedItemQueue {0} Size: {1}", thiz.Name, thiz.ThreadedItemQueue.Count );
                        item = itemQueue.Dequeue();
                        Logger.Trace0( "item dequeued {0}: {1}", thiz.Name, item );
                    }
                    else
                    {
                        // Idle or paused: polls again after this delay, 50 ms by default, so a new
                        // item can wait that long before it starts. The wait lets go of the lock, so
                        // Enqueue is not kept out while the queue idles.
                        Monitor.Wait( itemQueue, thiz.PauseTimeBetweenQueueCheckInMilliseconds );
                        continue;
                    }
                }

                // A null item or action is logged and dropped; the item is still removed from the
                // queue. An action that throws is logged, and the queue goes on with the next item.
                try
                {
                    if ( item != null && item.Action != null )
                    {
                        item.Action.Invoke( item.Data );
                        Logger.Trace0( "action executed {0}", thiz.Name );
                    }
                    else
                    {
                        Logger.TraceWarn( "invalid item or action not executed." );
                    }
                }
                catch ( Exception e )
                {
                    Logger.TraceErr( e );
                }

                if ( thiz.PauseTimeBetweenActionsInMilliseconds > 0 )
                {
                    Thread.Sleep( thiz.PauseTimeBetweenActionsInMilliseconds );
                }
            }
            Logger.Trace0( "exit." );
        }

        protected bool Paused { get; private set; }

        /// <summary>
        ///     Adds an action to the queue that is run on the queue thread.
        /// </summary>
        /// <param name="action"></param>
        public void Enqueue( Action<T> action )
        {
            // The action receives default(T), which is null for reference types.
            Enqueue( default(T), action );
        }

        /// <summary>
        ///     Adds data for the action to the queue when it is run. Action is run on the queue thread.
        /// </summary>
        /// <param name="action"></param>
        public void Enqueue( T data, Action<T> action )
        {
            Enqueue( new ThreadedActionQueueItem<T>( action, data ) );
        }

        /// <summary>
        ///     Adds an item to the queue.
        /// </summary>
        /// <param name="item"></param>
        public void Enqueue( ThreadedActionQueueItem<T> item )
        {
            Logger.Trace0( "{0} enter.", Name );

            try
            {
                lock ( ThreadedItemQueue )
                {
                    ThreadedItemQueue.Enqueue( item );
                    Logger.Trace0( "Enqueued {0}: {1}", Name, item );
                }
            }
            catch ( Exception e )
            {
                Logger.TraceErr( e );
                throw new Exception( e.Message, e );
            }
            Logger.Trace0( "{0} exit.", Name );
        }

        ///<summary>
        ///     Pause data queue to allow queue to build
        /// </summary>
        public void Pause()
        {
            // Pause only stops new items from being taken; an action already running is not
            // interrupted.
            Paused = true;
        }

        /// <summary>
        ///     Un-pause data queue
        /// </summary>
        public void Continue()
        {
            Paused = false;
        }

        /// <summary>
        ///     Remove all items in queue but will not dispose
        /// </summary>
        public void Clear()
        {
            lock ( ThreadedItemQueue )
            {
                ThreadedItemQueue.Clear();
            }
        }
    }
}
