/*
 * A bindable weather display model whose properties hold text for current conditions, high and
 * low, humidity, wind and city, plus an icon, an error message and an update time. Each setter
 * stores the new value and raises a change notification only when it differs. The notification is
 * posted to the application thread when set from elsewhere. The class holds no loading logic;
 * callers set the values.
 */
using System;
using Microsoft.MediaCenter.UI;
using mireTec.Shared;

namespace tubeCore.Code
{
    public class WeatherInfo : ModelItem
    {
        private string _city;
        private string _current;
        private string _errorMessage;
        private string _high;
        private string _humidity;
        private Image _image;
        private DateTime _lastUpdated;
        private string _low;
        private bool _showCity;
        private string _temperature;
        private string _windCondition;

        /// <summary>
        /// Starts most text fields at "??" as placeholders; Current and ErrorMessage stay null and
        /// LastUpdated stays DateTime.MinValue. Setting through the properties fires notifications
        /// here, or posts them when not on the application thread.
        /// </summary>
        public WeatherInfo()
        {
            City = "??";
            Temperature = "??";
            Low = "??";
            High = "??";
            ShowCity = true;
            Humidity = "??";
            WindCondition = "??";

            // If loading MediaCenterImage.Satellite throws, the error is logged and Image stays
            // null rather than failing construction.
            try
            {
                Image = MediaCenterImage.Satellite;
            }
            catch (Exception e)
            {
                Logger.TraceErr(e);
            }

        }

        public string WindCondition
        {
            get { return _windCondition; }
            set
            {
                // Strings compare by value, so assigning equal text from a different string raises
                // no notification; the other text properties work the same way.
                if (_windCondition != value)
                {
                    _windCondition = value;
                    NotifyPropertyChanged("WindCondition");
                }
            }
        }

        public string Humidity
        {
            get { return _humidity; }
            set
            {
                if (_humidity != value)
                {
                    _humidity = value;
                    NotifyPropertyChanged("Humidity");
                }
            }
        }

        /// <summary>
        /// DateTime equality compares ticks only and ignores Kind, so the same instant with a
        /// different Kind does not notify.
        /// </summary>
        public DateTime LastUpdated
        {
            get { return _lastUpdated; }
            set
            {
                if (_lastUpdated != value)
                {
                    _lastUpdated = value;
                    NotifyPropertyChanged("LastUpdated");
                }
            }
        }

        public string Current
        {
            get { return _current; }
            set
            {
                if (_current != value)
                {
                    _current = value;
                    NotifyPropertyChanged("Current");
                }
            }
        }


        public string ErrorMessage
        {
            get { return _errorMessage; }
            set
            {
                if (_errorMessage != value)
                {
                    _errorMessage = value;
                    NotifyPropertyChanged("ErrorMessage");
                }
            }
        }

        public string City
        {
            get { return _city; }
            set
            {
                if (_city != value)
                {
                    _city = value;
                    NotifyPropertyChanged("City");
                }
            }
        }

        /// <summary>
        /// Set to true in the constructor, unlike a bool's default of false.
        /// </summary>
        public bool ShowCity
        {
            get { return _showCity; }
            set
            {
                if (_showCity != value)
                {
                    _showCity = value;
                    NotifyPropertyChanged("ShowCity");
                }
            }
        }

        public Image Image
        {
            get { return _image; }
            set
            {
                if (_image != value)
                {
                    _image = value;
                    NotifyPropertyChanged("Image");
                }
            }
        }

        public string High
        {
            get { return _high; }
            set
            {
                if (_high != value)
                {
                    _high = value;
                    NotifyPropertyChanged("High");
                }
            }
        }

        public string Low
        {
            get { return _low; }
            set
            {
                if (_low != value)
                {
                    _low = value;
                    NotifyPropertyChanged("Low");
                }
            }
        }

        public string Temperature
        {
            get { return _temperature; }
            set
            {
                if (_temperature != value)
                {
                    _temperature = value;
                    NotifyPropertyChanged("Temperature");
                }
            }
        }

        /// <summary>
        /// Fires directly on the application thread; elsewhere it posts itself with the name and a
        /// one-tick delay, so the notification arrives after the setter has returned, while the new
        /// value is already stored.
        /// </summary>
        private void NotifyPropertyChanged(object val)
        {
            var propertyName = (string)val;

            if (Microsoft.MediaCenter.UI.Application.IsApplicationThread)
            {
                // we're on the app thread (1), just notify.
                FirePropertyChanged(propertyName);
            }
            else
            {
                // put on the app thread.
                Microsoft.MediaCenter.UI.Application.DeferredInvoke(NotifyPropertyChanged, propertyName, TimeSpan.FromTicks(1));
            }
        }
    }
}
