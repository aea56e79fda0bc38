/*
 * Session-required duplex contract where a client opens a session under an application name, stops
 * it, and sends messages or database-update signals, all one-way; replies arrive through
 * INotificationCallback.
 */
using System.ServiceModel;

namespace mireTec.Services.Local.Interfaces
{
    [ServiceContract(Namespace = "http://miretec.tv/internals", CallbackContract = typeof(INotificationCallback), SessionMode = SessionMode.Required)]
    public interface INotificationManager
    {
        [OperationContract(IsOneWay = true)]
        void Start(string applicationName);

        [OperationContract(IsOneWay = true)]
        void Stop();

        [OperationContract(IsOneWay = true)]
        void Notify(string message);

        [OperationContract(IsOneWay = true)]
        void NotifyDatabaseUpdated(string entityFullName);
    }
}
