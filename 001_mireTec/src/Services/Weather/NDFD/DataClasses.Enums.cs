namespace mireTec.Services.Weather.NDFD
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.18054")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace = "http://graphical.weather.gov/xml/DWMLgen/schema/DWML.xsd")]
    public enum featureTypeType
    {

        Forecast_Gml2Point,

        Forecast_Gml2AllWx,

        Forecast_GmlsfPoint,

        Forecast_GmlObs,

        NdfdMultiPointCoverage,

        Ndfd_KmlPoint,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.18054")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace = "http://graphical.weather.gov/xml/DWMLgen/schema/DWML.xsd")]
    public enum compTypeType
    {

        IsEqual,

        Between,

        GreaterThan,

        GreaterThanEqualTo,

        LessThan,

        LessThanEqualTo,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.18054")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace = "http://graphical.weather.gov/xml/DWMLgen/schema/DWML.xsd")]
    public enum formatType
    {

        [System.Xml.Serialization.SoapEnumAttribute("24 hourly")]
        Item24hourly,

        [System.Xml.Serialization.SoapEnumAttribute("12 hourly")]
        Item12hourly,
    }
}
