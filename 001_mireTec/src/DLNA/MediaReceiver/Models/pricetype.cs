namespace mireTec.DLNA.MediaReceiver.Models
{
    /// <summary>
    /// A price and its currency.
    /// </summary>
    /// <remarks>
    /// 'price.type' {urn:schemas-upnp-org:metadata-1-0/upnp/}
    /// Used by itemtype, containertype and roottype for XML serialization.
    /// </remarks>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:schemas-upnp-org:metadata-1-0/upnp/", TypeName="price.type")]
    public class pricetype
    {
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string currency { get; set; }

        [System.Xml.Serialization.XmlTextAttribute()]
        public float Value { get; set; }
    }
}
