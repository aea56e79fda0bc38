namespace mireTec.DLNA.MediaReceiver.Models
{
	internal class Defaults
	{
		public static ulong DefaultMegaByteToBuffer
		{
			get
			{
				return 16;
			}
		}

		public static ulong DefaultBufferBytes
		{
			get
			{
				return (1024 * 1024) * Defaults.DefaultMegaByteToBuffer;
			}
		}
	}

	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
	[System.SerializableAttribute()]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Xml.Serialization.XmlTypeAttribute(TypeName="root.type", Namespace="urn:schemas-upnp-org:metadata-1-0/DIDL-Lite/")]
	[System.Xml.Serialization.XmlRootAttribute("DIDL-Lite", Namespace="urn:schemas-upnp-org:metadata-1-0/DIDL-Lite/", IsNullable=false)]
	public class roottype
	{
		[System.Xml.Serialization.XmlElementAttribute("desc", typeof(desctype))]
		[System.Xml.Serialization.XmlElementAttribute("container", typeof(containertype))]
		[System.Xml.Serialization.XmlElementAttribute("item", typeof(itemtype))]
		public object[] Items
		{
		get;
		set;
		}

		[System.Xml.Serialization.XmlAttributeAttribute(Form=System.Xml.Schema.XmlSchemaForm.Qualified, Namespace="http://www.w3.org/XML/1998/namespace")]
		public string lang
		{
		get;
		set;
		}
	}
}
