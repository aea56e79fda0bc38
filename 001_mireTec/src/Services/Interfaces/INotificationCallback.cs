/*
 * Callback the service invokes one-way to push a text message.
 */
using System.ServiceModel;

namespace mireTec.Services.Interfaces
{
    public interface INotificationCallback
    {
        [OperationContract(IsOneWay = true)]
        void Notify(string message);
    }
}
