/*
 * ConnectionManager calls against a UPnP device, where the five service calls each take the target
 * device, plus two factories that build protocol info and details objects that callers can pass to
 * PrepareForConnection without knowing the concrete types.
 */
using OpenSource.UPnP;
using System;
using System.Collections.Generic;

namespace mireTec.DLNA.MediaReceiver.Models.Interfaces
{
    public interface IConnectionManagerActions
    {
        IProtocolInfo GetProtocolInfo(UPnPDevice device);
        Boolean ConnectionComplete(UPnPDevice device, Int32 ConnectionID);
        List<Int32> GetCurrentConnectionIDs(UPnPDevice device);
        IConnectionInfo GetCurrentConnectionInfo(UPnPDevice device, Int32 ConnectionID);
        IRenderConnectionInfo PrepareForConnection(UPnPDevice device, IProtocolDetails RemoteProtocolInfo, String PeerConnectionManager, Int32 PeerConnectionID, Direction Direction);

        IProtocolInfo CreateProtocolInfo(String[] sources, String[] sinks);

        IProtocolDetails CreateProtocolDetails(String protocolDescription);
    }
}
