/*
 * Callback for the internals notification service, delivering one-way plain messages,
 * database-updated signals carrying an entity's full name, and hello or bye announcements naming
 * the sender.
 */
using System.ServiceModel;

namespace mireTec.Services.Local.Interfaces
{
    public interface INotificationCallback
    {
        [OperationContract(IsOneWay = true)]
        void Notification(string message);

        [OperationContract(IsOneWay = true)]
        void DatabaseUpdated(string entityFullName);

        [OperationContract(IsOneWay = true)]
        void Hello(string from);

        [OperationContract(IsOneWay = true)]
        void Bye(string from);
    }
}
