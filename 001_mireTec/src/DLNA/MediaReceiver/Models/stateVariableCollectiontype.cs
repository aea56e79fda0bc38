namespace mireTec.DLNA.MediaReceiver.Models
{
    /// <summary>
    /// A saved set of state variables of a rendering service.
    /// </summary>
    /// <remarks>
    /// 'stateVariableCollection.type' {urn:schemas-upnp-org:metadata-1-0/upnp/}
    /// Used by itemtype, containertype and roottype for XML serialization.
    /// </remarks>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:schemas-upnp-org:metadata-1-0/upnp/", TypeName="stateVariableCollection.type")]
    public class stateVariableCollectiontype
    {
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public stateVariableCollectiontypeServiceName serviceName { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public stateVariableCollectiontypeRcsInstanceType rcsInstanceType { get; set; }

        [System.Xml.Serialization.XmlTextAttribute()]
        public string Value { get; set; }
    }
}
