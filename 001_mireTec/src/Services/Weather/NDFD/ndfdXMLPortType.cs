/*
 * Declares the WCF service contract that a client proxy uses to call each NDFD operation. Each
 * Action is the WSDL namespace plus "#" plus the operation name, and WCF sends it as the SOAP
 * action. ReplyAction "*" lets a reply with any action match the call. Every operation uses the
 * XmlSerializer in RPC/encoded form with SupportFaults set, so SOAP faults are read with the same
 * serializer. ConfigurationName is the contract name that endpoint configuration must use.
 */
namespace mireTec.Services.Weather.NDFD
{
    using System.ServiceModel;

    /// <summary>
    /// The port type of NOAA's NDFD XML SOAP service (RPC/encoded), as ndfdXMLPortTypeClient calls
    /// it. Each operation answers a DWML document as a string.
    /// </summary>
    [ServiceContract(Namespace = "http://graphical.weather.gov/xml/DWMLgen/wsdl/ndfdXML.wsdl", ConfigurationName = "ndfdXMLPortType")]
    public interface ndfdXMLPortType
    {
        /// <summary>
        /// Asks about one point, given as decimal latitude and longitude, over the window from
        /// startTime to endTime. The product and weatherParameters arguments choose what comes
        /// back, and the string is read from the dwmlOut reply part.
        /// </summary>
        [OperationContract(Action = "http://graphical.weather.gov/xml/DWMLgen/wsdl/ndfdXML.wsdl#NDFDgen", ReplyAction = "*")]
        [XmlSerializerFormat(Style = OperationFormatStyle.Rpc, Use = OperationFormatUse.Encoded, SupportFaults = true)]
        [return: MessageParameter(Name = "dwmlOut")]
        string NDFDgen(decimal latitude, decimal longitude, productType product, System.DateTime startTime, System.DateTime endTime, unitType Unit, weatherParametersType weatherParameters);

        /// <summary>
        /// Covers whole days: numDays goes over the wire as a string rather than a number, so the
        /// caller formats it. The reply part is dwmlByDayOut, not NDFDgen's dwmlOut.
        /// </summary>
        [OperationContract(Action = "http://graphical.weather.gov/xml/DWMLgen/wsdl/ndfdXML.wsdl#NDFDgenByDay", ReplyAction = "*")]
        [XmlSerializerFormat(Style = OperationFormatStyle.Rpc, Use = OperationFormatUse.Encoded, SupportFaults = true)]
        [return: MessageParameter(Name = "dwmlByDayOut")]
        string NDFDgenByDay(decimal latitude, decimal longitude, System.DateTime startDate, string numDays, unitType Unit, formatType format);

        /// <summary>
        /// Takes the same arguments as NDFDgen, except that the points come as one listLatLon
        /// string instead of two decimals.
        /// </summary>
        [OperationContract(Action = "http://graphical.weather.gov/xml/DWMLgen/wsdl/ndfdXML.wsdl#NDFDgenLatLonList", ReplyAction = "*")]
        [XmlSerializerFormat(Style = OperationFormatStyle.Rpc, Use = OperationFormatUse.Encoded, SupportFaults = true)]
        [return: MessageParameter(Name = "dwmlOut")]
        string NDFDgenLatLonList(string listLatLon, productType product, System.DateTime startTime, System.DateTime endTime, unitType Unit, weatherParametersType weatherParameters);

        /// <summary>
        /// Works like NDFDgenByDay for a listLatLon string of points, with its reply also under
        /// dwmlByDayOut.
        /// </summary>
        [OperationContract(Action = "http://graphical.weather.gov/xml/DWMLgen/wsdl/ndfdXML.wsdl#NDFDgenByDayLatLonList", ReplyAction = "*")]
        [XmlSerializerFormat(Style = OperationFormatStyle.Rpc, Use = OperationFormatUse.Encoded, SupportFaults = true)]
        [return: MessageParameter(Name = "dwmlByDayOut")]
        string NDFDgenByDayLatLonList(string listLatLon, System.DateTime startDate, string numDays, unitType Unit, formatType format);

        /// <summary>
        /// Takes one requestedTime instead of a time window and answers under dwGmlOut.
        /// </summary>
        [OperationContract(Action = "http://graphical.weather.gov/xml/DWMLgen/wsdl/ndfdXML.wsdl#GmlLatLonList", ReplyAction = "*")]
        [XmlSerializerFormat(Style = OperationFormatStyle.Rpc, Use = OperationFormatUse.Encoded, SupportFaults = true)]
        [return: MessageParameter(Name = "dwGmlOut")]
        string GmlLatLonList(string listLatLon, System.DateTime requestedTime, featureTypeType featureType, weatherParametersType weatherParameters);

