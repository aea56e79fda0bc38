/*
 * Keeps a registry of connected WCF clients and relays messages between them. Start registers the
 * calling session with its callback channel, Stop unregisters it, and Notify and
 * NotifyDatabaseUpdated forward a message. Each public operation reads the session id from the
 * current OperationContext and hands the broadcast to a thread-pool work item, so the caller
 * returns without waiting for other clients. Each broadcast walks ClientsBySessionId under
 * ClientListLock, skips the sender's own session, and calls one callback method on every other
 * client. Sessions whose callback throws CommunicationObjectAbortedException or
 * ObjectDisposedException are dropped from the dictionary after the walk.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.ServiceModel;
using mireTec.Services.Local.Interfaces;
using mireTec.Shared;

namespace mireTec.Services.Local
{
    /// <summary>
    /// All state is static, so every instance the service host creates shares the same registry and
    /// the same lock.
    /// </summary>
    public class DatabaseNotificationManagerService : Interfaces.INotificationManager
    {
        /// <summary>
        /// Maps each WCF session id to its Client; each session has its own Client, as each has its
        /// own callback. Every access in this class is made under ClientListLock.
        /// </summary>
        static readonly Dictionary<string, Client> ClientsBySessionId = new Dictionary<string, Client>();
        /// <summary>
        /// Broadcasts hold this lock for the whole walk, remote callback calls included, so Start,
        /// Stop and other broadcasts wait until every callback has returned or failed.
        /// </summary>
        static readonly object ClientListLock = new object();

        #region Client class

        /// <summary>
        /// Holds one application name, its callback channel and the session ids using it; the
        /// constructor is private, so instances come only from Create.
        /// </summary>
        class Client : INotifyPropertyChanged
        {
            string _name;
            INotificationCallback _notificationCallback;

            Client(string name, INotificationCallback notificationCallback)
            {
                _notificationCallback = notificationCallback;
                _name = name;
                SessionIds = new System.Collections.ObjectModel.ObservableCollection<string>();
            }

            public event PropertyChangedEventHandler PropertyChanged;

            /// <summary>
            /// The handler is copied to a local first so that a subscriber removed on another
            /// thread between the null check and the call cannot leave a null delegate to invoke.
            /// </summary>
            void OnPropertyChanged(string propertyName)
            {
                PropertyChangedEventHandler handler = PropertyChanged;

                if (handler != null)
                {
                    handler(this, new PropertyChangedEventArgs(propertyName));
                }
            }

            public INotificationCallback NotificationCallback
            {
                get { return _notificationCallback; }

                set
                {
                    // PropertyChanged is raised only on a real change; the callback is compared by
                    // reference, while Name below is compared by string value.
                    if (_notificationCallback != value)
                    {
                        _notificationCallback = value;
                        OnPropertyChanged("NotificationCallback");
                    }
                }
            }

            public string Name
            {
                get { return _name; }

                set
                {
                    if (_name != value)
                    {
                        _name = value;
                        OnPropertyChanged("Name");
                    }
                }
            }

            System.Collections.ObjectModel.ObservableCollection<string> _sessionIds;

            public System.Collections.ObjectModel.ObservableCollection<string> SessionIds
            {
                get { return _sessionIds; }

                set
                {
                    if (_sessionIds != value)
                    {
                        _sessionIds = value;
                        OnPropertyChanged("SessionIds");
                    }
                }
            }

            /// <summary>
            /// One entry per application name and callback. Entries are only added, in Create, and
            /// that runs under ClientListLock.
            /// </summary>
            static List<Client> _clients;

            static List<Client> Clients
            {
                get
                {
                    // Created lazily on first use; only Create reads it, and Create runs under
                    // ClientListLock, so two threads cannot both create the list.
                    return _clients ?? (_clients = new List<Client>());
                }
            }

            /// <summary>
            /// Reuses the first Client with the same name and callback and appends the session id;
            /// another session of that application, or the application started again, has a new
            /// callback and so gets a Client of its own.
            /// </summary>
            public static Client Create(string sessionId, string applicationName, INotificationCallback callback)
            {
                Client client = null;

                // Example: Start for application Editor with callback cb1 on session s1 makes
                // Client(Editor, cb1, [s1]); a later Start with Editor, cb1 and s2 finds it here
                // and it becomes [s1, s2], while Editor with cb2 matches nothing and gets a new
                // Client. The break stops after the first match, so at most one Client gets the
                // id.
                foreach (Client match in Clients.Where(delegate (Client candidate)
                {
                    return candidate.Name == applicationName && candidate.NotificationCallback == callback;
                }))
                {
                    client = match;
                    client.SessionIds.Add(sessionId);
                    break;
                }

                if (client == null)
                {
                    client = new Client(applicationName, callback);
                    client.SessionIds.Add(sessionId);
                    Clients.Add(client);
                }

                return client;
            }
        }

        #endregion

        #region INotificationManager Members

        public void Start(string applicationName)
        {
            try
            {
                // The context is captured in a local because OperationContext.Current is tied to
                // the thread handling the call; the queued work item reads the session id through
                // this captured value.
                var context = OperationContext.Current;

                lock (ClientListLock)
                {
                    // Create and Add run under the same lock so the Client list and the dictionary
                    // change together. Add throws if this session id is already registered; that
                    // is caught below and logged, and no Hello is queued.
                    var client = Client.Create(context.Channel.SessionId, applicationName, context.GetCallbackChannel<INotificationCallback>());
                    ClientsBySessionId.Add(context.Channel.SessionId, client);
                }

                // Hello is sent from a thread-pool thread, so Start returns to its caller without
                // waiting for the other clients' callbacks.
                System.Threading.ThreadPool.QueueUserWorkItem((state) => StartResponse(applicationName, context.Channel.SessionId));
            }
            catch (Exception e)
            {
                Logger.TraceErr(e);
            }
        }
        /// <summary>
        /// Sends Hello with the starting application's name to every registered session except the
        /// one that started.
        /// </summary>
        static void StartResponse(string applicationName, string clientSessionId)
        {
            lock (ClientListLock)
            {
                var clientsToRemove = new List<string>();
                // The query excludes the sender's session; with sessions A, B and C registered and
                // A starting, only B and C get Hello.
                foreach (var notifyClient in from pair in ClientsBySessionId
                                             let sessionId = pair.Key
                                             let client = pair.Value
                                             where sessionId != clientSessionId
                                             select new { SessionId = sessionId, Client = client })
                {
                    try
                    {
                        notifyClient.Client.NotificationCallback.Hello(applicationName);
                    }
                    catch (CommunicationObjectAbortedException cox)
                    {
                        Logger.TraceErr("CommunicationObjectAbortedException exception handled for client {0}. The cause is likely that the client did not shutdown gracefully. Removing the client from the notifier: {1}", notifyClient.SessionId,
                            cox);
                        clientsToRemove.Add(notifyClient.SessionId);
                    }
                    catch (ObjectDisposedException oex)
                    {
                        Logger.TraceErr("ObjectDisposedException exception handled for client {0}. The cause is likely that the client did not shutdown gracefully. Removing the client from the notifier: {1}", notifyClient.SessionId,
                            oex);
                        clientsToRemove.Add(notifyClient.SessionId);
                    }
                    catch (Exception e)
                    {
                        Logger.TraceErr(e);
                    }
                }
                // Removal waits until the enumeration is done because changing a Dictionary while
                // enumerating it makes the enumerator throw. Only the dictionary entry goes; the
                // Client and its SessionIds are not touched here.
                foreach (var sessionId in clientsToRemove)
                {
                    ClientsBySessionId.Remove(sessionId);
                }
            }
        }

        /// <summary>
        /// Unregisters the calling session and tells the other sessions, on a pool thread, that its
        /// application said Bye.
        /// </summary>
        public void Stop()
        {
            string sessionId;
            try
            {
                Client client;
                var context = OperationContext.Current;
                sessionId = context.Channel.SessionId;

                lock (ClientListLock)
                {
                    // The indexer throws KeyNotFoundException for a session that never called
                    // Start or was already dropped; that is caught and logged, and no Bye is sent.
                    client = ClientsBySessionId[sessionId];
                }

                // The work item is queued before the session is removed, but StopResponse skips
                // this session id anyway, so the order does not decide whether the caller gets
                // Bye.
                System.Threading.ThreadPool.QueueUserWorkItem((state) => StopResponse(client.Name, context.Channel.SessionId));

                // The lock is taken again for the removal; if a broadcast dropped this session in
                // between, Dictionary.Remove and the collection's Remove both just return false.
                lock (ClientListLock)
                {
                    client.SessionIds.Remove(sessionId);
                    ClientsBySessionId.Remove(sessionId);
                }
            }
            catch (Exception e)
            {
                Logger.TraceErr(e);
            }
        }

        /// <summary>
        /// Same walk and failure handling as StartResponse, sending Bye with the stopping
        /// application's name.
        /// </summary>
        static void StopResponse(string applicationName, string clientSessionId)
        {
            lock (ClientListLock)
            {
                var clientsToRemove = new List<string>();
                foreach (var notifyClient in from pair in ClientsBySessionId
                                             let sessionId = pair.Key
                                             let client = pair.Value
                                             where sessionId != clientSessionId
                                             select new { SessionId = sessionId, Client = client })
                {
                    try
                    {
                        notifyClient.Client.NotificationCallback.Bye(applicationName);
                    }
                    catch (CommunicationObjectAbortedException cox)
                    {
                        Logger.TraceErr("CommunicationObjectAbortedException exception handled for client {0}. The cause is likely that the client did not shutdown gracefully. Removing the client from the notifier: {1}", notifyClient.SessionId,
                            cox);
                        clientsToRemove.Add(notifyClient.SessionId);
                    }
                    catch (ObjectDisposedException oex)
                    {
                        Logger.TraceErr("ObjectDisposedException exception handled for client {0}. The cause is likely that the client did not shutdown gracefully. Removing the client from the notifier: {1}", notifyClient.SessionId,
                            oex);
                        clientsToRemove.Add(notifyClient.SessionId);
                    }
                    catch (Exception e)
                    {
                        Logger.TraceErr(e);
                    }
                }
                foreach (var sessionId in clientsToRemove)
                {
                    ClientsBySessionId.Remove(sessionId);
                }
            }
        }

        /// <summary>
        /// The session id is read here, on the thread handling the call, because
        /// OperationContext.Current belongs to that thread and not to the pool thread that runs
        /// NotifyResponse.
        /// </summary>
        public void Notify(string message)
        {
            try
            {
                var sessionId = OperationContext.Current.Channel.SessionId;
                System.Threading.ThreadPool.QueueUserWorkItem((state) => NotifyResponse(message, sessionId));

            }
            catch (Exception e)
            {
                Logger.TraceErr(e);
            }
        }

        /// <summary>
        /// Same pattern as Notify, forwarding the full name of the updated entity instead of a
        /// message.
        /// </summary>
        public void NotifyDatabaseUpdated(string entityFullName)
        {
            try
            {
                var sessionId = OperationContext.Current.Channel.SessionId;
                System.Threading.ThreadPool.QueueUserWorkItem((state) => DatabaseUpdatedResponse(entityFullName, sessionId));
            }
            catch (Exception e)
            {
                Logger.TraceErr(e);
            }
        }

        /// <summary>
        /// Calls DatabaseUpdated on every other session; failure handling and removal match
        /// StartResponse.
        /// </summary>
        static void DatabaseUpdatedResponse(string entityFullName, string clientSessionId)
        {
            lock (ClientListLock)
            {
                var clientsToRemove = new List<string>();
                foreach (var notifyClient in from pair in ClientsBySessionId
                                             let sessionId = pair.Key
                                             let client = pair.Value
                                             where sessionId != clientSessionId
                                             select new { SessionId = sessionId, Client = client })
                {
                    try
                    {
                        notifyClient.Client.NotificationCallback.DatabaseUpdated(entityFullName);
                    }
                    catch (CommunicationObjectAbortedException cox)
                    {
                        Logger.TraceErr("CommunicationObjectAbortedException exception handled for client {0}. The cause is likely that the client did not shutdown gracefully. Removing the client from the notifier: {1}", notifyClient.SessionId,
                            cox);
                        clientsToRemove.Add(notifyClient.SessionId);
                    }
                    catch (ObjectDisposedException oex)
                    {
                        Logger.TraceErr("ObjectDisposedException exception handled for client {0}. The cause is likely that the client did not shutdown gracefully. Removing the client from the notifier: {1}", notifyClient.SessionId,
                            oex);
                        clientsToRemove.Add(notifyClient.SessionId);
                    }
                    catch (Exception e)
                    {
                        Logger.TraceErr(e);
                    }
                }
                foreach (var sessionId in clientsToRemove)
                {
                    ClientsBySessionId.Remove(sessionId);
                }
            }
        }

        /// <summary>
        /// Calls Notification on every other session: with A, B and C registered and A sending, B
        /// and C receive the message, and if C's channel was aborted, C's entry is removed while
        /// B's stays.
        /// </summary>
        static void NotifyResponse(string message, string clientSessionId)
        {
            lock (ClientListLock)
            {
                var clientsToRemove = new List<string>();
                foreach (var notifyClient in from pair in ClientsBySessionId
                                             let sessionId = pair.Key
                                             let client = pair.Value
                                             where sessionId != clientSessionId
                                             select new { SessionId = sessionId, Client = client })
                {
                    try
                    {
                        notifyClient.Client.NotificationCallback.Notification(message);
                    }
                    catch (CommunicationObjectAbortedException cox)
                    {
                        Logger.TraceErr("CommunicationObjectAbortedException exception handled for client {0}. The cause is likely that the client did not shutdown gracefully. Removing the client from the notifier: {1}", notifyClient.SessionId,
                            cox);
                        clientsToRemove.Add(notifyClient.SessionId);
                    }
                    catch (ObjectDisposedException oex)
                    {
                        Logger.TraceErr("ObjectDisposedException exception handled for client {0}. The cause is likely that the client did not shutdown gracefully. Removing the client from the notifier: {1}", notifyClient.SessionId,
                            oex);
                        clientsToRemove.Add(notifyClient.SessionId);
                    }
                    catch (Exception e)
                    {
                        Logger.TraceErr(e);
                    }
                }
                foreach (var sessionId in clientsToRemove)
                {
                    ClientsBySessionId.Remove(sessionId);
                }
            }
        }
        #endregion
    }
}
