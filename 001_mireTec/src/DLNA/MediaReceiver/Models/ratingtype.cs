namespace mireTec.DLNA.MediaReceiver.Models
{
    /// <summary>
    /// A content rating and the rating system it comes from.
    /// </summary>
    /// <remarks>
    /// 'rating.type' {urn:schemas-upnp-org:metadata-1-0/upnp/}
    /// Used by itemtype, containertype and roottype for XML serialization.
    /// </remarks>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:schemas-upnp-org:metadata-1-0/upnp/", TypeName="rating.type")]
    public class ratingtype
    {
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string type { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string advice { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string equivalentAge { get; set; }

        [System.Xml.Serialization.XmlTextAttribute()]
        public string Value { get; set; }
    }
}
