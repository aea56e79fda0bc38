using System;
using System.Globalization;
using System.ComponentModel;
using System.Xml;
using System.Xml.Linq;

namespace mireTec.DLNA.MediaReceiver.Models
{
    /// <summary>
    /// Describes property types for res elements.
    /// <see cref="http://upnp.org/specs/av/UPnP-av-ConnectionManager-v1-Service.pdf">Table 2-8.</see>
    /// </summary>
    public class ResElement : INotifyPropertyChanged
    {
        #region Properties
        /// <summary>
        /// The value of the tag.
        /// </summary>
        private Uri _value;
        
        /// <summary>
        /// The value of the tag.
        /// </summary>
        public Uri Value
        {
            get
            {
                return _value;
            }
            private set
            {
                // Each setter raises PropertyChanged only when the new value differs, so assigning
                // the same value during a parse does not refresh bound views. For Uri, the
                // comparison is by the overloaded equality operator, not by reference.
                if (_value != value) { _value = value; OnPropertyChanged("Value"); }
            }
        }

        /// <summary>
        /// If the element was imported the value will contain the import Uri.
        /// This attribute shall be present if the content is imported (i.e. the 
        /// import location different from the URI in the value of the element). 
        /// This attribute may be present on imported playlist contents and shall be 
        /// absent otherwise.
        /// </summary>
        private Uri _importUri;

        /// <summary>
        /// If the element was imported the value will contain the import Uri.
        /// This attribute shall be present if the content is imported (i.e. the 
        /// import location different from the URI in the value of the element). 
        /// This attribute may be present on imported playlist contents and shall be 
        /// absent otherwise.
        /// </summary>
        public Uri ImportUri
        {
            get
            {
                return _importUri;
            }
            private set
            {
                if (_importUri != value) { _importUri = value; OnPropertyChanged("ImportUri"); }
            }
        }

        /// <summary>
        /// Describes the DLNA capabilities and features of a given resource.
        /// 
        /// Specifies the content format that the ContentDirectory Service shall return in the 
        /// protocolInfo element for this resource when queried with control action 
        /// GetProtocolInfo().
        /// <remarks>When not a single resource is exposed for this Media Server, 
        /// the pseudo MIME-type wildcard "*" shall be used in both the MIME-type and 
        /// Additional Info parts of Protocol Info.
        /// 
        /// Required.
        /// </remarks>
        /// </summary>
        private string _protocolInfo;

        /// <summary>
        /// Describes the DLNA capabilities and features of a given resource.
        /// 
        /// Specifies the content format that the ContentDirectory Service shall return in the 
        /// protocolInfo element for this resource when queried with control action 
        /// GetProtocolInfo().
        /// <see cref="http://upnp.org/specs/av/UPnP-av-ConnectionManager-v1-Service.pdf">See page 31.</see>
        /// <remarks>When not a single resource is exposed for this Media Server, 
        /// the pseudo MIME-type wildcard "*" shall be used in both the MIME-type and 
        /// Additional Info parts of Protocol Info.
        /// 
        /// Required.
        /// </remarks>
        /// </summary>
        public string ProtocolInfo
        {
            get
            {
                return _protocolInfo;
            }
            private set
            {
                // String comparison is ordinal and by value. Setting null after empty, or empty
                // after null, counts as a change and raises all three notices.
                if (_protocolInfo != value)
                {
                    _protocolInfo = value;
                    OnPropertyChanged("ProtocolInfo");
                    // MimeType and IsReadyForPlayback are computed from ProtocolInfo and have no
                    // setters of their own, so their change notices are raised here so that bound
                    // views refresh them.
                    OnPropertyChanged("MimeType");
                    OnPropertyChanged("IsReadyForPlayback");
                }
            }
        }

        /// <summary>
        /// The MIME-Type.
        /// </summary>
        private string _mimeType;
        
