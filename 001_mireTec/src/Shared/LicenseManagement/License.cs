using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Xml.Serialization;

namespace mireTec.Shared.LicenseManagement
{
    /// <summary>
    /// The licence that LicenseManager stores (encrypted, as its Binary3 row) and the add-in
    /// reads: who it is licensed to, the key entered, and the trial days of the installation.
    /// </summary>
    public class License : ILicense, INotifyPropertyChanged
    {
        #region State Properties

        public string LicenseName
        {
            get { return _licenseName; }
            set
            {
                // An equal value raises no PropertyChanged, so nothing is saved for it.
                if (_licenseName == value) return;
                _licenseName = value;
                OnPropertyChanged("LicenseName");
            }
        }

        public string LicenseEmail
        {
            get { return _licenseEmail; }
            set
            {
                if (_licenseEmail == value) return;
                _licenseEmail = value;
                OnPropertyChanged("LicenseEmail");
            }
        }

        public string LicenseKey
        {
            get { return _licenseKey; }
            set
            {
                if (_licenseKey == value) return;
                _licenseKey = value;
                OnPropertyChanged("LicenseKey");
            }
        }

        public DateTime VersionExpirationDate
        {
            get { return _versionExpirationDate; }
            set
            {
                if (_versionExpirationDate == value) return;
                _versionExpirationDate = value;
                OnPropertyChanged("VersionExpirationDate");
            }
        }

        public int LastUpdateSequence
        {
            get { return _lastUpdateSequence; }
            set
            {
                if (_lastUpdateSequence == value) return;
                _lastUpdateSequence = value;
                OnPropertyChanged("LastUpdateSequence");
            }
        }

        public int TrialDays
        {
            get { return _trialDays; }
            set
            {
                if (_trialDays == value) return;
                _trialDays = value;
                OnPropertyChanged("TrialDays");
            }
        }

        public DateTime InstallationDate
        {
            get { return _installationDate; }
            set
            {
                if (_installationDate == value) return;
                _installationDate = value;
                OnPropertyChanged("InstallationDate");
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
        /// For the XmlSerializer; like License2, no trial day.
        /// </summary>
        public License()
            : this(-1)
        {
        }

        /// <summary>
        /// A licence installed today with the given trial days.
        /// </summary>
        public License(int trialDays)
        {
            TrialDays = trialDays;
            InstallationDate = (DateTime.Now).Date;
            LastUpdateSequence = 0;
        }

        /// <summary>
        /// The key for the name from the product's key list. The key algorithm goes with the key
        /// lists, which are hidden data and not here: no key is made, so the
        /// answer is always empty and no entered key matches it.
        /// </summary>
        public string GenerateLicenseKey(string licenseName, string licenseEmail, IList<Guid> keys)
        {
            return string.Empty;
        }

        public string Serialize()
        {
            var xws = new StringWriter();
            var xmlSerializer = new XmlSerializer(typeof(License));
            xmlSerializer.Serialize(xws, this);
            return xws.ToString();
        }

        /// <summary>
        /// The licence from its encrypted text; a new licence (constructor defaults) when the text
        /// cannot be read.
        /// </summary>
        public static ILicense Decrypt(string encryptedData)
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
                return new License();
            }
        }

        private static ILicense Deserialize(string decryptedData)
        {
            using (var txr = new StringReader(decryptedData))
            {
                var xmlSerializer = new XmlSerializer(typeof(License));
                return (ILicense)xmlSerializer.Deserialize(txr);
            }
        }

        public static string Encrypt(License data)
        {
            Crypto<System.Security.Cryptography.RijndaelManaged>.ResetKey();
            Crypto<System.Security.Cryptography.RijndaelManaged>.ResetIV();
            return Crypto<System.Security.Cryptography.RijndaelManaged>.EncryptToBase64String(Crypto<System.Security.Cryptography.RijndaelManaged>.AsciiToBytes(data.Serialize()));
        }

        #region Backing Fields
        private string _licenseName;
        private string _licenseEmail;
        private string _licenseKey;
        private DateTime _versionExpirationDate;
        private int _lastUpdateSequence;
        private int _trialDays;
        private DateTime _installationDate;
        #endregion
    }
}
