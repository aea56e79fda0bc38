/*
 * Callback used to forward trace output to the client; its members match
 * System.Diagnostics.TraceListener's Write, WriteLine, Fail, Close and Flush, and all are one-way.
 */
using System.ServiceModel;

namespace mireTec.Services.Local.Interfaces
{
    public interface ILoggerWCFTraceListenerCallback
    {
        [OperationContract(IsOneWay = true)]
        void Write(object o, string category);

        [OperationContract(IsOneWay = true)]
        void WriteLine(object o, string category);

        [OperationContract(IsOneWay = true)]
        void Fail(string message, string detailMessage);

        [OperationContract(IsOneWay = true)]
        void Close();

        [OperationContract(IsOneWay = true)]
        void Flush();
    }
}
