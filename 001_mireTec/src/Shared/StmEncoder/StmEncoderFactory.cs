/*
 * Holds the media type, character set and message version for a WCF message encoder, and creates a
 * single StmEncoder at construction, passing this factory to its constructor.
 */
using System.ServiceModel.Channels;

namespace mireTec.Shared.StmEncoder
{
    public class StmEncoderFactory : MessageEncoderFactory
    {
        private readonly MessageEncoder encoder;
        private readonly MessageVersion version;
        private readonly string mediaType;
        private readonly string charSet;

        internal StmEncoderFactory(string mediaType, string charSet, MessageVersion version)
        {
            // The MessageVersion determines with which SOAP version 
            // the messages are generated.
            this.mediaType = mediaType;
            this.charSet = charSet;
            this.version = version;
            // Runs after the three settings are assigned, so an encoder that reads them from this
            // factory while it is being built sees the set values.
            encoder = new StmEncoder(this);
        }

        /// <summary>
        /// Returns the same encoder instance on every call.
        /// </summary>
        public override MessageEncoder Encoder
        {
            get { return encoder; }
        }

        public override MessageVersion MessageVersion
        {
            get { return version; }
        }

        public string MediaType
        {
            get { return mediaType; }
        }

        public string CharSet
        {
            get { return charSet; }
        }
    }
}
