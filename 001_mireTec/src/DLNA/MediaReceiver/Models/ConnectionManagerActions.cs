/*
 * Wraps the UPnP ConnectionManager service of a remote device: each call finds the service by
 * name, fetches the named action, writes any inputs into that action's arguments, invokes it
 * synchronously with the action's own argument list and reads the outputs back from the same
 * arguments. When the device has no such service the calls return null, an empty list or false
 * rather than failing. ConnectionComplete depends on GetCurrentConnectionIDs both before and after
 * the invoke to decide its result, and the two parse methods delegate to ConnectionInfo.Parse.
 * Errors are logged and rethrown as a plain Exception carrying the original message and inner
 * exception.
 */
using System;
using System.Collections.Generic;
using OpenSource.UPnP;
using mireTec.DLNA.MediaReceiver.Models.Interfaces;
using mireTec.Shared;

namespace mireTec.DLNA.MediaReceiver.Models
{
    /// <summary>
    /// Provides connection manager action functionality.
    /// </summary>
    internal class ConnectionManagerActions : IConnectionManagerActions
    {
        #region Constants

        /// <summary>
        /// Service name looked up on the device by every call; a device without it yields the empty
        /// result of each method.
        /// </summary>
        private const string SERVICE_NAME = "ConnectionManager";

        #endregion

        #region IConnectionManagerActions Members

        /// <summary>
        /// Gets the protocol info.
        /// </summary>
        /// <param name="device">The device.</param>
        public IProtocolInfo GetProtocolInfo(UPnPDevice device)
        {
            Logger.Trace0("enter.");

            // Remains null when the device exposes no ConnectionManager service.
            IProtocolInfo protocolInfo = null;

            try
            {
                UPnPService service = device.GetService(SERVICE_NAME);
                if (service != null)
                {
                    UPnPAction action = service.GetAction("GetProtocolInfo");

                    // The action's own argument list is passed, so Source and Sink are read from
                    // that same action after the call returns.
                    service.InvokeSync(action.Name, action.ArgumentList);

                    UPnPArgument sourceArg = action.GetArg("Source");
                    UPnPArgument sinkArg = action.GetArg("Sink");

                    protocolInfo = new ProtocolInfo((string)sourceArg.DataValue, (string)sinkArg.DataValue);
                }
            }
            catch (Exception ex)
            {
                Logger.TraceErr(ex);
                // Same pattern in every method: the failure is traced, then rethrown with the
                // original as inner exception, so callers only ever see Exception.
                throw new Exception(ex.Message, ex);
            }

            Logger.Trace0("exit.");
            return protocolInfo;
        }

