namespace mireTec.DLNA.MediaReceiver.Models
{
    /// <summary>
    /// A person (artist, actor, author) and the role taken.
    /// </summary>
    /// <remarks>
    /// 'personWithRole.type' {urn:schemas-upnp-org:metadata-1-0/upnp/}
    /// Used by itemtype, containertype and roottype for XML serialization.
    /// </remarks>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:schemas-upnp-org:metadata-1-0/upnp/", TypeName="personWithRole.type")]
    public class personWithRoletype
    {
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string role { get; set; }

        [System.Xml.Serialization.XmlTextAttribute()]
        public string Value { get; set; }
    }
}
