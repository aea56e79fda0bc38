using System;
using System.ComponentModel;
using System.IO;
using System.ServiceModel;
using System.Xml.Serialization;

namespace mireTec.Shared.LicenseManagement
{
    /// <summary>
    /// Implementation of the ILicense2 interface
    /// </summary>
    public class License2 : ILicense2, ILicense, INotifyPropertyChanged
    {
        #region State Properties

        /// <summary>
        /// Gets or sets the name of the license.
        /// </summary>
        /// <value>The name of the license.</value>
        public string LicenseName
        {
            get { return _licenseName; }
            set
            {
                // Returning early on an equal value keeps PropertyChanged from firing when nothing
                // changed. Every other setter in this class follows the same rule.
                if (_licenseName == value) return;
                _licenseName = value;
                OnPropertyChanged("LicenseName");
            }
        }


        /// <summary>
        /// Gets or sets the license email.
        /// </summary>
        /// <value>The license email.</value>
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

        /// <summary>
        /// Gets or sets the license key.
        /// </summary>
        /// <value>The license key.</value>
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

        /// <summary>
        /// Gets or sets the product license.
        /// </summary>
        /// <value>The product license.</value>
        public ProductLicense ProductLicense
        {
            get { return _productLicense; }
            set
            {
                if (_productLicense == value) return;
                _productLicense = value;
                OnPropertyChanged("ProductLicense");
            }
        }

        /// <summary>
        /// Gets or sets the license status.
        /// </summary>
        /// <value>The license status.</value>
        public eLicenseStatus LicenseStatus
        {
            get { return _licenseStatus; }
            set
            {
                if (_licenseStatus == value) return;
                _licenseStatus = value;
                OnPropertyChanged("LicenseStatus");
            }
        }

        /// <summary>
        /// Gets or sets the license status message.
        /// </summary>
        /// <value>The license status message.</value>
        public string LicenseStatusMessage
        {
            get { return _licenseStatusMessage; }
            set
            {
                if (_licenseStatusMessage == value) return;
                _licenseStatusMessage = value;
                OnPropertyChanged("LicenseStatusMessage");
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [is full version].
        /// </summary>
        /// <remarks>
        /// If this is false, it means that the version is a demo/trial version.
        /// </remarks>
        /// <value>
        /// 	<c>true</c> if [is full version]; otherwise, <c>false</c>.
        /// </value>
        public bool IsFullVersion
        {
            get { return _isFullVersion; }
            set
            {
                if (_isFullVersion == value) return;
                _isFullVersion = value;
                OnPropertyChanged("IsFullVersion");
            }
        }

        /// <summary>
        /// Gets or sets the version expiration date.
        /// </summary>
        /// <value>The version expiration date.</value>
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

        /// <summary>
        /// Gets or sets the last update sequence.
        /// </summary>
        /// <value>The last update sequence.</value>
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

        /// <summary>
        /// Gets or sets the trial days.
        /// </summary>
        /// <value>The trial days.</value>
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

        /// <summary>
        /// Gets or sets the installation date.
        /// </summary>
        /// <value>The installation date.</value>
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

        /// <summary>
        /// Gets or sets the extra data.
        /// </summary>
        /// <value>The extra data.</value>
        public string ExtraData
        {
            get { return _extraData; }
            set
            {
                if (_extraData == value) return;
                _extraData = value;
                OnPropertyChanged("ExtraData");
            }
        }
        #endregion

        #region INotifyPropertyChanged logic

        /// <summary>
        /// Occurs when a property value changes.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Called when [property changed].
        /// </summary>
        /// <param name="info">The info.</param>
        private void OnPropertyChanged(string info)
        {
            // With no subscribers the event field is null, so this check avoids a
            // NullReferenceException when nothing is listening.
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(info));
            }
        }

        #endregion

        /// <summary>
        /// Initializes a new instance of the <see cref="License2"/> class.
        /// </summary>
        public License2()
        {
            TrialDays = -1; //Do not use a trial day
            // Date drops the time of day, so the installation date is midnight of the day the
            // instance is created.
            InstallationDate = (DateTime.Now).Date;
            LastUpdateSequence = 0;
            // The message starts as the unlicensed text, so a new instance reads as unlicensed
            // until UpdateLicenseStatus runs.
            LicenseStatusMessage = constStringUnlicensed;
        }

