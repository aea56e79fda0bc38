/*
 * Duplex, session-required contract where a client subscribes to trace output with one-way Start
 * and Stop calls and receives it through ILoggerWCFTraceListenerCallback.
 */
using System.ServiceModel;

namespace mireTec.Services.Local.Interfaces
{
    [ServiceContract(Namespace = "http://miretec.tv/diagnostics", CallbackContract = typeof(ILoggerWCFTraceListenerCallback), SessionMode = SessionMode.Required)]
    public interface ILoggerWCFTraceListener
    {
        [OperationContract(IsOneWay = true)]
        void Start();

        [OperationContract(IsOneWay = true)]
        void Stop();
    }
}
