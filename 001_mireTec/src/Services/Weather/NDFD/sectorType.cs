namespace mireTec.Services.Weather.NDFD {
    using System.Xml.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.18054")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="http://graphical.weather.gov/xml/DWMLgen/schema/DWML.xsd")]
    public enum sectorType {
        
        conus,
        
        nhemi,
        
        alaska,
        
        guam,
        
        hawaii,
        
        puertori,
        
        npacocn,
    }
}
