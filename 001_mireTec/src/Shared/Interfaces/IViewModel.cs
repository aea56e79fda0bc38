/*
 * View model with startup and shutdown, change notification and UI-thread requests.
 */
namespace mireTec.Shared.Interfaces {
    using System.ComponentModel;

    public interface IViewModel : IExecuteInUIThread, INotifyPropertyChanged
    {
        void Startup();

        void Shutdown();
    }
}
