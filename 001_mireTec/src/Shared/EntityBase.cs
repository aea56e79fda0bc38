/*
 * Serves as a self-typed base, as in class Msg : EntityBase<Msg>: one XmlSerializer per T is built
 * on first use and shared by SaveToFile and Deserialize, while subclasses raise PropertyChanged
 * through OnPropertyChanged.
 */
namespace mireTec.Shared
{
    using System.ComponentModel;
    using System.IO;
    using System.Xml.Serialization;

    /// <summary>
    /// Base of the XML message classes: change notification, and reading and writing the
    /// message as XML with XmlSerializer.
    /// </summary>
    public class EntityBase<T> : INotifyPropertyChanged
    {
        private static XmlSerializer _serializer;

        public event PropertyChangedEventHandler PropertyChanged;

        private static XmlSerializer Serializer
        {
            // Built the first time it is needed; later calls reuse the same instance for this T.
            get { return _serializer ?? (_serializer = new XmlSerializer(typeof(T))); }
        }

        protected virtual void OnPropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler handler = PropertyChanged;

            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        public virtual void SaveToFile(string fileName)
        {
            FileInfo file = new FileInfo(fileName);

            if (!file.Directory.Exists)
            {
                file.Directory.Create();
            }

            // false overwrites any existing file rather than appending; the folder is created
            // first because StreamWriter fails when it is missing.
            using (StreamWriter writer = new StreamWriter(file.FullName, false))
            {
                Serializer.Serialize(writer, this);
            }
        }

        public static T Deserialize(string xml)
        {
            using (StringReader reader = new StringReader(xml))
            {
                return (T)Serializer.Deserialize(reader);
            }
        }
    }
}
