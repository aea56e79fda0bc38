/*
 * Operations a WCF endpoint can call to forward trace writes, failures, flush and close. Each is
 * one-way, so the caller gets no reply or fault back.
 */
namespace mireTec.Shared
{
    using System.ServiceModel;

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
