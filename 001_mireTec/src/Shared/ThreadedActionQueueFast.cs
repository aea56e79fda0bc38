using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using mireTec.Shared.Interfaces;

namespace mireTec.Shared
{
    /// <summary>
    ///     Allows you to add Actions to a Queue and have them run on a single dedicated thread.
    ///     This implementation uses a circular Array ie. very fast. When full, the oldest item is overwritten.
    ///     Use this for short lived high frequency devices.
    ///     Call Dispose to clean up any used resources when finished.
    /// </summary>
    public class ThreadedActionQueueFast<T> : IThreadedActionQueue<T>, IDisposable
    {
        private bool _disposed;
        private int _ringEnd;

        private int _ringStart;

        private readonly int _ringSize = 1 << 14;

        /// <summary>
        ///     Constructor creates a Thread with the passed name
        ///     Make sure to Dispose this instance after use
        /// </summary>
        public ThreadedActionQueueFast( string name, int ringSize = 1 << 14, ThreadPriority priority = ThreadPriority.BelowNormal )
        {
            Name = name;
            // ringSize must be at least 2: indices wrap modulo it and one slot is always left
            // free, so a ring holds ringSize - 1 items; 0 throws on the first Enqueue and 1 never
            // holds an item.
            _ringSize = ringSize;
            _ringEnd = 0;
            _ringStart = 0;
            ThreadedItemRing = new ThreadedActionQueueItem<T>[_ringSize + 1];
            DoneWithThread = false;

            QueueThread = new Thread( new ParameterizedThreadStart( OnManageQueueThread ) )
                          {
                              Name = name,
                              Priority = priority,
                              IsBackground = true
                          };
            QueueThread.Start( this );

            // Polls every 5 ms when idle, against 50 ms in ThreadedActionQueue, so an idle queue
            // notices a new item within about 5 ms.
            PauseTimeBetweenQueueCheckInMilliseconds = 5;
            PauseTimeBetweenActionsInMilliseconds = 0;
        }

        private ThreadedActionQueueItem<T>[] ThreadedItemRing { get; set; }
        private bool DoneWithThread { get; set; }
        private Thread QueueThread { get; set; }

        public string Name { get; private set; }

        /// <summary>
        /// Returns the live backing array, not a copy: it includes already-run and unused slots, in
        /// slot order rather than queue order.
        /// </summary>
        public ThreadedActionQueueItem<T>[] Queue { get { return ThreadedItemRing; } }
        public int PauseTimeBetweenQueueCheckInMilliseconds { get; set; }
        public int PauseTimeBetweenActionsInMilliseconds { get; set; }

        public void Dispose()
        {
            Logger.Trace0( "enter." );
            try
            {
                if ( !_disposed )
                {
                    if ( ThreadedItemRing != null )
                    {
                        // Clear runs first, so the ring reads empty and no pending item is taken
                        // before the loop sees DoneWithThread.
                        Clear();
                        DoneWithThread = true;
                    }
                    else
                    {
                        DoneWithThread = true;
                    }
                    // Waits up to 30 s for the loop to exit; a second Dispose after this returns
                    // without doing anything.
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

        private ThreadedActionQueueItem<T> Read()
        {
            // Callers must check IsEmpty first; the loop does so under the same lock.
            if ( IsEmpty() )
            {
                throw new InvalidOperationException( "No items in the ring" );
            }
            ThreadedActionQueueItem<T> result = ThreadedItemRing[_ringStart];
            _ringStart = ( _ringStart + 1 ) % _ringSize;
            return result;
        }

        private bool IsFull()
        {
            return ( _ringEnd + 1 ) % _ringSize == _ringStart;
        }

        private bool IsEmpty()
        {
            return _ringEnd == _ringStart;
        }

        private void OnManageQueueThread( object data )
        {
            Logger.Trace0( "enter." );
            ThreadedActionQueueFast<T> thiz = (ThreadedActionQueueFast<T>)data;
            ThreadedActionQueueItem<T>[] itemRing = thiz.ThreadedItemRing;
            while ( !DoneWithThread )
            {
                ThreadedActionQueueItem<T> item;
                // The lock is held only while an item is taken and while idling, so Enqueue and
                // Clear on other threads do not wait for a running action.
                lock ( itemRing )
                {
                    if ( !thiz.Paused && !thiz.IsEmpty() )
                    {
                        item = thiz.Read();
                        Logger.Trace0( "item dequeued {0}: {1}", thiz.Name, item );
                    }
                    else
                    {
                        // The wait lets go of the lock, so Enqueue is not kept out while the queue
                        // idles.
                        Monitor.Wait( itemRing, thiz.PauseTimeBetweenQueueCheckInMilliseconds );
                        continue;
                    }
                }

                // Null items or actions are skipped without a warning, unlike ThreadedActionQueue.
                // An action that throws is logged, and the queue goes on with the next item.
                try
                {
                    if ( item != null && item.Action != null )
                    {
                        item.Action.Invoke( item.Data );
                        Logger.Trace0( "action executed {0}", thiz.Name );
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
                Write( item );
                Logger.Trace0( "Enqueued {0}: {1}", Name, item );
            }
            catch ( Exception e )
            {
                Logger.TraceErr( e );
                throw new Exception( e.Message, e );
            }
            Logger.Trace0( "{0} exit.", Name );
        }

        private void Write( ThreadedActionQueueItem<T> item )
        {
            // Under the lock the queue thread reads with, so producers and the reader never see
            // the indices half-updated.
            lock ( ThreadedItemRing )
            {
                ThreadedItemRing[_ringEnd] = item;
                _ringEnd = ( _ringEnd + 1 ) % _ringSize;
                // When the write makes the ring full, start moves on and the oldest item is lost.
                // With ringSize 4: after three writes start is 0 and end 3; a fourth write sets end
                // to 0, start moves to 1, and three items remain.
                if ( _ringEnd == _ringStart )
                {
                    _ringStart = ( _ringStart + 1 ) % _ringSize;
                }
            }
        }

        ///<summary>
        ///     Pause data queue to allow queue to build
        /// </summary>
        public void Pause()
        {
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
            // Resets both indices without clearing slots, so removed items stay referenced until
            // overwritten.
            lock ( ThreadedItemRing )
            {
                _ringStart = _ringEnd = 0;
            }
        }
    }

    /// <summary>
    ///     Data contained in a ThreadedActionQueue.
    ///     Allows you to add Actions to a Queue and have them run on a single dedicated thread.
    /// </summary>
    public class ThreadedActionQueueItem<T>
    {
        public ThreadedActionQueueItem( Action<T> action )
        {
            Action = action;
            Data = default(T);
        }

        public ThreadedActionQueueItem( Action<T> action, T data )
        {
            Action = action;
            Data = data;
        }

        public Action<T> Action
        {
            get;
            private set;
        }

        public T Data
        {
            get;
            private set;
        }
    }
}