        /// <summary>
        /// The MIME-Type.
        /// </summary>
        public string MimeType
        {
            get
            {
                // MimeType is derived lazily from the third colon-separated field of ProtocolInfo,
                // for example "http-get:*:audio/mpeg:*" gives "audio/mpeg". Once a non-empty value
                // has been stored in _mimeType, it is returned as is and the split is not
                // repeated.
                if (string.IsNullOrEmpty(_mimeType) && !string.IsNullOrEmpty(this.ProtocolInfo))
                {
                    string[] tokens = this.ProtocolInfo.Split(':');
                    // With fewer than three fields, MimeType stays null. For example, "http-get:*"
                    // splits into two tokens and leaves _mimeType unset.
                    if (tokens.Length >= 3)
                    {
                        _mimeType = tokens[2];
                    }
                }
                return _mimeType;
            }
        }

        /// <summary>
        /// Size in bytes.
        /// A size increment of 1 shall represent 1 byte, 1024 shall be 1KB, etc. This is  
        /// for the entire file or object pointed to by the URI in the value of this resource element.
        /// Optional.
        /// </summary>
        private ulong _size;

        /// <summary>
        /// Size in bytes.
        /// A size increment of 1 shall represent 1 byte, 1024 shall be 1KB, etc. This is  
        /// for the entire file or object pointed to by the URI in the value of this resource element.
        /// </summary>
        public ulong Size
        {
            get
            {
                return _size;
            }
            private set
            {
                // Size stays 0 when the attribute is absent, so a reported size of zero cannot be
                // told apart from a missing one.
                if (_size != value) { _size = value; OnPropertyChanged("Size"); }
            }
        }

        /// <summary>
        /// Length in hours, minutes, seconds, and fractions of seconds. The format 
        /// shall be H+:MM:SS.F+ or H+:MM:SS.F0/F1 where 2 <= H states. No limit on the 
        /// number of particles. MM states shall be 2 particles representing the minute value and SS 
        /// states shall be 2 particles representing the second value. F+ implies unlimited particles 
        /// for fraction of seconds. F0/F1 implies a fraction represented by a rational number, F0/F1, 
        /// and any length particles for F0 and F1. F0 and F1 shall not be zero. If H+ is 2 
        /// particles then H is mandatory.
        /// Optional.
        /// </summary>
        private TimeSpan _duration;

        /// <summary>
        /// Length in hours, minutes, seconds, and fractions of seconds. The format 
        /// shall be H+:MM:SS.F+ or H+:MM:SS.F0/F1 where 2 <= H states. No limit on the 
        /// number of particles. MM states shall be 2 particles representing the minute value and SS 
        /// states shall be 2 particles representing the second value. F+ implies unlimited particles 
        /// for fraction of seconds. F0/F1 implies a fraction represented by a rational number, F0/F1, 
        /// and any length particles for F0 and F1. F0 and F1 shall not be zero. If H+ is 2 
        /// particles then H is mandatory.
        /// </summary>
        public TimeSpan Duration
        {
            get
            {
                return _duration;
            }
            private set
            {
                // Duration stays TimeSpan.Zero when the attribute is missing or empty, so zero
                // cannot be told apart from an absent duration.
                if (_duration != value) { _duration = value; OnPropertyChanged("Duration"); }
            }
        }

        /// <summary>
        /// Indicates the bitrate in bytes/second of the resource. During 
        /// transfers, the actual bitrate may differ slightly from the value listed here; 
        /// however, leveraging this value can lead to better bandwidth utilization. 
        /// Optional.
        /// </summary>
        private uint _bitrate;

        /// <summary>
        /// Indicates the bitrate in bytes/second of the resource. During 
        /// transfers, the actual bitrate may differ slightly from the value listed here; 
        /// however, leveraging this value can lead to better bandwidth utilization. 
        /// Optional.
        /// </summary>
        public uint Bitrate
        {
            get
            {
                return _bitrate;
            }
            private set
            {
                if (_bitrate != value) { _bitrate = value; OnPropertyChanged("Bitrate"); }
            }
        }

        /// <summary>
        /// Indicates the sample frequency in Hz of a single channel of the 
        /// resource. Does not necessarily reflect the number of samples per second 
        /// contained in the resource and is not necessarily greater than zero. 
        /// Optional.
        /// </summary>
        private uint _sampleFrequency;

