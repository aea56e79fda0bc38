namespace mireTec.DLNA.MediaReceiver.Models
{
    /// <summary>
    /// English day values abbreviated by symbols
    /// </summary>
    /// <remarks>
    /// 'dayOfWeek.en.len.3' {urn:schemas-upnp-org:av:av}
    /// </remarks>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:schemas-upnp-org:av:av", TypeName="dayOfWeek.en.len.3")]
    public enum dayOfWeekenlen3 {
        
        /// <remarks/>
        SUN,
        
        /// <remarks/>
        MON,
        
        /// <remarks/>
        TUE,
        
        /// <remarks/>
        WED,
        
        /// <remarks/>
        THU,
        
        /// <remarks/>
        FRI,
        
        /// <remarks/>
        SAT,
    }
}
