using System.ServiceModel;
using System.Threading;
using mireTec.Services.Local;
using Xunit;

namespace mireTec.Tests
{
    public class NotificationServiceTests
    {
        [CallbackBehavior(UseSynchronizationContext = false)]
        class Subscriber : INotificationManagerCallback
        {
            public readonly ManualResetEvent Greeted = new ManualResetEvent(false);
            public readonly ManualResetEvent Updated = new ManualResetEvent(false);
            public string Entity;

            public void Notification(string message)
            {
            }

            public void DatabaseUpdated(string entityFullName)
            {
                Entity = entityFullName;
                Updated.Set();
            }

            public void Hello(string from)
            {
                Greeted.Set();
            }

            public void Bye(string from)
            {
            }
        }

        static INotificationManager Connect(DatabaseNotificationManagerServiceHost host, Subscriber subscriber, string applicationName)
        {
            var factory = new DuplexChannelFactory<INotificationManager>(new InstanceContext(subscriber), host.Binding, new EndpointAddress(host.Address));
            INotificationManager channel = factory.CreateChannel();
            channel.Start(applicationName);
            return channel;
        }

        [Fact]
        public void DatabaseUpdateReachesSubscriber()
        {
            var host = DatabaseNotificationManagerServiceHost.Instance;
            host.Open();
            try
            {
                var subscriber = new Subscriber();
                var sender = new Subscriber();
                INotificationManager subscriberChannel = Connect(host, subscriber, "Subscriber");
                INotificationManager senderChannel = Connect(host, sender, "Sender");

                // The one that started second greets the other, so both are registered.
                Assert.NotEqual(WaitHandle.WaitTimeout, WaitHandle.WaitAny(new WaitHandle[] { subscriber.Greeted, sender.Greeted }, 30000));
                senderChannel.NotifyDatabaseUpdated("mireTec.Shared.Favorite");

                Assert.True(subscriber.Updated.WaitOne(30000));
                Assert.Equal("mireTec.Shared.Favorite", subscriber.Entity);

                // Close of a duplex client channel waits out its timeout under Mono.
                ((ICommunicationObject)subscriberChannel).Abort();
                ((ICommunicationObject)senderChannel).Abort();
            }
            finally
            {
                host.Close();
            }
        }
    }
}
