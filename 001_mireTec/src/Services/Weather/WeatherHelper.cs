namespace mireTec.Shared
{
    using System;
    using System.Drawing;
    using System.Globalization;
    using System.IO;
    using System.Linq;
    using System.Net;
    using System.ServiceModel;
    using System.Xml.Linq;
    using mireTec.Services.Weather.NDFD;
    using weather_gov;

    /// <summary>
    /// The current weather from NOAA's NDFD service (ndfdXMLPortTypeClient) at the address of the
    /// WeatherServiceAddress setting: the ZIP code's latitude and longitude, then the forecast
    /// from now on, read from its DWML answer.
    /// </summary>
    public static class WeatherHelper
    {
        public const string DefaultServiceAddress = "http://127.0.0.1:52200/NDFD.svc";

        private static readonly string[] CompassPoints = { "N", "NE", "E", "SE", "S", "SW", "W", "NW" };

        /// <summary>
        /// Throws when the service cannot be reached or knows no location for the ZIP code.
        /// </summary>
        public static WeatherInfo GetCurrentConditions(string zipCode)
        {
            var binding = new BasicHttpBinding { MaxReceivedMessageSize = int.MaxValue };
            var client = new ndfdXMLPortTypeClient(binding, new EndpointAddress(Utility.GetSetting("WeatherServiceAddress") ?? DefaultServiceAddress));
            string dwml;
            try
            {
                string[] point = XElement.Parse(client.LatLonListZipCode(zipCode)).Element("latLonList").Value.Split(',');
                if (point.Length != 2)
                {
                    throw new InvalidOperationException(string.Format("No location is known for ZIP code {0}.", zipCode));
                }

                var parameters = new weatherParametersType { maxt = true, mint = true, temp = true, wspd = true, wdir = true, wx = true, icons = true, rhm = true };
                DateTime now = DateTime.Now;
                dwml = client.NDFDgen(decimal.Parse(point[0], CultureInfo.InvariantCulture), decimal.Parse(point[1], CultureInfo.InvariantCulture), productType.timeseries, now, now.AddDays(1), unitType.e, parameters);
                client.Close();
            }
            catch (Exception)
            {
                client.Abort();
                throw;
            }

            return ReadDwml(XElement.Parse(dwml));
        }

        /// <summary>
        /// Each value is the first of its series, the one for the time nearest to now.
        /// </summary>
        private static WeatherInfo ReadDwml(XElement dwml)
        {
            XElement parameters = dwml.Element("data").Element("parameters");
            string iconLink = (string)parameters.Elements("conditions-icon").Elements("icon-link").FirstOrDefault();

            var info = new WeatherInfo
            {
                LastUpdated = (DateTime)dwml.Element("head").Element("product").Element("creation-date"),
                Temperature = Temperature(parameters, "hourly"),
                High = Temperature(parameters, "maximum"),
                Low = Temperature(parameters, "minimum"),
                Humidity = FirstValue(parameters, "humidity") + "%",
                Current = Conditions(parameters),
                WindCondition = string.Format("{0} {1} {2}", Compass(FirstValue(parameters, "direction")), FirstValue(parameters, "wind-speed"), (string)parameters.Element("wind-speed").Attribute("units"))
            };

            if (!string.IsNullOrEmpty(iconLink))
            {
                using (var client = new WebClient())
                {
                    info.Image = Image.FromStream(new MemoryStream(client.DownloadData(iconLink)));
                }
            }

            return info;
        }

        /// <summary>
        /// The temperature with the first letter of its unit, e.g. "72°F".
        /// </summary>
        private static string Temperature(XElement parameters, string type)
        {
            XElement temperature = parameters.Elements("temperature").First(e => (string)e.Attribute("type") == type);
            return (string)temperature.Element("value") + "°" + ((string)temperature.Attribute("units")).Substring(0, 1);
        }

        /// <summary>
        /// The summary of the first weather conditions, else the coverage and type of their first
        /// weather ("chance rain showers"); empty when there is no weather.
        /// </summary>
        private static string Conditions(XElement parameters)
        {
            XElement conditions = parameters.Elements("weather").Elements("weather-conditions").FirstOrDefault();
            if (conditions == null)
            {
                return string.Empty;
            }

            XElement weather = conditions.Element("value");
            return (string)conditions.Attribute("weather-summary")
                ?? (weather == null ? string.Empty : weather.Attribute("coverage").Value + " " + weather.Attribute("weather-type").Value);
        }

        private static string FirstValue(XElement parameters, string name)
        {
            return (string)parameters.Element(name).Element("value");
        }

        private static string Compass(string degrees)
        {
            int point = (int)Math.Round(double.Parse(degrees, CultureInfo.InvariantCulture) / 45) % 8;
            return CompassPoints[point];
        }
    }
}
