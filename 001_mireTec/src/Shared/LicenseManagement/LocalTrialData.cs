using System;
using System.ComponentModel;
using System.IO;
using System.Xml.Serialization;

namespace mireTec.Shared.LicenseManagement
{
    /// <summary>
    /// This machine's trial dates, stored by LicenseManager (encrypted, as its Binary2 row). The
    /// licence it belongs to (GlobalTrialData) gives the installation date and the trial days; it
    /// is not stored with the dates.
    /// </summary>
    public class LocalTrialData : ILocalTrialData, INotifyPropertyChanged
    {
        #region State Properties

        public DateTime DateTimeOfFirstRun
        {
            get { return _dateTimeOfFirstRun; }
            set
            {
                // An equal value raises no PropertyChanged, so nothing is saved for it.
                if (_dateTimeOfFirstRun == value) return;
                _dateTimeOfFirstRun = value;
                OnPropertyChanged("DateTimeOfFirstRun");
            }
        }

        public DateTime DateTimeOfLastRun
        {
            get { return _dateTimeOfLastRun; }
            set
            {
                if (_dateTimeOfLastRun == value) return;
                _dateTimeOfLastRun = value;
                OnPropertyChanged("DateTimeOfLastRun");
            }
        }

        public DateTime ExpirationDate
        {
            get { return _expirationDate; }
            set
            {
                if (_expirationDate == value) return;
                _expirationDate = value;
                OnPropertyChanged("ExpirationDate");
            }
        }

        /// <summary>
        /// The licence these dates belong to. Trial data with no expiration date yet (a new one)
        /// takes its expiration date from the licence's installation date and trial days.
        /// </summary>
        [XmlIgnore]
        public ILicense GlobalTrialData
        {
            get { return _globalTrialData; }
            set
            {
                _globalTrialData = value;

                if (value != null && ExpirationDate == DateTime.MinValue)
                {
                    ExpirationDate = CalculateExpirationDate(value.InstallationDate);
                }
            }
        }

        #endregion

        #region INotifyPropertyChanged logic

        public event PropertyChangedEventHandler PropertyChanged;

        private void OnPropertyChanged(string info)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(info));
            }
        }

        #endregion

        /// <summary>
        /// Trial data of a first run now.
        /// </summary>
        public LocalTrialData()
        {
            DateTimeOfFirstRun = DateTime.Now;
            DateTimeOfLastRun = DateTimeOfFirstRun;
        }

        /// <summary>
        /// The day the trial ends: the licence's trial days after the given installation date.
        /// </summary>
        public DateTime CalculateExpirationDate(DateTime installDate)
        {
            return installDate.Date.AddDays(GlobalTrialData.TrialDays);
        }

        public string Serialize()
        {
            var xws = new StringWriter();
            var xmlSerializer = new XmlSerializer(typeof(LocalTrialData));
            xmlSerializer.Serialize(xws, this);
            return xws.ToString();
        }

        /// <summary>
        /// The trial data from its encrypted text; new trial data (constructor defaults) when the
        /// text cannot be read.
        /// </summary>
        public static LocalTrialData Decrypt(string encryptedData)
        {
            try
            {
                Crypto<System.Security.Cryptography.RijndaelManaged>.ResetKey();
                Crypto<System.Security.Cryptography.RijndaelManaged>.ResetIV();
                return Deserialize(Crypto<System.Security.Cryptography.RijndaelManaged>.BytesToAscii(Crypto<System.Security.Cryptography.RijndaelManaged>.DecryptFromBase64String(encryptedData)));
            }
            catch (Exception ex)
            {
                Logger.TraceErr(ex);
                return new LocalTrialData();
            }
        }

        private static LocalTrialData Deserialize(string decryptedData)
        {
            using (var txr = new StringReader(decryptedData))
            {
                var xmlSerializer = new XmlSerializer(typeof(LocalTrialData));
                return (LocalTrialData)xmlSerializer.Deserialize(txr);
            }
        }

        public static string Encrypt(LocalTrialData data)
        {
            Crypto<System.Security.Cryptography.RijndaelManaged>.ResetKey();
            Crypto<System.Security.Cryptography.RijndaelManaged>.ResetIV();
            return Crypto<System.Security.Cryptography.RijndaelManaged>.EncryptToBase64String(Crypto<System.Security.Cryptography.RijndaelManaged>.AsciiToBytes(data.Serialize()));
        }

        #region Backing Fields
        private DateTime _dateTimeOfFirstRun;
        private DateTime _dateTimeOfLastRun;
        private DateTime _expirationDate;
        private ILicense _globalTrialData;
        #endregion
    }
}
