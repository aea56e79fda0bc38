namespace mireTec.Shared.Conversion.Messages {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.1")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://tempuri.org/ConversionResponse.xsd")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://tempuri.org/ConversionResponse.xsd", IsNullable=false)]
    [global::System.Runtime.Serialization.DataContractAttribute(Name="ConversionResponse", Namespace="http://tempuri.org/ConversionResponse.xsd")]
    public class ConversionResponse: EntityBase<ConversionResponse> {
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Never)]
        private System.Collections.Generic.List<ConversionResponseResponse> itemsField;
        
        [global::System.Xml.Serialization.XmlElementAttribute("Response")]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public System.Collections.Generic.List<ConversionResponseResponse> Items {
            get {
                if ((this.itemsField == null)) {
                    this.itemsField = new System.Collections.Generic.List<ConversionResponseResponse>();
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
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://tempuri.org/ConversionResponse.xsd")]
    [global::System.Runtime.Serialization.DataContractAttribute(Name="ConversionResponseResponse", Namespace="http://tempuri.org/ConversionResponse.xsd")]
    public class ConversionResponseResponse: EntityBase<ConversionResponseResponse> {
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Never)]
        private string messageField;
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Never)]
        private string errorMessageField;
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Never)]
        private bool successfulField;
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Never)]
        private bool successfulFieldSpecified;
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string message {
            get {
                return this.messageField;
            }
            set {
                if ((this.messageField != null)) {
                    if ((this.messageField.Equals(value) != true)) {
                        this.messageField = value;
                        this.OnPropertyChanged("message");
                    }
                }
                else {
                    this.messageField = value;
                    this.OnPropertyChanged("message");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string errorMessage {
            get {
                return this.errorMessageField;
            }
            set {
                if ((this.errorMessageField != null)) {
                    if ((this.errorMessageField.Equals(value) != true)) {
                        this.errorMessageField = value;
                        this.OnPropertyChanged("errorMessage");
                    }
                }
                else {
                    this.errorMessageField = value;
                    this.OnPropertyChanged("errorMessage");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public bool successful {
            get {
                return this.successfulField;
            }
            set {
                if ((this.successfulField.Equals(value) != true)) {
                    this.successfulField = value;
                    this.OnPropertyChanged("successful");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool successfulSpecified {
            get {
                return this.successfulFieldSpecified;
            }
            set {
                if ((this.successfulFieldSpecified.Equals(value) != true)) {
                    this.successfulFieldSpecified = value;
                    this.OnPropertyChanged("successfulSpecified");
                }
            }
        }
    }
}