        /// <summary>
        /// Activates the license.
        /// </summary>
        /// <param name="licenseName">Name of the license.</param>
        /// <param name="licenseKey">The license key.</param>
        /// <param name="keys">The keys.</param>
        /// <returns></returns>
        public bool ActivateLicense(string licenseName, string licenseKey, System.Collections.Generic.IList<Guid> keys)
        {
            // An empty name, an empty key, a null key list or an empty key list all return false
            // before any key is parsed or generated.
            if (Utility.IsStringEmpty(licenseName) || Utility.IsStringEmpty(licenseKey) || keys == null || keys.Count < 1) return false;
            var inputProductLicense = new ProductLicense(licenseKey);
            // The entered key is parsed only to learn which features it claims. A key that does
            // not parse as valid is refused before anything is generated.
            if (!inputProductLicense.IsValid()) return false;
            // A key is accepted only if regenerating it from the entered name, the claimed
            // features and the supplied keys gives the same key. The entered key alone is never
            // enough.
            var generatedProductLicense = GenerateLicenseKey(licenseName, inputProductLicense.ProductFeatures, keys);
            // The parsed form of the entered key is compared, not the raw text the user typed.
            if (generatedProductLicense.LicenseKey.Equals(inputProductLicense.LicenseKey))
            {
                LicenseName = licenseName;
                // The stored key is the formatted form of the generated key.
                LicenseKey = Utility.FormatLicenseKey(generatedProductLicense.LicenseKey);
                ProductLicense = generatedProductLicense;
                // The status is recomputed from the key just stored. This also sets IsFullVersion
                // and the status message.
                UpdateLicenseStatus();
                return true;
            }
            return false;
        }

        /// <summary>
        /// Generates the license key based on the name, email, and provided keys.
        /// </summary>
        /// <param name="licenseName">Name.</param>
        /// <param name="licenseEmail">Email.</param>
        /// <param name="keys">The keys.</param>
        /// <returns></returns>
        public string GenerateLicenseKey(string licenseName, string licenseEmail, System.Collections.Generic.IList<Guid> keys)
        {
            // This overload always throws. Key generation goes through the overload that takes
            // ProductFeatures.
            throw new NotImplementedException("Use ILicense2.GenerateLicenseKey instead.");
        }

        /// <summary>
        /// Generates the license key based on the name, features, and provided keys.
        /// </summary>
        /// <param name="name">Name.</param>
        /// <param name="features">The features.</param>
        /// <param name="keys">The keys.</param>
        /// <returns></returns>
        public ProductLicense GenerateLicenseKey(string name, ProductFeatures features, System.Collections.Generic.IList<Guid> keys)
        {
            return ProductLicense.GenerateFeatureLicense(name, features, keys);
        }

        /// <summary>
        /// Serializes this instance.
        /// </summary>
        /// <returns></returns>
        public string Serialize()
        {
            // XmlSerializer writes every public read/write property. Renaming one changes the XML,
            // and older stored text then leaves that property at its default when read back.
            var xws = new StringWriter();
            var xmlSerializer = new XmlSerializer(typeof(License2));
            xmlSerializer.Serialize(xws, this);
            return xws.ToString();
        }

        /// <summary>
        /// Updates the license status.
        /// </summary>
        /// <returns></returns>
        public eLicenseStatus UpdateLicenseStatus()
        {
            Logger.TraceInfo("Updating license status.");
            try
            {
                // Only the stored key decides the status here. Name, email and dates play no part.
                if (!Utility.IsStringEmpty(LicenseKey))
                {
                    var inputProductLicense = new ProductLicense(LicenseKey);
                    // This block only ever yields Licensed or Unknown. This method never sets
                    // Trial or Expired itself.
                    LicenseStatus = inputProductLicense.IsValid() ? eLicenseStatus.Licensed : eLicenseStatus.Unknown;
                }
                else LicenseStatus = eLicenseStatus.Unknown;
            }
            catch (Exception ex)
            {
                // Any exception while parsing the stored key leaves the status as Unknown instead
                // of propagating to the caller.
                LicenseStatus = eLicenseStatus.Unknown;
                Logger.TraceErr(ex);
            }
            // IsFullVersion is derived only after the status is final, so the two always agree
            // when this method returns.
            IsFullVersion = LicenseStatus == eLicenseStatus.Licensed || LicenseStatus == eLicenseStatus.Trial;
            switch (LicenseStatus)
            {
                case eLicenseStatus.Unknown:
                case eLicenseStatus.Expired:
                    LicenseStatusMessage = constStringUnlicensed;
                    break;
                case eLicenseStatus.Licensed:
                    LicenseStatusMessage = constStringLicensed;
                    break;
                case eLicenseStatus.Trial:
                    LicenseStatusMessage = constStringTrial;
                    break;
                // Any status value not listed above throws. A new eLicenseStatus member needs its
                // own case here.
                default:
                    throw new ArgumentOutOfRangeException();
            }
            return LicenseStatus;
        }

