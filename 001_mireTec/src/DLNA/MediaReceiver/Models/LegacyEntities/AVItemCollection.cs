using System.Collections;
using System.Collections.Generic;
using System.Xml.Linq;
using OpenSource.UPnP;

namespace mireTec.DLNA.MediaReceiver.Models.LegacyEntities
{
    /// <summary>
    /// A container (folder) of a media server. Its children are browsed from the device the first
    /// time they are counted or enumerated, and each gets its Path below this one's.
    /// </summary>
    public class AVItemCollection : AVItemBase, IEnumerable<AVItemBase>
    {
        private List<AVItemBase> _children;

        public override bool IsCollection
        {
            get { return true; }
        }

        public override bool IsDevice
        {
            get { return false; }
        }

        public int Count
        {
            get { return Children.Count; }
        }

        private List<AVItemBase> Children
        {
            get
            {
                if (_children == null)
                {
                    List<AVItemBase> children = new List<AVItemBase>();
                    string didl = MediaServerModel.GetInstance().Actions.ContentDirectory.Browse(Id, Device);

                    // An empty reply (Browse failed, or nothing there) leaves no children.
                    if (!string.IsNullOrEmpty(didl))
                    {
                        DIDL.Parse(didl, Device, (sender, e) => children.Add(e.ItemCollection), (sender, e) => children.Add(e.Item));
                    }

                    foreach (AVItemBase child in children)
                    {
                        child.Path = Path + System.IO.Path.DirectorySeparatorChar + child.Title;
                    }

                    _children = children;
                }

                return _children;
            }
        }

        /// <summary>
        /// Reads a DIDL-Lite container element of the given device.
        /// </summary>
        public static AVItemCollection Parse(XElement element, UPnPDevice device)
        {
            AVItemCollection collection = new AVItemCollection { Device = device };

            foreach (XAttribute attribute in element.Attributes())
            {
                collection.ParseAttribute(attribute.Name.LocalName, attribute.Value);
            }

            foreach (XElement child in element.Elements())
            {
                collection.ParseElement(child);
            }

            return collection;
        }

        public IEnumerator<AVItemBase> GetEnumerator()
        {
            return Children.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