        /// <summary>
        /// Indicates the sample frequency in Hz of a single channel of the 
        /// resource. Does not necessarily reflect the number of samples per second 
        /// contained in the resource and is not necessarily greater than zero. 
        /// </summary>
        public uint SampleFrequency
        {
            get
            {
                return _sampleFrequency;
            }
            private set
            {
                if (_sampleFrequency != value) { _sampleFrequency = value; OnPropertyChanged("SampleFrequency"); }
            }
        }

        /// <summary>
        /// Indicates the number of bits per encoded sample. Not necessarily 
        /// greater than zero. ?0? individual samples may have fewer bits but shall not 
        /// have more bits than specified. 
        /// Optional.
        /// </summary>
        private uint _bitsPerSample;

        /// <summary>
        /// Indicates the number of bits per encoded sample. Not necessarily 
        /// greater than zero. ?0? individual samples may have fewer bits but shall not 
        /// have more bits than specified. 
        /// </summary>
        public uint BitsPerSample
        {
            get
            {
                return _bitsPerSample;
            }
            private set
            {
                if (_bitsPerSample != value) { _bitsPerSample = value; OnPropertyChanged("BitsPerSample"); }
            }
        }

        /// <summary>
        /// Indicates the number of individual audio channels contained in 
        /// resource ?0? indicates no audio data. 
        /// Optional.
        /// </summary>
        private uint _nrAudioChannels;

        /// <summary>
        /// Indicates the number of individual audio channels contained in 
        /// resource ?0? indicates no audio data. 
        /// Optional.
        /// </summary>
        public uint NrAudioChannels
        {
            get
            {
                return _nrAudioChannels;
            }
            private set
            {
                if (_nrAudioChannels != value) { _nrAudioChannels = value; OnPropertyChanged("NrAudioChannels"); }
            }
        }

        /// <summary>
        /// Indicates the x and y display resolution of a resource as defined 
        /// in [30] as HRES>0 ?x<VRES>0. 
        /// Optional.
        /// </summary>
        private string _resolution;

        /// <summary>
        /// Indicates the x and y display resolution of a resource as defined 
        /// in [30] as HRES>0 ?x<VRES>0. 
        /// </summary>
        public string Resolution
        {
            get
            {
                return _resolution;
            }
            private set
            {
                if (_resolution != value) { _resolution = value; OnPropertyChanged("Resolution"); }
            }
        }

        /// <summary>
        /// Indicates the color depth is bits. Not necessarily greater than 
        /// zero. ?0? individual samples may have fewer bits but shall not have more 
        /// bits than specified. 
        /// Optional.
        /// </summary>
        private uint _colorDepth;

        /// <summary>
        /// Indicates the color depth is bits. Not necessarily greater than 
        /// zero. ?0? individual samples may have fewer bits but shall not have more 
        /// bits than specified. 
        /// </summary>
        public uint ColorDepth
        {
            get
            {
                return _colorDepth;
            }
            private set
            {
                if (_colorDepth != value) { _colorDepth = value; OnPropertyChanged("ColorDepth"); }
            }
        }

        /// <summary>
        /// Indicates the QoS traffic specification parameter set for media 
        /// receivers that prefer to retrieve TSPEC from UPnP media server. 
        /// TSPEC definitions are provided in [2] and example use-case provided in 
        /// [4]. Examples: 
        /// (1) For aggregator use-case (i.e., a media gateway performing the role  
        /// of entry and exit points for consumer devices from the Internet) 
        /// ipProtocolID=17; payloadMaxSize=1316; 
        /// tokenBucketSize=2632; peakRate=28000; 
        /// minimumPolicedUnit=1; id=34567 
        /// Optional.
        /// </summary>
        private string _tspec;

