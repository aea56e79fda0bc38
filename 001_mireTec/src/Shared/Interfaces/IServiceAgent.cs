/*
 * A named component that can be started, stopped and asked whether it is running.
 */
namespace mireTec.Shared.Interfaces {
    public interface IServiceAgent {
        string Name { get; }

        void Start();
        void Stop();
        bool IsStarted { get; }
    }
}
