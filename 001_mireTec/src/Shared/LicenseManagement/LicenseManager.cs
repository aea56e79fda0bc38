/*
 * Holds the application's streaming, buffering and logging settings together with its encrypted
 * trial and license data, as one lazily created shared instance stored as string values under the
 * application's name in a configuration store. Load builds an instance with defaults, lays every
 * non-empty stored value over them, then decrypts the two blobs into trial and license objects and
 * links them. While AutoUpdate is true, each setting that really changes calls the static Save,
 * which re-encrypts both objects into Binary2 and Binary3 and writes every value in one context.
 * Load keeps AutoUpdate false while filling values, so reading never writes back.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.ServiceProcess;

namespace mireTec.Shared.LicenseManagement
{
    public class LicenseManager
    {
        #region Instance Stuff

        private static LicenseManager _instance;

        /// <summary>
        /// On first access the instance comes from Load, and only then is AutoUpdate switched on.
        /// Load's own assignments therefore never call Save, which would otherwise reach back into
        /// Instance while it is still null.
        /// </summary>
        public static LicenseManager Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = Load();
                    _instance.AutoUpdate = true;
                }

                return _instance;
            }
        }
        #endregion

        #region Fields + supporting static
        /// <summary>
        /// Every setting below follows the same pattern: assigning an equal value does nothing, and
        /// a different value is stored and, only when AutoUpdate is true, persisted at once through
        /// the static Save. The default set in Initialize is 32 * 1024 * 1024 = 33,554,432 bytes.
        /// </summary>
        public ulong DefaultBufferingSizeInBytes
        {
            get { return _defaultBufferingSizeInBytes; }
            set
            {
                if (_defaultBufferingSizeInBytes != value)
                {
                    _defaultBufferingSizeInBytes = value;

                    if (AutoUpdate)
                    {
                        Save();
                    }
                }
            }
        }
        /// <summary>
        /// Initialize sets this to 15; Load replaces it with the stored value parsed by
        /// UInt32.Parse, which throws on negative or non-numeric text.
        /// </summary>
        public uint BufferingTimeInSeconds
        {
            get { return _bufferingTimeInSeconds; }
            set
            {
                if (_bufferingTimeInSeconds != value)
                {
                    _bufferingTimeInSeconds = value;

                    if (AutoUpdate)
                    {
                        Save();
                    }
                }
            }
        }
        public bool DebugMode
        {
            get { return _debugMode; }
            set
            {
                if (_debugMode != value)
                {
                    _debugMode = value;

                    if (AutoUpdate)
                    {
                        Save();
                    }
                }
            }
        }
        public bool LoggingEnabled
        {
            get { return _loggingEnabled; }
            set
            {
                if (_loggingEnabled != value)
                {
                    _loggingEnabled = value;

                    if (AutoUpdate)
                    {
                        Save();
                    }
                }
            }
        }
        /// <summary>
        /// Stored as the enum name and read back through Enum.Parse, so a stored name that matches
        /// no TraceLevel member makes Load throw.
        /// </summary>
        public TraceLevel TraceLevel
        {
            get { return _traceLevel; }
            set
            {
                if (_traceLevel != value)
                {
                    _traceLevel = value;

                    if (AutoUpdate)
                    {
                        Save();
                    }
                }
            }
        }
        public int StreamingPort
        {
            get { return _streamingPort; }
            set
            {
                if (_streamingPort != value)
                {
                    _streamingPort = value;

                    if (AutoUpdate)
                    {
                        Save();
                    }
                }
            }
        }
        /// <summary>
        /// Defaults to the address from Utility.GetIPAddress, and InitializeFirstRunData sets it
        /// again from the same call.
        /// </summary>
        public string ServerStreamingAddress
        {
            get { return _serverStreamingAddress; }
            set
            {
                if (_serverStreamingAddress != value)
                {
                    _serverStreamingAddress = value;

                    if (AutoUpdate)
                    {
                        Save();
                    }
                }
            }
        }
        public bool NotifyOfNewVersion
        {
            get { return _notifyOfNewVersion; }
            set
            {
                if (_notifyOfNewVersion != value)
                {
                    _notifyOfNewVersion = value;

                    if (AutoUpdate)
                    {
                        Save();
                    }
                }
            }
        }
        public bool OverrideBufferCalculation
        {
            get { return _overrideBufferCalculation; }
            set
            {
                if (_overrideBufferCalculation != value)
                {
                    _overrideBufferCalculation = value;

                    if (AutoUpdate)
                    {
                        Save();
                    }
                }
            }
        }
        public bool PreAllocateFiles
        {
            get { return _preAllocateFiles; }
            set
            {
                if (_preAllocateFiles != value)
                {
                    _preAllocateFiles = value;

                    if (AutoUpdate)
                    {
                        Save();
                    }
                }
            }
        }
        public ulong DefaultPreAllocationSizeInBytes
        {
            get { return _defaultPreAllocationSizeInBytes; }
            set
            {
                if (_defaultPreAllocationSizeInBytes != value)
                {
                    _defaultPreAllocationSizeInBytes = value;

                    if (AutoUpdate)
                    {
                        Save();
                    }
                }
            }
        }
        public bool StreamTheVideo
        {
            get { return _streamTheVideo; }
            set
            {
                if (_streamTheVideo != value)
                {
                    _streamTheVideo = value;

                    if (AutoUpdate)
                    {
                        Save();
                    }
                }
            }
        }
        /// <summary>
        /// Has no backing field and no Save call, so it changes only when Load reads the stored
        /// "EnhancedTrial" value; it stays false otherwise. When true, InitializeFirstRunData moves
        /// the trial expiration 16 days later.
        /// </summary>
        public bool EnhancedTrial
        {
            get;
            private set;
        }


        /// <summary>
        /// A plain flag: switching it on or off saves nothing by itself. It is false after
        /// construction, so Initialize's assignments are never persisted.
        /// </summary>
        public bool AutoUpdate
        {
            get;
            set;
        }

        /// <summary>
        /// Read from and written to the store verbatim; Initialize gives it no value.
        /// </summary>
        internal string Binary1
        {
            get;
            set;
        }

        /// <summary>
        /// Carries the encrypted LocalTrialData; Save refreshes it from the live object before
        /// every write.
        /// </summary>
        internal string Binary2
        {
            get;
            set;
        }

        /// <summary>
        /// Carries the encrypted License; Save refreshes it from the live object before every
        /// write.
        /// </summary>
        internal string Binary3
        {
            get;
            set;
        }

        private ulong _defaultBufferingSizeInBytes;
        private uint _bufferingTimeInSeconds;
        private bool _debugMode;
        private bool _loggingEnabled;
        private TraceLevel _traceLevel;
        private int _streamingPort;
        private string _serverStreamingAddress;
        private bool _notifyOfNewVersion;
        private bool _overrideBufferCalculation;
        private bool _preAllocateFiles;
        private ulong _defaultPreAllocationSizeInBytes;
        private bool _streamTheVideo;

        #endregion

        #region Methods

        /// <summary>
        /// Creates the trial object on first call and points its GlobalTrialData at GetLicense(),
        /// creating the license too if needed. The Save handler is attached only here, when this
        /// method creates the object.
        /// </summary>
        public LocalTrialData GetLocalTrialData()
        {
            if (_localTrialDataObject == null)
            {
                _localTrialDataObject = new LocalTrialData()
                {
                    GlobalTrialData = GetLicense()
                };

                // Any property change on this trial object persists everything, as long as
                // AutoUpdate is on when the event fires.
                _localTrialDataObject.PropertyChanged += (sender, args) =>
                {
                    if (AutoUpdate)
                    {
                        Save();
                    }
                };
            }

            return _localTrialDataObject;
        }

        private LocalTrialData _localTrialDataObject;

        /// <summary>
        /// Creates the license on first call with the argument 14 and attaches the same
        /// AutoUpdate-guarded Save handler as the trial object.
        /// </summary>
        public License GetLicense()
        {
            if (_licenseData == null)
            {
                _licenseData = new License(14);

                _licenseData.PropertyChanged += (sender, args) =>
                {
                    if (AutoUpdate)
                    {
                        Save();
                    }
                };
            }

            return _licenseData;
        }
        #endregion

        #region Serialization & DB supporting stuff

        /// <summary>
        /// Private, so instances come only from Load; the constructor fills defaults before any
        /// stored value is read.
        /// </summary>
        private LicenseManager()
        {
            Initialize();
        }

        private void Initialize()
        {
            StreamingPort = 80;
            ServerStreamingAddress = Utility.GetIPAddress().ToString();
            // The product 33,554,432 fits in an int, so the multiplication does not overflow
            // before the conversion to ulong.
            DefaultBufferingSizeInBytes = Convert.ToUInt64(32 /*mb*/ * 1024 /*kb*/ * 1024 /*b*/);
            // 2147483648 is 2^31, one above int.MaxValue, so it cannot be written as an int
            // literal.
            DefaultPreAllocationSizeInBytes = 2147483648; //2 GB
            DebugMode = false;
            LoggingEnabled = true;
            NotifyOfNewVersion = false;
            OverrideBufferCalculation = false;
            PreAllocateFiles = true;
            TraceLevel = TraceLevel.Info;
            BufferingTimeInSeconds = 15;
            StreamTheVideo = true;


            // Encrypting freshly created default objects gives Load something to decrypt when the
            // store holds no Binary2 or Binary3. GetLocalTrialData runs first and creates the
            // license through GetLicense, so the next line encrypts that same license instance.
            Binary2 = LocalTrialData.Encrypt(GetLocalTrialData());
            Binary3 = License.Encrypt(GetLicense());
        }

        private License _licenseData;


        /// <summary>
        /// Builds defaults through the constructor, then replaces them only with stored values that
        /// are non-empty. A malformed number, boolean or enum name throws from its Parse call, and
        /// nothing here catches it.
        /// </summary>
        public static LicenseManager Load()
        {
            var lm = new LicenseManager();
            var currentAutoUpdateState = lm.AutoUpdate;

            // Suppresses Save while the setters below run; the original state is put back before
            // returning.
            lm.AutoUpdate = false;

            using (var i = UtilityDataModel.NewContext())
            {
                string value;

                // The blobs are read as raw strings; they are decrypted only after the context is
                // closed.
                value = Config.GetValue(Constants.ApplicationName, "Binary1", i);
                if (!String.IsNullOrEmpty(value)) lm.Binary1 = value;

                value = Config.GetValue(Constants.ApplicationName, "Binary2", i);
                if (!String.IsNullOrEmpty(value)) lm.Binary2 = value;

                value = Config.GetValue(Constants.ApplicationName, "Binary3", i);
                if (!String.IsNullOrEmpty(value)) lm.Binary3 = value;

                value = Config.GetValue(Constants.ApplicationName, "DefaultBufferingSizeInBytes", i);
                if (!String.IsNullOrEmpty(value)) lm.DefaultBufferingSizeInBytes = UInt64.Parse(value);

                value = Config.GetValue(Constants.ApplicationName, "BufferingTimeInSeconds", i);
                if (!String.IsNullOrEmpty(value)) lm.BufferingTimeInSeconds = UInt32.Parse(value);

                value = Config.GetValue(Constants.ApplicationName, "DebugMode", i);
                if (!String.IsNullOrEmpty(value)) lm.DebugMode = Boolean.Parse(value);

                value = Config.GetValue(Constants.ApplicationName, "LoggingEnabled", i);
                if (!String.IsNullOrEmpty(value)) lm.LoggingEnabled = Boolean.Parse(value);

                value = Config.GetValue(Constants.ApplicationName, "TraceLevel", i);
                if (!String.IsNullOrEmpty(value)) lm.TraceLevel = (TraceLevel)Enum.Parse(typeof(TraceLevel), value);

                value = Config.GetValue(Constants.ApplicationName, "StreamingPort", i);
                if (!String.IsNullOrEmpty(value)) lm.StreamingPort = Int32.Parse(value);

                value = Config.GetValue(Constants.ApplicationName, "ServerStreamingAddress", i);
                if (!String.IsNullOrEmpty(value)) lm.ServerStreamingAddress = value;

                value = Config.GetValue(Constants.ApplicationName, "NotifyOfNewVersion", i);
                if (!String.IsNullOrEmpty(value)) lm.NotifyOfNewVersion = Boolean.Parse(value);

                value = Config.GetValue(Constants.ApplicationName, "OverrideBufferCalculation", i);
                if (!String.IsNullOrEmpty(value)) lm.OverrideBufferCalculation = Boolean.Parse(value);

                value = Config.GetValue(Constants.ApplicationName, "PreAllocateFiles", i);
                if (!String.IsNullOrEmpty(value)) lm.PreAllocateFiles = Boolean.Parse(value);

                value = Config.GetValue(Constants.ApplicationName, "DefaultPreAllocationSizeInBytes", i);
                if (!String.IsNullOrEmpty(value)) lm.DefaultPreAllocationSizeInBytes = UInt64.Parse(value);

                value = Config.GetValue(Constants.ApplicationName, "StreamTheVideo", i);
                if (!String.IsNullOrEmpty(value)) lm.StreamTheVideo = Boolean.Parse(value);

                // Assigned only here, through the private setter.
                value = Config.GetValue(Constants.ApplicationName, "EnhancedTrial", i);
                if (!String.IsNullOrEmpty(value)) lm.EnhancedTrial = Boolean.Parse(value);
            }

            // Binary2 is either the stored value or the default encrypted in Initialize, so there
            // is always text to decrypt.
            lm._localTrialDataObject = LocalTrialData.Decrypt(lm.Binary2);
            lm._licenseData = (License)License.Decrypt(lm.Binary3);


            // Decrypting the two blobs separately yields separate objects, so this makes the trial
            // object share the one license held in _licenseData.
            lm._localTrialDataObject.GlobalTrialData = lm._licenseData;

            lm.AutoUpdate = currentAutoUpdateState;

            return lm;
        }

        /// <summary>
        /// Always works on Instance, whichever object's setter triggered it. Both blobs are
        /// re-encrypted from the current objects first, so the write reflects their latest state.
        /// </summary>
        public static void Save()
        {
            Instance.Binary2 = LocalTrialData.Encrypt(Instance.GetLocalTrialData());
            Instance.Binary3 = License.Encrypt(Instance.GetLicense());

            Save(Instance);
        }

        /// <summary>
        /// Writes every value inside one context and commits with a single SaveChanges at the end.
        /// If the application record is missing, it is first added with "2", the same value
        /// CreateApplication uses. AutoUpdate is written here, but Load never reads it back.
        /// </summary>
        public static void Save(LicenseManager licenseManager)
        {
            using (var i = UtilityDataModel.NewContext())
            {
                if (Application.Get(Constants.ApplicationName, i) == null) Application.Add(Constants.ApplicationName, "2");

                Config.Set(Constants.ApplicationName, "Binary1", licenseManager.Binary1, i);
                Config.Set(Constants.ApplicationName, "Binary2", licenseManager.Binary2, i);
                Config.Set(Constants.ApplicationName, "Binary3", licenseManager.Binary3, i);

                Config.Set(Constants.ApplicationName, "DefaultBufferingSizeInBytes", licenseManager.DefaultBufferingSizeInBytes, i);
                Config.Set(Constants.ApplicationName, "BufferingTimeInSeconds", licenseManager.BufferingTimeInSeconds, i);
                Config.Set(Constants.ApplicationName, "DebugMode", licenseManager.DebugMode, i);
                Config.Set(Constants.ApplicationName, "LoggingEnabled", licenseManager.LoggingEnabled, i);
                Config.Set(Constants.ApplicationName, "TraceLevel", licenseManager.TraceLevel, i);
                Config.Set(Constants.ApplicationName, "StreamingPort", licenseManager.StreamingPort, i);
                Config.Set(Constants.ApplicationName, "ServerStreamingAddress", licenseManager.ServerStreamingAddress, i);
                Config.Set(Constants.ApplicationName, "NotifyOfNewVersion", licenseManager.NotifyOfNewVersion, i);
                Config.Set(Constants.ApplicationName, "OverrideBufferCalculation", licenseManager.OverrideBufferCalculation, i);
                Config.Set(Constants.ApplicationName, "PreAllocateFiles", licenseManager.PreAllocateFiles, i);
                Config.Set(Constants.ApplicationName, "DefaultPreAllocationSizeInBytes", licenseManager.DefaultPreAllocationSizeInBytes, i);
                Config.Set(Constants.ApplicationName, "StreamTheVideo", licenseManager.StreamTheVideo, i);

                Config.Set(Constants.ApplicationName, "AutoUpdate", licenseManager.AutoUpdate, i);
                Config.Set(Constants.ApplicationName, "EnhancedTrial", licenseManager.EnhancedTrial, i);

                i.SaveChanges();
            }
        }

        #endregion

        /// <summary>
        /// Initialize the first run data.
        /// </summary>
        /// <param name="dateOfFirstRun">The date of first run.</param>
        public static void InitializeFirstRunData(DateTime dateOfFirstRun)
        {
            // Each assignment on the trial object can raise PropertyChanged, which may already
            // call Save; the explicit Save at the end persists the final state either way.
            Instance.GetLocalTrialData().DateTimeOfFirstRun = dateOfFirstRun;
            Instance.GetLocalTrialData().DateTimeOfLastRun = dateOfFirstRun;
            // The expiration is derived from the first-run date through CalculateExpirationDate,
            // so it is set after the run dates.
            Instance.GetLocalTrialData().ExpirationDate = Instance.GetLocalTrialData().CalculateExpirationDate(dateOfFirstRun);
            // With EnhancedTrial on, whatever date CalculateExpirationDate returned is moved
            // exactly 16 days later.
            if (Instance.EnhancedTrial) Instance.GetLocalTrialData().ExpirationDate = Instance.GetLocalTrialData().ExpirationDate + TimeSpan.FromDays(16);
            // Refreshed here because the machine's address may differ from the one stored at an
            // earlier run.
            Instance.ServerStreamingAddress = Utility.GetIPAddress().ToString();
            Save();
        }

        public static bool ApplicationExists(string applicationName)
        {
            // Passes null as the data context, unlike Save, which opens its own.
            return Application.Get(applicationName, null) != null;
        }

        public static Application CreateApplication(string applicationName)
        {
            // Uses "2", the same value Save passes when it creates the record itself.
            return Application.Add(applicationName, "2");
        }
    }
}