        /// <summary>
        /// Indicates the QoS traffic specification parameter set for media 
        /// receivers that prefer to retrieve TSPEC from UPnP media server. 
        /// TSPEC definitions are provided in [2] and example use-case provided in 
        /// [4]. Examples: 
        /// (1) For aggregator use-case (i.e., a media gateway performing the role  
        /// of entry and exit points for consumer devices from the Internet) 
        /// ipProtocolID=17; payloadMaxSize=1316; 
        /// tokenBucketSize=2632; peakRate=28000; 
        /// minimumPolicedUnit=1; id=34567 
        /// </summary>
        public string Tspec
        {
            get
            {
                return _tspec;
            }
            private set
            {
                if (_tspec != value) { _tspec = value; OnPropertyChanged("Tspec"); }
            }
        }

        /// <summary>
        /// Optional. REMOTED CONTENT 2.0+ connectionManager redux.
        /// </summary>
        private string _allowedUse;

        /// <summary>
        /// Optional. REMOTED CONTENT 2.0+ connectionManager redux.
        /// </summary>
        public string AllowedUse
        {
            get
            {
                return _allowedUse;
            }
            private set
            {
                if (_allowedUse != value) { _allowedUse = value; OnPropertyChanged("AllowedUse"); }
            }
        }

        /// <summary>
        /// Optional. REMOTED CONTENT 2.0+ connectionManager redux.
        /// </summary>
        private DateTime _validityStart;

        /// <summary>
        /// Optional. REMOTED CONTENT 2.0+ connectionManager redux.
        /// </summary>
        public DateTime ValidityStart
        {
            get
            {
                return _validityStart;
            }
            private set
            {
                // DateTime.MinValue stands for an absent validityStart. The same holds for
                // ValidityEnd.
                if (_validityStart != value) { _validityStart = value; OnPropertyChanged("ValidityStart"); }
            }
        }

        /// <summary>
        /// Optional. REMOTED CONTENT 2.0+ connectionManager redux.
        /// </summary>
        private DateTime _validityEnd;

        /// <summary>
        /// Optional. REMOTED CONTENT 2.0+ connectionManager redux.
        /// </summary>
        public DateTime ValidityEnd
        {
            get
            {
                return _validityEnd;
            }
            private set
            {
                if (_validityEnd != value) { _validityEnd = value; OnPropertyChanged("ValidityEnd"); }
            }
        }

        /// <summary>
        /// Optional. REMOTED CONTENT 2.0+ connectionManager redux.
        /// </summary>
        private string _remainingTime;

        /// <summary>
        /// Optional. REMOTED CONTENT 2.0+ connectionManager redux.
        /// </summary>
        public string RemainingTime
        {
            get
            {
                return _remainingTime;
            }
            private set
            {
                if (_remainingTime != value) { _remainingTime = value; OnPropertyChanged("RemainingTime"); }
            }
        }

        /// <summary>
        /// Optional. REMOTED CONTENT 2.0+ connectionManager redux.
        /// </summary>
        private uint _updateCount;

        /// <summary>
        /// Optional. REMOTED CONTENT 2.0+ connectionManager redux.
        /// </summary>
        public uint UpdateCount
        {
            get
            {
                return _updateCount;
            }
            private set
            {
                if (_updateCount != value) { _updateCount = value; OnPropertyChanged("UpdateCount"); }
            }
        }

        /// <summary>
        /// Optional. REMOTED CONTENT 2.0+ connectionManager redux.
        /// </summary>
        private string _usageInfo;

        /// <summary>
        /// Optional. REMOTED CONTENT 2.0+ connectionManager redux.
        /// </summary>
        public string UsageInfo
        {
            get
            {
                return _usageInfo;
            }
            private set
            {
                if (_usageInfo != value) { _usageInfo = value; OnPropertyChanged("UsageInfo"); }
            }
        }

        /// <summary>
        /// Optional. REMOTED CONTENT 2.0+ connectionManager redux.
        /// </summary>
        private Uri _rightsInfoURI;

        /// <summary>
        /// Optional. REMOTED CONTENT 2.0+ connectionManager redux.
        /// </summary>
        public Uri RightsInfoURI
        {
            get
            {
                return _rightsInfoURI;
            }
            private set
            {
                if (_rightsInfoURI != value) { _rightsInfoURI = value; OnPropertyChanged("RightsInfoURI"); }
            }
        }

