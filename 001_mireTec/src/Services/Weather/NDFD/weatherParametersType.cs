namespace mireTec.Services.Weather.NDFD
{
    /// <summary>
    /// The weather elements asked of NDFDgen: each one set to true is in the answer. Only the
    /// elements WeatherHelper asks for are here.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace = "http://graphical.weather.gov/xml/DWMLgen/schema/DWML.xsd")]
    public class weatherParametersType
    {
        public bool maxt { get; set; }

        public bool mint { get; set; }

        public bool temp { get; set; }

        public bool wspd { get; set; }

        public bool wdir { get; set; }

        public bool wx { get; set; }

        public bool icons { get; set; }

        public bool rhm { get; set; }
    }
}