        /// <summary>
        /// Names the property as a free string in propertyName, so no enum limits its value.
        /// </summary>
        [OperationContract(Action = "http://graphical.weather.gov/xml/DWMLgen/wsdl/ndfdXML.wsdl#GmlTimeSeries", ReplyAction = "*")]
        [XmlSerializerFormat(Style = OperationFormatStyle.Rpc, Use = OperationFormatUse.Encoded, SupportFaults = true)]
        [return: MessageParameter(Name = "dwGmlOut")]
        string GmlTimeSeries(string listLatLon, System.DateTime startTime, System.DateTime endTime, compTypeType compType, featureTypeType featureType, string propertyName);

        /// <summary>
        /// Bounds a box by its lower-left and upper-right corners plus a resolution. The answer is
        /// a string under listLatLonOut, the reply part that every LatLonList operation and
        /// CornerPoints share.
        /// </summary>
        [OperationContract(Action = "http://graphical.weather.gov/xml/DWMLgen/wsdl/ndfdXML.wsdl#LatLonListSubgrid", ReplyAction = "*")]
        [XmlSerializerFormat(Style = OperationFormatStyle.Rpc, Use = OperationFormatUse.Encoded, SupportFaults = true)]
        [return: MessageParameter(Name = "listLatLonOut")]
        string LatLonListSubgrid(decimal lowerLeftLatitude, decimal lowerLeftLongitude, decimal upperRightLatitude, decimal upperRightLongitude, decimal resolution);

        [OperationContract(Action = "http://graphical.weather.gov/xml/DWMLgen/wsdl/ndfdXML.wsdl#LatLonListLine", ReplyAction = "*")]
        [XmlSerializerFormat(Style = OperationFormatStyle.Rpc, Use = OperationFormatUse.Encoded, SupportFaults = true)]
        [return: MessageParameter(Name = "listLatLonOut")]
        string LatLonListLine(decimal endPoint1Lat, decimal endPoint1Lon, decimal endPoint2Lat, decimal endPoint2Lon);

        /// <summary>
        /// Passes all zip codes in the single zipCodeList string.
        /// </summary>
        [OperationContract(Action = "http://graphical.weather.gov/xml/DWMLgen/wsdl/ndfdXML.wsdl#LatLonListZipCode", ReplyAction = "*")]
        [XmlSerializerFormat(Style = OperationFormatStyle.Rpc, Use = OperationFormatUse.Encoded, SupportFaults = true)]
        [return: MessageParameter(Name = "listLatLonOut")]
        string LatLonListZipCode(string zipCodeList);

        [OperationContract(Action = "http://graphical.weather.gov/xml/DWMLgen/wsdl/ndfdXML.wsdl#LatLonListSquare", ReplyAction = "*")]
        [XmlSerializerFormat(Style = OperationFormatStyle.Rpc, Use = OperationFormatUse.Encoded, SupportFaults = true)]
        [return: MessageParameter(Name = "listLatLonOut")]
        string LatLonListSquare(decimal centerPointLat, decimal centerPointLon, decimal distanceLat, decimal distanceLon, decimal resolution);

        /// <summary>
        /// Chooses the area by a sectorType value rather than by coordinates.
        /// </summary>
        [OperationContract(Action = "http://graphical.weather.gov/xml/DWMLgen/wsdl/ndfdXML.wsdl#CornerPoints", ReplyAction = "*")]
        [XmlSerializerFormat(Style = OperationFormatStyle.Rpc, Use = OperationFormatUse.Encoded, SupportFaults = true)]
        [return: MessageParameter(Name = "listLatLonOut")]
        string CornerPoints(sectorType sector);

        /// <summary>
        /// Sends displayLevel as a string, not a number.
        /// </summary>
        [OperationContract(Action = "http://graphical.weather.gov/xml/DWMLgen/wsdl/ndfdXML.wsdl#LatLonListCityNames", ReplyAction = "*")]
        [XmlSerializerFormat(Style = OperationFormatStyle.Rpc, Use = OperationFormatUse.Encoded, SupportFaults = true)]
        [return: MessageParameter(Name = "listLatLonOut")]
        string LatLonListCityNames(string displayLevel);
    }
}
