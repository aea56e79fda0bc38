/*
 * Signals events between processes through named kernel objects visible machine-wide, and exposes
 * a singleton host for the notification manager service. Notify takes a global mutex, closes a
 * gate event, pulses a manual-reset notifier event, then reopens the gate. Each process's
 * background listener waits on the notifier, raises Notified on the thread pool unless this
 * instance sent the pulse, then waits on the gate before listening again. Notify and the listener
 * thread share the HappenedHere flag.
 */
using System;
using System.ServiceModel;
using mireTec.Services.Local.Interfaces;
using System.Threading;

namespace mireTec.Services.Local
{
    /// <summary>
    /// Binds the INotificationManager contract to DatabaseNotificationManagerService under a fixed
    /// service name; the private constructor leaves Instance as the only way to get one.
    /// </summary>
    public class DatabaseNotificationManagerServiceHost : ServiceHoster<Interfaces.INotificationManager, DatabaseNotificationManagerService>
    {
        private static int _count;
        #region Singleton Access
        private static DatabaseNotificationManagerServiceHost _instance;
        public static DatabaseNotificationManagerServiceHost Instance
        {
            // Built on first access, not when the type loads.
            get { return _instance ?? (_instance = new DatabaseNotificationManagerServiceHost()); }
        }
        #endregion

        protected override string ServiceName
        {
            get { return "mireTecDatabaseNotificationService"; }
        }
        private DatabaseNotificationManagerServiceHost()
        {
            _count++;
        }
    }

    public class SimpleNotifier
    {
        private static SimpleNotifier _instance;
        public static SimpleNotifier Instance
        {
            get { return _instance ?? (_instance = new SimpleNotifier()); }
        }

        /// <summary>
        /// Raised once per handled wake, on a pool thread, before Notified's handlers run, so
        /// pulses sent by this instance are not counted.
        /// </summary>
        public int NotificationsReceived { get; set; }

        public event EventHandler Notified;

        private EventWaitHandle NotifierWaitHandle { get; set; }
        private EventWaitHandle GateHandle { get; set; }
        private Mutex ExclusivityHandle { get; set; }

        /// <summary>
        /// Set by Notify just before the pulse and cleared by the listener after that wake.
        /// </summary>
        private bool HappenedHere { get; set; }

        private Thread Thread { get; set; }

        private bool Done { get; set; }

        private SimpleNotifier()
        {
            // Opened before the listener starts, so Notify can be called as soon as Instance
            // returns.
            NotifierWaitHandle = OpenOrCreateEventWaitHandle(NotifierName);
            GateHandle = OpenOrCreateEventWaitHandle(GateName);
            ExclusivityHandle = OpenOrCreateMutex(ExclusivityName);

            HappenedHere = false;
            // A background thread, so the listener does not keep the process alive at exit.
            Thread = new Thread(ThreadHandler)
            {
                IsBackground = true
            };
            Thread.Start();
        }

        private static string NotifierName
        {
            get { return @"Global\{F0D64F86-23FD-4320-AA1F-FB9DB2638CE7}"; }
        }

        private static string GateName
        {
            get { return @"Global\{126D86E5-9244-46B1-AC07-10C0B75DEFDD}"; }
        }

        private static string ExclusivityName
        {
            get { return @"Global\{0AA910A6-07BD-4535-99FC-9A72EC6552D2}"; }
        }

        public void Notify()
        {
            try
            {
                // Serializes Notify across every process using these names, so two pulses and
                // their gate steps never interleave. Each Sleep(0) gives up the rest of the time
                // slice so waiting threads can run between steps.
                ExclusivityHandle.WaitOne();
                Thread.Sleep(0);

                // The gate is closed before the pulse, so listeners woken by it park there until
                // the notifier is reset, and do not catch the same pulse twice.
                GateHandle.Reset();
                Thread.Sleep(0);

                HappenedHere = true;

                // Setting a manual-reset event releases every thread waiting on it in any process;
                // the Reset that follows means a listener not yet waiting misses this pulse.
                NotifierWaitHandle.Set();
                Thread.Sleep(0);

                NotifierWaitHandle.Reset();
                Thread.Sleep(0);

                // The gate stays open until the next Notify closes it, so a woken listener that
                // reaches it late still passes and waits for the next pulse.
                GateHandle.Set();
                Thread.Sleep(0);
            }
            finally
            {
                ExclusivityHandle.ReleaseMutex();
            }
        }

        private void InvokeNotified(EventArgs e)
        {
            NotificationsReceived++;

            var handler = Notified;
            // Copied to a local so an unsubscribe between the null check and the call cannot leave
            // a null delegate.
            if (handler != null) handler(this, e);
        }

        ~SimpleNotifier()
        {
            // The listener reads Done only between waits, so the loop ends after its next wake at
            // the earliest.
            Done = true;
        }

        private void ThreadHandler()
        {
            while (!Done)
            {
                try
                {
                    NotifierWaitHandle.WaitOne();

                    // This process's own pulse is skipped, but the listener still parks on the
                    // gate, so it does not wake again on the same pulse. Handlers run on the pool
                    // so the listener reaches the gate wait without delay.
                    if (!HappenedHere)
                        ThreadPool.QueueUserWorkItem(state => InvokeNotified(EventArgs.Empty));

                    GateHandle.WaitOne();
                }
                finally
                {
                    // One own notice suppresses only one wake.
                    HappenedHere = false;
                }
            }
        }

        private static EventWaitHandle OpenOrCreateEventWaitHandle(string name)
        {
            try
            {
                // Another process may already have created this name; if none exists, this throws
                // and the handler below creates it.
                return EventWaitHandle.OpenExisting(name);
            }
            catch (WaitHandleCannotBeOpenedException)
            {
                bool newlyCreated;
                // Grants the world SID Modify and Synchronize, so processes running under other
                // accounts can set, reset and wait on the event.
                var security = new System.Security.AccessControl.EventWaitHandleSecurity();
                security.AddAccessRule(
                        new System.Security.AccessControl.EventWaitHandleAccessRule(
                            new System.Security.Principal.SecurityIdentifier(System.Security.Principal.WellKnownSidType.WorldSid, null),
                            System.Security.AccessControl.EventWaitHandleRights.Modify | System.Security.AccessControl.EventWaitHandleRights.Synchronize,
                            System.Security.AccessControl.AccessControlType.Allow));
                // Starts unsignaled and manual-reset, so one Set wakes all listeners. If another
                // process creates the name between the open and this call, this opens that event
                // instead.
                return new EventWaitHandle(false, EventResetMode.ManualReset, name, out newlyCreated, security);
            }
        }

        private static Mutex OpenOrCreateMutex(string name)
        {
            try
            {
                return Mutex.OpenExisting(name);
            }
            catch (WaitHandleCannotBeOpenedException)
            {
                bool newlyCreated;
                var security = new System.Security.AccessControl.MutexSecurity();
                security.AddAccessRule(
                        new System.Security.AccessControl.MutexAccessRule(
                            new System.Security.Principal.SecurityIdentifier(System.Security.Principal.WellKnownSidType.WorldSid, null),
                            System.Security.AccessControl.MutexRights.Modify | System.Security.AccessControl.MutexRights.Synchronize,
                            System.Security.AccessControl.AccessControlType.Allow));
                // Not initially owned, so no process holds the mutex until it calls Notify.
                return new Mutex(false, name, out newlyCreated, security);
            }
        }
    }
}
