namespace mireTec.DLNA.MediaReceiver.Models
{
    /// <summary>
    /// object's status values
    /// </summary>
    /// <remarks>
    /// 'status.type' {urn:schemas-upnp-org:metadata-1-0/upnp/}
    /// </remarks>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:schemas-upnp-org:metadata-1-0/upnp/", TypeName="status.type")]
    public enum statustype {
        
        /// <remarks/>
        WRITABLE,
        
        /// <remarks/>
        PROTECTED,
        
        /// <remarks/>
        NOT_WRITABLE,
        
        /// <remarks/>
        UNKNOWN,
        
        /// <remarks/>
        MIXED,
    }
}
