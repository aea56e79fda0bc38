namespace mireTec.Shared.Conversion.Messages {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.1")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://tempuri.org/ConversionRequest.xsd")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://tempuri.org/ConversionRequest.xsd", IsNullable=false)]
    [global::System.Runtime.Serialization.DataContractAttribute(Name="ConversionRequest", Namespace="http://tempuri.org/ConversionRequest.xsd")]
    public class ConversionRequest: EntityBase<ConversionRequest> {
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Never)]
        private System.Collections.Generic.List<object> itemsField;
        
        [global::System.Xml.Serialization.XmlElementAttribute("ConvertTo", typeof(ConversionRequestConvertTo))]
        [global::System.Xml.Serialization.XmlElementAttribute("System", typeof(ConversionRequestSystem))]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public System.Collections.Generic.List<object> Items {
            get {
                if ((this.itemsField == null)) {
                    this.itemsField = new System.Collections.Generic.List<object>();
                }
                return this.itemsField;
            }
            set {
                if ((this.itemsField != null)) {
                    if ((this.itemsField.Equals(value) != true)) {
                        this.itemsField = value;
                        this.OnPropertyChanged("Items");
                    }
                }
                else {
                    this.itemsField = value;
                    this.OnPropertyChanged("Items");
                }
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.1")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://tempuri.org/ConversionRequest.xsd")]
    [global::System.Runtime.Serialization.DataContractAttribute(Name="ConversionRequestConvertTo", Namespace="http://tempuri.org/ConversionRequest.xsd")]
    public class ConversionRequestConvertTo: EntityBase<ConversionRequestConvertTo> {
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Never)]
        private string fileIdentifierField;
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Never)]
        private string typeField;
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Never)]
        private string sourceField;
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Never)]
        private string outputPathField;
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Never)]
        private bool isUrlField;
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Never)]
        private bool isUrlFieldSpecified;
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Never)]
        private long contentLengthField;
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Never)]
        private bool contentLengthFieldSpecified;
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Never)]
        private string contentTitleField;
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Never)]
        private string contentDurationField;
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Never)]
        private string contentDescriptionField;
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string fileIdentifier {
            get {
                return this.fileIdentifierField;
            }
            set {
                if ((this.fileIdentifierField != null)) {
                    if ((this.fileIdentifierField.Equals(value) != true)) {
                        this.fileIdentifierField = value;
                        this.OnPropertyChanged("fileIdentifier");
                    }
                }
                else {
                    this.fileIdentifierField = value;
                    this.OnPropertyChanged("fileIdentifier");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string type {
            get {
                return this.typeField;
            }
            set {
                if ((this.typeField != null)) {
                    if ((this.typeField.Equals(value) != true)) {
                        this.typeField = value;
                        this.OnPropertyChanged("type");
                    }
                }
                else {
                    this.typeField = value;
                    this.OnPropertyChanged("type");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string source {
            get {
                return this.sourceField;
            }
            set {
                if ((this.sourceField != null)) {
                    if ((this.sourceField.Equals(value) != true)) {
                        this.sourceField = value;
                        this.OnPropertyChanged("source");
                    }
                }
                else {
                    this.sourceField = value;
                    this.OnPropertyChanged("source");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string outputPath {
            get {
                return this.outputPathField;
            }
            set {
                if ((this.outputPathField != null)) {
                    if ((this.outputPathField.Equals(value) != true)) {
                        this.outputPathField = value;
                        this.OnPropertyChanged("outputPath");
                    }
                }
                else {
                    this.outputPathField = value;
                    this.OnPropertyChanged("outputPath");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public bool isUrl {
            get {
                return this.isUrlField;
            }
            set {
                if ((this.isUrlField.Equals(value) != true)) {
                    this.isUrlField = value;
                    this.OnPropertyChanged("isUrl");
                }
            }
        }
        
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public bool isUrlSpecified {
            get {
                return this.isUrlFieldSpecified;
            }
            set {
                if ((this.isUrlFieldSpecified.Equals(value) != true)) {
                    this.isUrlFieldSpecified = value;
                    this.OnPropertyChanged("isUrlSpecified");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public long contentLength {
            get {
                return this.contentLengthField;
            }
            set {
                if ((this.contentLengthField.Equals(value) != true)) {
                    this.contentLengthField = value;
                    this.OnPropertyChanged("contentLength");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool contentLengthSpecified {
            get {
                return this.contentLengthFieldSpecified;
            }
            set {
                if ((this.contentLengthFieldSpecified.Equals(value) != true)) {
                    this.contentLengthFieldSpecified = value;
                    this.OnPropertyChanged("contentLengthSpecified");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string contentTitle {
            get {
                return this.contentTitleField;
            }
            set {
                if ((this.contentTitleField != null)) {
                    if ((this.contentTitleField.Equals(value) != true)) {
                        this.contentTitleField = value;
                        this.OnPropertyChanged("contentTitle");
                    }
                }
                else {
                    this.contentTitleField = value;
                    this.OnPropertyChanged("contentTitle");
                }
            }
        }
        
        [global::System.Xml.Serialization.XmlElementAttribute(DataType="duration")]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string contentDuration {
            get {
                return this.contentDurationField;
            }
            set {
                if ((this.contentDurationField != null)) {
                    if ((this.contentDurationField.Equals(value) != true)) {
                        this.contentDurationField = value;
                        this.OnPropertyChanged("contentDuration");
                    }
                }
                else {
                    this.contentDurationField = value;
                    this.OnPropertyChanged("contentDuration");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string contentDescription {
            get {
                return this.contentDescriptionField;
            }
            set {
                if ((this.contentDescriptionField != null)) {
                    if ((this.contentDescriptionField.Equals(value) != true)) {
                        this.contentDescriptionField = value;
                        this.OnPropertyChanged("contentDescription");
                    }
                }
                else {
                    this.contentDescriptionField = value;
                    this.OnPropertyChanged("contentDescription");
                }
            }
        }
    }
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.1")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://tempuri.org/ConversionRequest.xsd")]
    [global::System.Runtime.Serialization.DataContractAttribute(Name="ConversionRequestSystem", Namespace="http://tempuri.org/ConversionRequest.xsd")]
    public class ConversionRequestSystem: EntityBase<ConversionRequestSystem> {
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Never)]
        private bool shutdownField;
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Never)]
        private bool shutdownFieldSpecified;
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public bool shutdown {
            get {
                return this.shutdownField;
            }
            set {
                if ((this.shutdownField.Equals(value) != true)) {
                    this.shutdownField = value;
                    this.OnPropertyChanged("shutdown");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool shutdownSpecified {
            get {
                return this.shutdownFieldSpecified;
            }
            set {
                if ((this.shutdownFieldSpecified.Equals(value) != true)) {
                    this.shutdownFieldSpecified = value;
                    this.OnPropertyChanged("shutdownSpecified");
                }
            }
        }
    }
}
