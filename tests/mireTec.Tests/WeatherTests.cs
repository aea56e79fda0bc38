using System;
using System.Configuration;
using System.Diagnostics;
using System.IO;
using mireTec.Shared;
using Xunit;

namespace mireTec.Tests
{
    /// <summary>
    /// WeatherHelper against the weather stand-in of bin/CloudService.exe, started by each test on
    /// the port of the WeatherServiceAddress setting with the data folder WeatherData (its
    /// weather/20910.xml is a DWML answer) and stopped after it.
    /// </summary>
    public class WeatherTests : IDisposable
    {
        private Process _cloud;

        public WeatherTests()
        {
            int port = new Uri(ConfigurationManager.AppSettings["WeatherServiceAddress"]).Port;
            string dataFolder = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "WeatherData");
            var start = new ProcessStartInfo(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "CloudService.exe"), string.Format("\"{0}\" {1}", dataFolder, port))
            {
                UseShellExecute = false,
                RedirectStandardOutput = true
            };
            _cloud = Process.Start(start);

            // The stand-in prints its first line once it is listening.
            _cloud.StandardOutput.ReadLine();
        }

        [Fact]
        public void CurrentConditionsAreReadFromTheDwmlAnswer()
        {
            weather_gov.WeatherInfo info = WeatherHelper.GetCurrentConditions("20910");

            Assert.Equal(new DateTime(2013, 5, 1, 14, 0, 0, DateTimeKind.Utc), info.LastUpdated.ToUniversalTime());
            Assert.Equal("66°F", info.Temperature);
            Assert.Equal("74°F", info.High);
            Assert.Equal("52°F", info.Low);
            Assert.Equal("Partly Sunny", info.Current);
            Assert.Equal("48%", info.Humidity);
            Assert.Equal("NW 9 knots", info.WindCondition);
            Assert.Equal(55, info.Image.Width);
        }

        [Fact]
        public void UnknownZipCodeFails()
        {
            Exception failure = Assert.Throws<InvalidOperationException>(() => WeatherHelper.GetCurrentConditions("99999"));
            Assert.Contains("99999", failure.Message);
        }

        public void Dispose()
        {
            _cloud.Kill();
            _cloud.WaitForExit();
            _cloud.Dispose();
        }
    }
}