        /// <summary>
        /// Decrypts the specified encrypted data.
        /// </summary>
        /// <param name="encryptedData">The encrypted data.</param>
        /// <returns></returns>
        public static ILicense2 Decrypt(string encryptedData)
        {
            try
            {
                // The key and IV are reset before decrypting, just as Encrypt resets them before
                // encrypting. The two paths keep the same steps in the same order.
                Crypto<System.Security.Cryptography.RijndaelManaged>.ResetKey();
                Crypto<System.Security.Cryptography.RijndaelManaged>.ResetIV();
                // The decrypted bytes are read as ASCII, which matches AsciiToBytes in Encrypt.
                return Deserialize(Crypto<System.Security.Cryptography.RijndaelManaged>.BytesToAscii(Crypto<System.Security.Cryptography.RijndaelManaged>.DecryptFromBase64String(encryptedData)));
            }
            catch (Exception ex)
            {
                // Any failure is logged, whether bad Base64, a decryption error or malformed XML,
                // and a fresh License2 with constructor defaults is returned instead of an
                // exception.
                Logger.TraceErr(ex);
                return new License2();
            }
        }

        /// <summary>
        /// Deserializes the specified decrypted data.
        /// </summary>
        /// <param name="decryptedData">The decrypted data.</param>
        /// <returns></returns>
        public static ILicense2 Deserialize(string decryptedData)
        {
            // Nothing is caught here. Malformed XML surfaces as an InvalidOperationException from
            // XmlSerializer.
            using (var txr = new StringReader(decryptedData))
            {
                var xmlSerializer = new XmlSerializer(typeof(License2));
                return (ILicense2)xmlSerializer.Deserialize(txr);
            }
        }

        /// <summary>
        /// Encrypts the specified license.
        /// </summary>
        /// <param name="data">The license.</param>
        /// <returns></returns>
        public static string Encrypt(License2 data)
        {
            // A null license throws at data.Serialize() before anything is encrypted. The key and
            // IV resets mirror those in Decrypt.
            Crypto<System.Security.Cryptography.RijndaelManaged>.ResetKey();
            Crypto<System.Security.Cryptography.RijndaelManaged>.ResetIV();
            return Crypto<System.Security.Cryptography.RijndaelManaged>.EncryptToBase64String(Crypto<System.Security.Cryptography.RijndaelManaged>.AsciiToBytes(data.Serialize()));
        }

        /// <summary>
        /// Constant string unlicensed.
        /// </summary>
        private const string constStringUnlicensed = @"Unlicensed";
        /// <summary>
        /// Constant string licensed.
        /// </summary>
        private const string constStringLicensed = @"Licensed";
        /// <summary>
        /// Constant string trial.
        /// </summary>
        private const string constStringTrial = @"Trial";

        #region Backing Fields
        /// <summary>
        /// Backing property for LicenseName.
        /// </summary>
        private string _licenseName;
        /// <summary>
        /// Backing property for LicenseEmail.
        /// </summary>
        private string _licenseEmail;
        /// <summary>
        /// Backing property for LicenseKey.
        /// </summary>
        private string _licenseKey;
        /// <summary>
        /// Backing property for ProductLicense.
        /// </summary>
        private ProductLicense _productLicense;
        /// <summary>
        /// Backing property for LicenseStatus.
        /// </summary>
        private eLicenseStatus _licenseStatus;
        /// <summary>
        /// Backing property for LicenseStatusMessage.
        /// </summary>
        private string _licenseStatusMessage;
        /// <summary>
        /// Backing property for IsFullVersion.
        /// </summary>
        private bool _isFullVersion;
        /// <summary>
        /// Backing property for VersionExpirationDate.
        /// </summary>
        private DateTime _versionExpirationDate;
        /// <summary>
        /// Backing property for LastUpdateSequence.
        /// </summary>
        private int _lastUpdateSequence;
        /// <summary>
        /// Backing property for TrialDays.
        /// </summary>
        private int _trialDays;
        /// <summary>
        /// Backing property for ExtraData.
        /// </summary>
        private string _extraData;

        /// <summary>
        /// Backing property for InstallationDate.
        /// </summary>
        private DateTime _installationDate;
        #endregion
    }
}
