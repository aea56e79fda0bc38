namespace mireTec.DLNA.MediaReceiver.Models
{
    using System;
    using System.ComponentModel;
    using System.Xml;
    using System.Xml.Linq;

    /// <summary>
    /// The DeviceDescription Element
    /// </summary>
    public class DescElement: INotifyPropertyChanged
    {
        private string _value;
        private string _id;
        private string _type;
        private Uri _nameSpace;

        /// <summary>
        /// Gets the Value of the property
        /// </summary>
        public string Value
        {
            get { return _value;}
            private set
            {
                if (_value != value)
                {
                    _value = value;
                    OnPropertyChanged("Value");
                }
            }
        }

        /// <summary>
        /// Gets the Id of the Property
        /// </summary>
        public string Id
        {
            get { return _id; }
            private set
            {
                if (_id != value)
                {
                    _id = value;
                    OnPropertyChanged("Id");
                }
            }
        }

        /// <summary>
        /// Gets the Type of the Property
        /// </summary>
        public string Type
        {
            get { return _type; }
            private set
            {
                if (_type != value)
                {
                    _type = value;
                    OnPropertyChanged("Type");
                }
            }
        }

        /// <summary>
        /// Gets the NameSpace to use with the Type.NameSpace should be a URI
        /// </summary>
        public Uri NameSpace
        {
            get { return _nameSpace; }
            private set
            {
                // Uri's == compares values, so assigning an equal URI from a new instance raises
                // no event.
                if (_nameSpace != value)
                {
                    _nameSpace = value;
                    OnPropertyChanged("NameSpace");
                }
            }
        }

        internal static DescElement Parse(XElement element)
        {
            // Only the local name is checked, so a desc element in any XML namespace is accepted.
            if (element.Name.LocalName != "desc")
            {
                throw new InvalidOperationException("Element must be a desc");
            }

            // Properties are set on a fresh instance, so no handler can see the change events
            // raised while parsing.
            var desc = new DescElement();

            foreach (var att in element.Attributes()) 
            {
                var value = att.Value;
                if (String.IsNullOrEmpty(value)) { continue; }
                // Matching by LocalName ignores any attribute prefix; unknown attributes are
                // skipped.
                switch (att.Name.LocalName) 
                {
                    case "id":
                        desc.Id = value;
                        break;
                    case "type":
                        desc.Type = value;
                        break;
                    case "nameSpace":
                        Uri nameSpace;
                        // When TryCreate fails, nameSpace is null, so NameSpace stays null;
                        // relative strings are accepted.
                        Uri.TryCreate(value, UriKind.RelativeOrAbsolute, out nameSpace);
                        desc.NameSpace = nameSpace;
                        break;
                }
            }

            // XElement.Value joins the text of all descendant nodes.
            desc.Value = element.Value;

            return desc;
        }

        internal static DescElement Parse(XmlReader reader)
        {
            // This compares the qualified name, so a prefixed element such as "x:desc" is
            // rejected.
            if (reader.Name != "desc")
            {
                throw new InvalidOperationException("XmlReader is not positioned on a desc Element");
            }

            var desc = new DescElement();
            if (reader.MoveToFirstAttribute()) 
            {
                do 
                {
                    // Inside do-while, continue jumps to the loop condition, so the reader still
                    // advances; an empty value leaves its property null.
                    if (String.IsNullOrEmpty(reader.Value)) { continue; }
                    // reader.Name is qualified, so "x:id" is ignored here, unlike in the XElement
                    // overload.
                    switch (reader.Name) 
                    {
                        case "id":
                            desc.Id = reader.Value;
                            break;
                        case "type":
                            desc.Type = reader.Value;
                            break;
                        case "nameSpace":
                            Uri nameSpace;
                            Uri.TryCreate(reader.Value, UriKind.RelativeOrAbsolute, out nameSpace);
                            desc.NameSpace = nameSpace;
                            break;
                    }
                } while (reader.MoveToNextAttribute());
            }

            // This moves the reader from the last attribute back onto the desc element, where
            // the caller positioned it. As in the XElement overload, Value joins the text of all
            // descendant nodes; reading the element leaves the reader past its end tag.
            reader.MoveToElement();
            desc.Value = ((XElement)XNode.ReadFrom(reader)).Value;

            return desc;
        }

        public override string ToString()
        {
            return String.Format("Value: {0}, Type: {1}", this.Value, this.Type);
        }

        /// <summary>
        /// Occurs when a property value changes.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raises the PropertyChanged Event
        /// </summary>
        /// <param name="name">Name of the Property that is Changed</param>
        protected void OnPropertyChanged(string name)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(name));
        }
    }
}
