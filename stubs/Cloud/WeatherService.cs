// Stand-in of NOAA's NDFD XML SOAP service (contract ndfdXMLPortType), for running and testing
// this project. It answers the two operations WeatherHelper calls from the data folder's weather
// folder, one DWML file per ZIP code (weather/<zip>.xml): LatLonListZipCode with the point of the
// ZIP code's file, NDFDgen with the file whose point it is asked for, its icon links pointing at
// the stand-in's blank icons (weather/icons/<name>). The other operations answer a fault.
namespace CloudService
{
    using System;
    using System.Globalization;
    using System.IO;
    using System.Linq;
    using System.ServiceModel;
    using System.Xml.Linq;
    using mireTec.Services.Weather.NDFD;

    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single)]
    public class WeatherService : ndfdXMLPortType
    {
        private readonly string _weatherFolder;
        private readonly string _iconsAddress;

        public WeatherService(string dataFolder, string baseAddress)
        {
            _weatherFolder = Path.Combine(dataFolder, "weather");
            _iconsAddress = baseAddress + "weather/icons/";
        }

        /// <summary>
        /// "lat,lon" for each known ZIP code of the space-separated list, separated by spaces;
        /// an empty list when none is known.
        /// </summary>
        public string LatLonListZipCode(string zipCodeList)
        {
            var points = zipCodeList.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries)
                .Select(zip => Path.Combine(_weatherFolder, zip + ".xml"))
                .Where(File.Exists)
                .Select(file => Point(XElement.Load(file)));
            return "<?xml version='1.0'?><dwml version='1.0'><latLonList>" + string.Join(" ", points) + "</latLonList></dwml>";
        }

        public string NDFDgen(decimal latitude, decimal longitude, productType product, DateTime startTime, DateTime endTime, unitType Unit, weatherParametersType weatherParameters)
        {
            XElement dwml = Directory.GetFiles(_weatherFolder, "*.xml")
                .Select(XElement.Load)
                .FirstOrDefault(e => (decimal)Location(e).Attribute("latitude") == latitude && (decimal)Location(e).Attribute("longitude") == longitude);
            if (dwml == null)
            {
                throw new FaultException(string.Format(CultureInfo.InvariantCulture, "No forecast for the point {0},{1}.", latitude, longitude));
            }

            foreach (XElement link in dwml.Descendants("icon-link"))
            {
                link.Value = _iconsAddress + Path.GetFileName(new Uri(link.Value).AbsolutePath);
            }

            return dwml.ToString();
        }

        public string NDFDgenByDay(decimal latitude, decimal longitude, DateTime startDate, string numDays, unitType Unit, formatType format)
        {
            throw NotServed();
        }

        public string NDFDgenLatLonList(string listLatLon, productType product, DateTime startTime, DateTime endTime, unitType Unit, weatherParametersType weatherParameters)
        {
            throw NotServed();
        }

        public string NDFDgenByDayLatLonList(string listLatLon, DateTime startDate, string numDays, unitType Unit, formatType format)
        {
            throw NotServed();
        }

        public string GmlLatLonList(string listLatLon, DateTime requestedTime, featureTypeType featureType, weatherParametersType weatherParameters)
        {
            throw NotServed();
        }

        public string GmlTimeSeries(string listLatLon, DateTime startTime, DateTime endTime, compTypeType compType, featureTypeType featureType, string propertyName)
        {
            throw NotServed();
        }

        public string LatLonListSubgrid(decimal lowerLeftLatitude, decimal lowerLeftLongitude, decimal upperRightLatitude, decimal upperRightLongitude, decimal resolution)
        {
            throw NotServed();
        }

        public string LatLonListLine(decimal endPoint1Lat, decimal endPoint1Lon, decimal endPoint2Lat, decimal endPoint2Lon)
        {
            throw NotServed();
        }

        public string LatLonListSquare(decimal centerPointLat, decimal centerPointLon, decimal distanceLat, decimal distanceLon, decimal resolution)
        {
            throw NotServed();
        }

        public string CornerPoints(sectorType sector)
        {
            throw NotServed();
        }

        public string LatLonListCityNames(string displayLevel)
        {
            throw NotServed();
        }

        /// <summary>
        /// The point of the forecast's first location.
        /// </summary>
        private static XElement Location(XElement dwml)
        {
            return dwml.Element("data").Element("location").Element("point");
        }

        private static string Point(XElement dwml)
        {
            return (string)Location(dwml).Attribute("latitude") + "," + (string)Location(dwml).Attribute("longitude");
        }

        private static FaultException NotServed()
        {
            return new FaultException("The stand-in does not serve this operation.");
        }
    }
}
