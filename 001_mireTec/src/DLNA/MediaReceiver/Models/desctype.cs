namespace mireTec.DLNA.MediaReceiver.Models
{
    /// <summary>
    /// A desc element: metadata of another schema, named by its nameSpace.
    /// </summary>
    /// <remarks>
    /// 'desc.type' {urn:schemas-upnp-org:metadata-1-0/DIDL-Lite/}
    /// Used by itemtype, containertype and roottype for XML serialization.
    /// </remarks>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:schemas-upnp-org:metadata-1-0/DIDL-Lite/", TypeName="desc.type")]
    public class desctype
    {
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string id { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string type { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string nameSpace { get; set; }

        [System.Xml.Serialization.XmlAnyElementAttribute()]
        public System.Xml.XmlElement[] Any { get; set; }
    }
}
