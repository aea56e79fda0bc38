namespace weather_gov
{
    using System;
    using System.Drawing;

    /// <summary>
    /// The current weather at a ZIP code, as WeatherHelper reads it from the NDFD service's DWML
    /// answer: temperatures with their unit, relative humidity, wind and the conditions icon.
    /// </summary>
    public class WeatherInfo
    {
        public DateTime LastUpdated { get; set; }

        public string Temperature { get; set; }

        public string High { get; set; }

        public string Low { get; set; }

        public string Current { get; set; }

        public string Humidity { get; set; }

        public string WindCondition { get; set; }

        public Image Image { get; set; }
    }
}
