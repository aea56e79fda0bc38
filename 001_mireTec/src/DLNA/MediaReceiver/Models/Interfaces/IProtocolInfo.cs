/*
 * Source and sink protocol lists, one details object per entry.
 */
namespace mireTec.DLNA.MediaReceiver.Models.Interfaces
{
    public interface IProtocolInfo
    {
        IProtocolDetails[] Source { get; }
        IProtocolDetails[] Sink { get; }
    }
}
