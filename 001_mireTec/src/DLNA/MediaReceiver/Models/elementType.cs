namespace mireTec.DLNA.MediaReceiver.Models
{
    /// <summary>
    /// A Dublin Core element: its text and language.
    /// </summary>
    /// <remarks>
    /// 'elementType' {http://purl.org/dc/elements/1.1/}
    /// Used by itemtype, containertype and roottype for XML serialization.
    /// </remarks>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://purl.org/dc/elements/1.1/", TypeName="elementType")]
    public class elementType
    {
        [System.Xml.Serialization.XmlAttributeAttribute(Form=System.Xml.Schema.XmlSchemaForm.Qualified, Namespace="http://www.w3.org/XML/1998/namespace")]
        public string lang { get; set; }

        [System.Xml.Serialization.XmlTextAttribute()]
        public string Value { get; set; }
    }
}
