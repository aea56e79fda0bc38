namespace mireTec.DLNA.MediaReceiver.Models
{
    /// <summary>
    /// An id of a program or series, by the id scheme named in type.
    /// </summary>
    /// <remarks>
    /// 'programID.type' {urn:schemas-upnp-org:metadata-1-0/upnp/}
    /// Used by itemtype, containertype and roottype for XML serialization.
    /// </remarks>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:schemas-upnp-org:metadata-1-0/upnp/", TypeName="programID.type")]
    public class programIDtype
    {
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string type { get; set; }

        [System.Xml.Serialization.XmlTextAttribute()]
        public string Value { get; set; }
    }
}
