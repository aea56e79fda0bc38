namespace mireTec.DLNA.MediaReceiver.Models
{
    /// <summary>
    /// A code of a program, by the scheme named in type.
    /// </summary>
    /// <remarks>
    /// 'programCode.type' {urn:schemas-upnp-org:metadata-1-0/upnp/}
    /// Used by itemtype, containertype and roottype for XML serialization.
    /// </remarks>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:schemas-upnp-org:metadata-1-0/upnp/", TypeName="programCode.type")]
    public class programCodetype
    {
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string type { get; set; }

        [System.Xml.Serialization.XmlTextAttribute()]
        public string Value { get; set; }
    }
}
