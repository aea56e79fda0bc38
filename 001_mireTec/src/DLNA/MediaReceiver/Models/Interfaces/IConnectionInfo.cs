/*
 * Read-only record of one connection, as returned by
 * IConnectionManagerActions.GetCurrentConnectionInfo: IDs, protocol, peer, direction and status.
 */
using System;

namespace mireTec.DLNA.MediaReceiver.Models.Interfaces
{
    public interface IConnectionInfo
    {
        Int32 ConnectionID { get; }
        Int32 RcsID { get; }
        Int32 AVTransportID { get; }
        IProtocolInfo ProtocolInfo { get; }
        String PeerConnectionManager { get; }
        Int32 PeerConnectionID { get; }
        Direction Direction { get; }
        ConnectionStatus Status { get; }
    }
}
