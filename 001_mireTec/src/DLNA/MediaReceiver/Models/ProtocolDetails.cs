using mireTec.DLNA.MediaReceiver.Models.Interfaces;

namespace mireTec.DLNA.MediaReceiver.Models
{
    /// <summary>
    /// One protocolInfo entry, "protocol:network:contentFormat:additionalInfo", for example
    /// "http-get:*:video/mpeg:*". Missing fields are null.
    /// </summary>
    internal class ProtocolDetails : IProtocolDetails
    {
        public ProtocolDetails(string protocolDescription)
        {
            string[] fields = protocolDescription.Split(new[] { ':' }, 4);
            Protocol = fields[0];
            Network = fields.Length > 1 ? fields[1] : null;
            ContentFormat = fields.Length > 2 ? fields[2] : null;
            AdditionalInfo = fields.Length > 3 ? fields[3] : null;
        }

        public string Protocol { get; private set; }

        public string Network { get; private set; }

        public string ContentFormat { get; private set; }

        public string AdditionalInfo { get; private set; }

        /// <summary>
        /// Gives the entry back in its protocolInfo form.
        /// </summary>
        public override string ToString()
        {
            return string.Join(":", Protocol, Network, ContentFormat, AdditionalInfo);
        }
    }
}
