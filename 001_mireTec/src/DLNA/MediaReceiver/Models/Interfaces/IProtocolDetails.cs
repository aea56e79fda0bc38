/*
 * The four fields of one UPnP protocolInfo entry, protocol:network:contentFormat:additionalInfo.
 */
using System;

namespace mireTec.DLNA.MediaReceiver.Models.Interfaces
{
    public interface IProtocolDetails
    {
        String Protocol { get; }
        String Network { get; }
        String ContentFormat { get; }
        String AdditionalInfo { get; }
    }
}
