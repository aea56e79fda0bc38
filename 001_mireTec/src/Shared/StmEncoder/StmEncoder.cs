/*
 * A WCF message encoder that reports its factory's media type, char set and message version, but
 * leaves all encoding to a standard text encoder built from that char set and version. Reads
 * ignore the content type they are given, and writes pass straight through.
 */
using System;
using System.IO;
using System.ServiceModel.Channels;
using System.Text;

namespace mireTec.Shared.StmEncoder
{
    /// <summary>
    /// A text message encoder with the media type, char set and SOAP version of its factory.
    /// </summary>
    public class StmEncoder : MessageEncoder
    {
        private readonly StmEncoderFactory factory;
        private readonly MessageEncoder innerEncoder;

        internal StmEncoder(StmEncoderFactory factory)
        {
            this.factory = factory;
            // Encoding.GetEncoding throws for a char set name it does not know, so the encoder
            // cannot be built.
            TextMessageEncodingBindingElement element = new TextMessageEncodingBindingElement(factory.MessageVersion, Encoding.GetEncoding(factory.CharSet));
            innerEncoder = element.CreateMessageEncoderFactory().Encoder;
        }

        public override string ContentType
        {
            // Media type "text/xml" and char set "utf-8" give "text/xml; charset=utf-8".
            get { return string.Format("{0}; charset={1}", factory.MediaType, factory.CharSet); }
        }

        public override string MediaType
        {
            get { return factory.MediaType; }
        }

        public override MessageVersion MessageVersion
        {
            get { return factory.MessageVersion; }
        }

        public override bool IsContentTypeSupported(string contentType)
        {
            // A case-insensitive prefix match, so "TEXT/XML; charset=x" passes for media type
            // text/xml; anything the inner encoder accepts passes too.
            return contentType.StartsWith(factory.MediaType, StringComparison.OrdinalIgnoreCase) || innerEncoder.IsContentTypeSupported(contentType);
        }

        public override Message ReadMessage(ArraySegment<byte> buffer, BufferManager bufferManager, string contentType)
        {
            // The inner encoder's own content type replaces the incoming one, so it decodes by its
            // own char set.
            return innerEncoder.ReadMessage(buffer, bufferManager, innerEncoder.ContentType);
        }

        public override Message ReadMessage(Stream stream, int maxSizeOfHeaders, string contentType)
        {
            return innerEncoder.ReadMessage(stream, maxSizeOfHeaders, innerEncoder.ContentType);
        }

        public override ArraySegment<byte> WriteMessage(Message message, int maxMessageSize, BufferManager bufferManager, int messageOffset)
        {
            return innerEncoder.WriteMessage(message, maxMessageSize, bufferManager, messageOffset);
        }

        public override void WriteMessage(Message message, Stream stream)
        {
            innerEncoder.WriteMessage(message, stream);
        }
    }
}