        /// <summary>
        /// Optional. REMOTED CONTENT 2.0+ connectionManager redux.
        /// </summary>
        private Uri _contentInfoURI;

        /// <summary>
        /// Optional. REMOTED CONTENT 2.0+ connectionManager redux.
        /// </summary>
        public Uri ContentInfoURI
        {
            get
            {
                return _contentInfoURI;
            }
            private set
            {
                if (_contentInfoURI != value) { _contentInfoURI = value; OnPropertyChanged("ContentInfoURI"); }
            }
        }

        /// <summary>
        /// Optional. REMOTED CONTENT 2.0+ connectionManager redux.
        /// </summary>
        private string _recordQuality;

        /// <summary>
        /// Optional. REMOTED CONTENT 2.0+ connectionManager redux.
        /// </summary>
        public string RecordQuality
        {
            get
            {
                return _recordQuality;
            }
            private set
            {
                if (_recordQuality != value) { _recordQuality = value; OnPropertyChanged("RecordQuality"); }
            }
        }
        /// <summary>
        /// Optional. REMOTED CONTENT 2.0+ 
        /// connectionManager redux.
        /// </summary>
        private string _protection;

        /// <summary>
        /// Optional. REMOTED CONTENT 2.0+ 
        /// connectionManager redux.
        /// </summary>
        public string Protection
        {
            get
            {
                return _protection;
            }
            private set
            {
                if (_protection != value) { _protection = value; OnPropertyChanged("Protection"); }
            }
        }
        #endregion

        #region IsReadyForPlayback
        /// <summary>
        /// Flag to tell controllers whether or not this element is ready.
        /// (i.e This element is associated with a streaming connection in progress, 
        /// and does not support random access and parsing of media resource is 
        /// complete)
        /// </summary>
        public bool IsReadyForPlayback
        {
            get
            {
                // To be ready for playback we should have all the metadata we need.
                // At the moment probing streams is not supported and controllers need
                // to try and obtain the information they need from the streaming media.
                //
                // The protocolInfo is the least amount of info we need at the moment.
                return !string.IsNullOrEmpty(ProtocolInfo);
            }
        }
        #endregion

