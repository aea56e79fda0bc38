namespace mireTec.DLNA.MediaReceiver.Models
{
    /// <summary>
    /// A res element: the address of one resource of an object and how it is served.
    /// </summary>
    /// <remarks>
    /// 'res.type' {urn:schemas-upnp-org:metadata-1-0/DIDL-Lite/}
    /// Used by itemtype, containertype and roottype for XML serialization.
    /// </remarks>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:schemas-upnp-org:metadata-1-0/DIDL-Lite/", TypeName="res.type")]
    public class restype
    {
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string protocolInfo { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string importUri { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public ulong size { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string duration { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string resolution { get; set; }

        [System.Xml.Serialization.XmlTextAttribute()]
        public string Value { get; set; }
    }
}
