/*
 * Duplex, session-required contract in which clients start and stop notifications with one-way
 * calls and receive messages through INotificationCallback.
 */
using System.ServiceModel;

namespace mireTec.Services.Interfaces
{
    [ServiceContract(Namespace = "http://miretec.tv/diagnostics", CallbackContract = typeof(INotificationCallback), SessionMode = SessionMode.Required)]
    public interface INotificationManager
    {
        [OperationContract(IsOneWay = true)]
        void StartNotifications();

        [OperationContract(IsOneWay = true)]
        void StopNotifications();
    }
}