        #region Static Methods
        /// <summary>
        /// Parses a DLNA Resource element from an XElement node
        /// </summary>
        /// <param name="element">The element to parse.</param>
        /// <returns>A copied instance of the Resource Element.</returns>
        public static ResElement Parse(XElement element)
        {
            // Only the local name is checked, so a res element in any namespace is accepted.
            if (element.Name.LocalName != "res")
            {
                throw new InvalidOperationException("Element must be a res");
            }

            Uri uri;
            // All setters are private, so the Parse overloads are the only place where properties
            // are assigned.
            var resElement = new ResElement();

            // Attributes are visited in document order, and XML allows each name only once per
            // element, so every property is assigned at most once.
            var attributes = element.Attributes();

            foreach (var attribute in attributes)
            {
                var value = attribute.Value;

                // Empty attributes are skipped, so their properties keep their defaults: null for
                // strings and URIs, zero for numbers, TimeSpan.Zero for Duration and
                // DateTime.MinValue for the validity dates.
                if (string.IsNullOrEmpty(value))
                {
                    continue;
                }

                // Attributes with names not listed here are ignored.
                switch (attribute.Name.LocalName)
                {
                    case "importUri":
                        // TryCreate always assigns its out argument, null on failure. Reusing uri
                        // across cases therefore never carries an earlier URI into a later
                        // property; a malformed URI gives a null property.
                        Uri.TryCreate(value, UriKind.RelativeOrAbsolute, out uri);
                        resElement.ImportUri = uri;
                        break;
                    case "protocolInfo":
                        resElement.ProtocolInfo = value;
                        break;
                    case "size":
                        // Convert.ToUInt64 throws FormatException for non-numeric text and
                        // OverflowException for negative or too-large values. Either exception
                        // ends the whole parse, so no partial ResElement is returned.
                        resElement.Size = Convert.ToUInt64(value);
                        break;
                    case "duration":
                        // "0:03:25.500" is 3 minutes 25.5 seconds; see ParseDuration.
                        resElement.Duration = ParseDuration(value);
                        break;
                    case "bitrate":
                        // Convert.ToUInt32 throws OverflowException for values above 4294967295 or
                        // below zero, which also aborts the parse.
                        resElement.Bitrate = Convert.ToUInt32(value);
                        break;
                    case "sampleFrequency":
                        resElement.SampleFrequency = Convert.ToUInt32(value);
                        break;
                    case "bitsPerSample":
                        resElement.BitsPerSample = Convert.ToUInt32(value);
                        break;
                    case "nrAudioChannels":
                        resElement.NrAudioChannels = Convert.ToUInt32(value);
                        break;
                    case "resolution":
                        resElement.Resolution = value;
                        break;
                    case "colorDepth":
                        resElement.ColorDepth = Convert.ToUInt32(value);
                        break;
                    case "tspec":
                        resElement.Tspec = value;
                        break;
                    case "allowedUse":
                        resElement.AllowedUse = value;
                        break;
                    case "validityStart":
                        // DateTime.Parse uses the invariant culture (Gregorian years, whatever the
                        // current culture) and throws FormatException on text it cannot read. The
                        // Kind of the result depends on whether the text carries an offset.
                        resElement.ValidityStart = DateTime.Parse(value, CultureInfo.InvariantCulture);
                        break;
                    case "validityEnd":
                        resElement.ValidityEnd = DateTime.Parse(value, CultureInfo.InvariantCulture);
                        break;
                    case "remainingTime":
                        resElement.RemainingTime = value;
                        break;
                    case "updateCount":
                        resElement.UpdateCount = Convert.ToUInt32(value);
                        break;
                    case "usageInfo":
                        resElement.UsageInfo = value;
                        break;
                    case "rightsInfoURI":
                        Uri.TryCreate(value, UriKind.RelativeOrAbsolute, out uri);
                        resElement.RightsInfoURI = uri;
                        break;
                    case "contentInfoURI":
                        Uri.TryCreate(value, UriKind.RelativeOrAbsolute, out uri);
                        resElement.ContentInfoURI = uri;
                        break;
                    case "recordQuality":
                        resElement.RecordQuality = value;
                        break;
                    case "protection":
                        resElement.Protection = value;
                        break;
                }
            }

            // element.Value joins all descendant text of the element. If it does not form a valid
            // URI, TryCreate sets uri to null and Value becomes null.
            Uri.TryCreate(element.Value, UriKind.RelativeOrAbsolute, out uri);
            resElement.Value = uri;

            return resElement;
        }