        /// <summary>
        /// Connections the complete.
        /// </summary>
        /// <param name="device">The device.</param>
        /// <param name="ConnectionID">The connection ID.</param>
        public bool ConnectionComplete(UPnPDevice device, int ConnectionID)
        {
            Logger.Trace0("enter.");

            // Stays false only when the ID is listed but the device has no ConnectionManager
            // service, or when the ID is still listed after the invoke.
            bool success = false;

            try
            {
                List<int> connectionIDs = GetCurrentConnectionIDs(device);
                // With no open connections, or with the ID absent from the list, there is nothing
                // to close and the call counts as done without invoking anything; for example, IDs
                // "0,3" and ConnectionID 5 return true at once.
                if (connectionIDs.Count < 1)
                {
                    success = true;
                }
                else if (!connectionIDs.Contains(ConnectionID))
                {
                    success = true;
                }
                else
                {
                    UPnPService service = device.GetService(SERVICE_NAME);
                    if (service != null)
                    {
                        UPnPAction action = service.GetAction("ConnectionComplete");

                        UPnPArgument arg = action.GetArg("ConnectionID");
                        arg.DataValue = ConnectionID;

                        // The invoke result itself is not inspected; success is judged only by the
                        // list queried again afterwards.
                        service.InvokeSync(action.Name, action.ArgumentList);

                        connectionIDs = GetCurrentConnectionIDs(device);

                        // For example, IDs [0,3] before completing 3 and [0] afterwards give true;
                        // if 3 is still listed the result is false.
                        success = !connectionIDs.Contains(ConnectionID);
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.TraceErr(ex);
                throw new Exception(ex.Message, ex);
            }

            Logger.Trace0("exit.");
            return success;
        }

        /// <summary>
        /// Gets the current connection IDs.
        /// </summary>
        /// <param name="device">The device.</param>
        public List<int> GetCurrentConnectionIDs(UPnPDevice device)
        {
            Logger.Trace0("enter.");

            // Returned empty, not null, when the service or the action is missing, so callers can
            // always test Count.
            List<int> connectionIDs = new List<int>();

            try
            {
                UPnPService service = device.GetService(SERVICE_NAME);
                if (service != null)
                {
                    UPnPAction action = service.GetAction("GetCurrentConnectionIDs");
                    if (action != null)
                    {
                        service.InvokeSync(action.Name, action.ArgumentList);

                        UPnPArgument arg = action.GetArg("ConnectionIDs");
                        string connectionIDString = (string)arg.DataValue;

                        // The device reports IDs as one comma-separated string, so "0,3," splits
                        // into "0", "3" and an empty piece.
                        string[] pieces = connectionIDString.Split(',');

                        int connectionID;
                        foreach (string piece in pieces)
                        {
                            // Empty and non-numeric pieces are dropped instead of failing the
                            // whole call; "0,3," gives [0,3] and an empty string gives an empty
                            // list.
                            if (!string.IsNullOrEmpty(piece) && int.TryParse(piece, out connectionID))
                            {
                                connectionIDs.Add(connectionID);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.TraceErr(ex);
                throw new Exception(ex.Message, ex);
            }

            Logger.Trace0("exit.");
            return connectionIDs;
        }

        /// <summary>
        /// Gets the current connection info.
        /// </summary>
        /// <param name="device">The device.</param>
        /// <param name="ConnectionID">The connection ID.</param>
        public IConnectionInfo GetCurrentConnectionInfo(UPnPDevice device, int ConnectionID)
        {
            Logger.Trace0("enter.");

            IConnectionInfo info = null;

            try
            {
                UPnPService service = device.GetService(SERVICE_NAME);
                if (service != null)
                {
                    UPnPAction action = service.GetAction("GetCurrentConnectionInfo");

                    UPnPArgument arg = action.GetArg("ConnectionID");
                    // The ConnectionID input must be set before the invoke, since the outputs
                    // Parse reads describe that connection.
                    arg.DataValue = ConnectionID;

                    service.InvokeSync(action.Name, action.ArgumentList);

                    // Parse sets only the arguments the action actually has and leaves every other
                    // property at its default.
                    info = ConnectionInfo.Parse(action);
                }
            }
            catch (Exception ex)
            {
                Logger.TraceErr(ex);
                throw new Exception(ex.Message, ex);
            }

            Logger.Trace0("exit.");
            return info;
        }

        /// <summary>
        /// Prepares for connection.
        /// </summary>
        /// <param name="device">The device.</param>
        /// <param name="RemoteProtocolInfo">The remote protocol info.</param>
        /// <param name="PeerConnectionManager">The peer connection manager.</param>
        /// <param name="PeerConnectionID">The peer connection ID.</param>
        /// <param name="Direction">The direction.</param>
        public IRenderConnectionInfo PrepareForConnection(UPnPDevice device, IProtocolDetails RemoteProtocolInfo, string PeerConnectionManager, int PeerConnectionID, Direction Direction)
        {
            Logger.Trace0("enter.");

            IRenderConnectionInfo info = null;

            try
            {
                UPnPService service = device.GetService(SERVICE_NAME);
                if (service != null)
                {
                    UPnPAction action = service.GetAction("PrepareForConnection");
                    if (action != null)
                    {
                        UPnPArgument arg = action.GetArg("RemoteProtocolInfo");
                        // The protocol details are sent in their string form and Direction as its
                        // enum name, matching how Parse turns Direction back into the enum with
                        // Enum.Parse.
                        arg.DataValue = RemoteProtocolInfo.ToString();

                        arg = action.GetArg("Direction");
                        arg.DataValue = Direction.ToString();

                        arg = action.GetArg("PeerConnectionManager");
                        arg.DataValue = PeerConnectionManager;

                        arg = action.GetArg("PeerConnectionID");
                        arg.DataValue = PeerConnectionID;

                        service.InvokeSync(action.Name, action.ArgumentList);

                        // Parse reads the returned ConnectionID, AVTransportID and RcsID from the
                        // same action, alongside the inputs that are still set on it.
                        info = ConnectionInfo.Parse(action);
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.TraceErr(ex);
                throw new Exception(ex.Message, ex);
            }

            Logger.Trace0("exit.");
            return info;
        }

        /// <summary>
        /// Creates the protocol info.
        /// </summary>
        /// <param name="sources">The sources.</param>
        /// <param name="sinks">The sinks.</param>
        public IProtocolInfo CreateProtocolInfo(string[] sources, string[] sinks)
        {
            // Factory that lets callers obtain protocol info through the interface without naming
            // the concrete ProtocolInfo class.
            return new ProtocolInfo(sources, sinks);
        }

        /// <summary>
        /// Creates the protocol details.
        /// </summary>
        /// <param name="protocolDescription">The protocol description.</param>
        public IProtocolDetails CreateProtocolDetails(string protocolDescription)
        {
            return new ProtocolDetails(protocolDescription);
        }

        #endregion
    }
}
