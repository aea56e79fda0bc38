namespace mireTec.DLNA.MediaReceiver.Models
{
    /// <summary>
    /// The name of a group of channels.
    /// </summary>
    /// <remarks>
    /// 'channelGroupName.type' {urn:schemas-upnp-org:metadata-1-0/upnp/}
    /// Used by itemtype, containertype and roottype for XML serialization.
    /// </remarks>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:schemas-upnp-org:metadata-1-0/upnp/", TypeName="channelGroupName.type")]
    public class channelGroupNametype
    {
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string id { get; set; }

        [System.Xml.Serialization.XmlTextAttribute()]
        public string Value { get; set; }
    }
}
