namespace mireTec.DLNA.MediaReceiver.Models
{
    /// <summary>
    /// An id of a broadcast channel.
    /// </summary>
    /// <remarks>
    /// 'channelID.type' {urn:schemas-upnp-org:metadata-1-0/upnp/}
    /// Used by itemtype, containertype and roottype for XML serialization.
    /// </remarks>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:schemas-upnp-org:metadata-1-0/upnp/", TypeName="channelID.type")]
    public class channelIDtype
    {
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string type { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string distriNetworkName { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string distriNetworkID { get; set; }

        [System.Xml.Serialization.XmlTextAttribute()]
        public string Value { get; set; }
    }
}