        /// <summary>
        /// Parses a DLNA Resource element from an XmlReader.
        /// </summary>
        /// <param name="reader">The reader to parse.</param>
        /// <returns>A fully parsed instance of the ResElement.</returns>
        public static ResElement Parse(XmlReader reader)
        {
            // reader.Name is the qualified name, so a prefixed res element such as "x:res" throws
            // here even though the XElement overload would accept it.
            if (reader.Name != "res")
            {
                throw new InvalidOperationException("XmlReader is not positioned on a res Element");
            }

            // A res element with no attributes returns this instance with every property but
            // Value at its default.
            var resElement = new ResElement();

            // The attributes are read only when there is at least one; the element's text is read
            // into Value after this branch in either case.
            if (reader.MoveToFirstAttribute())
            {
                // Attributes are visited by index. MoveToAttribute(i) positions the reader
                // independently of the earlier MoveToFirstAttribute call, which serves only to
                // detect whether any attributes exist.
                for (int i = 0; i < reader.AttributeCount; i++)
                {
                    reader.MoveToAttribute(i);

                    var value = reader.Value;

                    if (string.IsNullOrEmpty(value))
                    {
                        continue;
                    }
                    Uri uri;
                    // reader.Name is the qualified name, including any prefix. A prefixed
                    // attribute therefore matches no case here, whereas the XElement overload
                    // compares local names.
                    switch (reader.Name)
                    {
                        case "importUri":
                            Uri.TryCreate(value, UriKind.RelativeOrAbsolute, out uri);
                            resElement.ImportUri = uri;
                            break;
                        case "protocolInfo":
                            resElement.ProtocolInfo = value;
                            break;
                        case "size":
                            resElement.Size = Convert.ToUInt64(value);
                            break;
                        case "duration":
                            resElement.Duration = ParseDuration(value);
                            break;
                        case "bitrate":
                            resElement.Bitrate = Convert.ToUInt32(value);
                            break;
                        case "sampleFrequency":
                            resElement.SampleFrequency = Convert.ToUInt32(value);
                            break;
                        case "bitsPerSample":
                            resElement.BitsPerSample = Convert.ToUInt32(value);
                            break;
                        case "nrAudioChannels":
                            resElement.NrAudioChannels = Convert.ToUInt32(value);
                            break;
                        case "resolution":
                            resElement.Resolution = value;
                            break;
                        case "colorDepth":
                            resElement.ColorDepth = Convert.ToUInt32(value);
                            break;
                        case "tspec":
                            resElement.Tspec = value;
                            break;
                        case "allowedUse":
                            resElement.AllowedUse = value;
                            break;
                        case "validityStart":
                            resElement.ValidityStart = DateTime.Parse(value, CultureInfo.InvariantCulture);
                            break;
                        case "validityEnd":
                            resElement.ValidityEnd = DateTime.Parse(value, CultureInfo.InvariantCulture);
                            break;
                        case "remainingTime":
                            resElement.RemainingTime = value;
                            break;
                        case "updateCount":
                            resElement.UpdateCount = Convert.ToUInt32(value);
                            break;
                        case "usageInfo":
                            resElement.UsageInfo = value;
                            break;
                        case "rightsInfoURI":
                            Uri.TryCreate(value, UriKind.RelativeOrAbsolute, out uri);
                            resElement.RightsInfoURI = uri;
                            break;
                        case "contentInfoURI":
                            Uri.TryCreate(value, UriKind.RelativeOrAbsolute, out uri);
                            resElement.ContentInfoURI = uri;
                            break;
                        case "recordQuality":
                            resElement.RecordQuality = value;
                            break;
                        case "protection":
                            resElement.Protection = value;
                            break;

                    }
                }
            }

            Uri valueUri;
            // The attribute loop leaves the reader on the last attribute, so it has to return
            // to the owning element before the content can be read.
            reader.MoveToElement();
            // ReadElementContentAsString needs the reader on an element node and leaves it
            // after the element's end tag. Callers must continue reading from there, not from
            // the res start tag.
            Uri.TryCreate(reader.ReadElementContentAsString(), UriKind.RelativeOrAbsolute, out valueUri);
            resElement.Value = valueUri;

            return resElement;
        }

        /// <summary>
        /// Reads a duration of the form H+:MM:SS[.F+]: the hours are read apart, as they may be 24
        /// or more, and TimeSpan.Parse reads the rest. The rational F0/F1 fraction form is not
        /// accepted and throws FormatException.
        /// </summary>
        private static TimeSpan ParseDuration(string value)
        {
            return TimeSpan.FromHours(int.Parse(value.Split(':')[0], CultureInfo.InvariantCulture))
                + TimeSpan.Parse("0" + value.Substring(value.IndexOf(':')), CultureInfo.InvariantCulture);
        }

        #endregion

        public override string ToString()
        {
            // MimeType may be null here. string.Format writes null arguments as empty text, so the
            // output then reads "MimeType: , Value: ...".
            return string.Format("MimeType: {0}, Value: {1}", MimeType, Value);
        }

#region INotifyPropertyChanged
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Names passed here must match the public property names exactly, or bindings on those
        /// properties will not refresh.
        /// </summary>
        protected void OnPropertyChanged(string name)
        {
          // The event is null when nothing is subscribed, so this check is what keeps an unbound
          // instance from throwing during parsing.
          if (this.PropertyChanged != null)
                this.PropertyChanged(this, new PropertyChangedEventArgs(name));
        }
#endregion
    }
}
