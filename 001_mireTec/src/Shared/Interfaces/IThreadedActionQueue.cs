/*
 * Named, disposable queue of actions on T, with pause, continue and clear, and millisecond delays
 * between queue checks and between actions.
 */
namespace mireTec.Shared.Interfaces {
    using System;

    public interface IThreadedActionQueue<T> : IDisposable {

        String Name { get; }

        ThreadedActionQueueItem<T>[] Queue { get; }

        int PauseTimeBetweenQueueCheckInMilliseconds { get; set; }

        int PauseTimeBetweenActionsInMilliseconds { get; set; }

        void Enqueue(Action<T> action);

        void Enqueue(T data, Action<T> action);

        void Enqueue(ThreadedActionQueueItem<T> item);

        void Pause();

        void Continue();

        void Clear();
    }
}
