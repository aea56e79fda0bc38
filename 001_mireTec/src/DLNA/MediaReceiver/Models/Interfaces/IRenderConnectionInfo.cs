/*
 * The three IDs PrepareForConnection returns for a new connection.
 */
using System;

namespace mireTec.DLNA.MediaReceiver.Models.Interfaces
{
    public interface IRenderConnectionInfo
    {
        Int32 ConnectionID { get; }
        Int32 RcsID { get; }
        Int32 AVTransportID { get; }
    }
}
