/*
 * Tests the local WCF duplex notification service. Each service test opens the shared host
 * instance and connects Subscriber callback objects through duplex channels registered under an
 * application name. It then waits up to 30 s on the subscribers' events to learn which callbacks
 * arrived. A Hello shows that two clients know each other, DatabaseUpdated carries the entity
 * name, and Bye marks a stop. The host is closed in finally and the channels are aborted rather
 * than closed. Two further tests cover SimpleNotifier ignoring its own notifications and
 * ThreadedActionSingle continuing after an action throws.
 */
using System;
using System.ServiceModel;
using System.Threading;
using mireTec.Services.Local;
using mireTec.Shared;
using Xunit;

namespace mireTec.Tests
{
    public class NotificationServiceTests
    {
        /// <summary>
        /// Callbacks are dispatched on service threads instead of through a synchronization
        /// context, while the test thread sits blocked on the events they set.
        /// </summary>
        [CallbackBehavior(UseSynchronizationContext = false)]
        class Subscriber : INotificationManagerCallback
        {
            /// <summary>
            /// Each event is set by its callback and never reset, so one Subscriber serves a single
            /// wait per kind of callback.
            /// </summary>
            public readonly ManualResetEvent Greeted = new ManualResetEvent(false);
            public readonly ManualResetEvent Updated = new ManualResetEvent(false);
            /// <summary>
            /// Written before Updated is set, so a reader that has waited on Updated sees the
            /// entity name.
            /// </summary>
            public string Entity;

            /// <summary>
            /// Plain notifications play no part in these tests and are ignored.
            /// </summary>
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

            public readonly ManualResetEvent Left = new ManualResetEvent(false);

            public void Bye(string from)
            {
                Left.Set();
            }
        }

        /// <summary>
        /// Each call builds its own factory with the subscriber as callback instance; Start
        /// registers the channel under the application name, and the caller owns and aborts the
        /// returned channel.
        /// </summary>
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
            // The host is a single shared instance, opened and closed inside each test.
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
                // The subscriber's registration has been confirmed by the greeting, so this update
                // has a receiver.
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

        [Fact]
        public void EachSessionOfOneApplicationReceivesUpdates()
        {
            var host = DatabaseNotificationManagerServiceHost.Instance;
            host.Open();
            try
            {
                var first = new Subscriber();
                var second = new Subscriber();
                var sender = new Subscriber();
                INotificationManager senderChannel = Connect(host, sender, "TwiceSender");

                // The application ran once and stopped (the Bye reached the sender); it is started
                // again in two sessions. Its channel is aborted at the end with the others: an abort
                // right after a Stop can stall Mono's listener for the next session.
                INotificationManager stoppedChannel = Connect(host, new Subscriber(), "Twice");
                stoppedChannel.Stop();
                // The sender receiving Bye shows that the stop was processed before the two new
                // sessions connect.
                Assert.True(sender.Left.WaitOne(30000));

                INotificationManager firstChannel = Connect(host, first, "Twice");
                INotificationManager secondChannel = Connect(host, second, "Twice");
                Assert.NotEqual(WaitHandle.WaitTimeout, WaitHandle.WaitAny(new WaitHandle[] { first.Greeted, second.Greeted }, 30000));
                senderChannel.NotifyDatabaseUpdated("mireTec.Shared.Favorite");

                Assert.True(first.Updated.WaitOne(30000));
                // Both sessions must be notified, so delivery cannot be limited to one session per
                // application name.
                Assert.True(second.Updated.WaitOne(30000));

                ((ICommunicationObject)firstChannel).Abort();
                ((ICommunicationObject)secondChannel).Abort();
                ((ICommunicationObject)senderChannel).Abort();
                ((ICommunicationObject)stoppedChannel).Abort();
            }
            finally
            {
                host.Close();
            }
        }

        [Fact]
        public void TheSimpleNotifierDoesNotRaiseItsOwnNotifications()
        {
            // The first Notify comes right after the instance is made, before its listener runs.
            SimpleNotifier.Instance.Notify();
            // Twenty more calls 10 ms apart, then a 500 ms pause that gives the listener time to
            // count anything it receives.
            for (int i = 0; i < 20; i++)
            {
                Thread.Sleep(10);
                SimpleNotifier.Instance.Notify();
            }
            Thread.Sleep(500);

            // Zero means none of the instance's own notifications were counted as received.
            Assert.Equal(0, SimpleNotifier.Instance.NotificationsReceived);
        }

        // ThreadedActionSingle has no caller yet; its test sits here with the other local services.
        [Fact]
        public void ThreadedActionSingleGoesOnAfterAnActionThrows()
        {
            // The using block disposes the worker after both actions have run.
            using (var single = new ThreadedActionSingle<object>("Test"))
            {
                var thrown = new ManualResetEvent(false);
                var ran = new ManualResetEvent(false);
                // The first action sets its event and then throws; the second submission only runs
                // if the worker survives that exception.
                single.Submit(new ThreadedActionQueueItem<object>(o => { thrown.Set(); throw new InvalidOperationException("action failed"); }));
                Assert.True(thrown.WaitOne(30000));
                single.Submit(new ThreadedActionQueueItem<object>(o => ran.Set()));
                Assert.True(ran.WaitOne(30000));
            }
        }
    }
}
