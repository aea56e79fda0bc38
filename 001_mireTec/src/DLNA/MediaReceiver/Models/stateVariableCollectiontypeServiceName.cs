namespace mireTec.DLNA.MediaReceiver.Models
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="urn:schemas-upnp-org:metadata-1-0/upnp/")]
    public enum stateVariableCollectiontypeServiceName {
        
        /// <remarks/>
        AVTransport,
        
        /// <remarks/>
        RenderingControl,
    }
}
