namespace mireTec.DLNA.MediaReceiver.Models
{
    /// <summary>
    /// The UDN of a device and the service it refers to.
    /// </summary>
    /// <remarks>
    /// 'deviceUDN.type' {urn:schemas-upnp-org:metadata-1-0/upnp/}
    /// Used by itemtype, containertype and roottype for XML serialization.
    /// </remarks>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:schemas-upnp-org:metadata-1-0/upnp/", TypeName="deviceUDN.type")]
    public class deviceUDNtype
    {
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string serviceType { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string serviceId { get; set; }

        [System.Xml.Serialization.XmlTextAttribute()]
        public string Value { get; set; }
    }
}
