using System;
using System.Xml.Linq;
using OpenSource.UPnP;
using mireTec.DLNA.MediaReceiver.Models.EventArgs;
using mireTec.DLNA.MediaReceiver.Models.LegacyEntities;

namespace mireTec.DLNA.MediaReceiver.Models
{
    /// <summary>
    /// Reads DIDL-Lite listings, the Result of a ContentDirectory Browse.
    /// </summary>
    public class DIDL
    {
        /// <summary>
        /// Gets a new placeholder item for a listing with nothing in it.
        /// </summary>
        public static AVItem NoItems
        {
            get { return new AVItem { Title = "No items" }; }
        }

        /// <summary>
        /// Parses the listing and reports each container and item in document order, with the device
        /// as sender; other elements (desc) are skipped. Malformed XML throws.
        /// </summary>
        public static void Parse(string didl, UPnPDevice device, EventHandler<ParsedAVItemCollectionEventArgs> onContainer, EventHandler<ParsedAVItemEventArgs> onItem)
        {
            XElement root = XDocument.Parse(didl).Root;

            foreach (XElement element in root.Elements())
            {
                switch (element.Name.LocalName)
                {
                    case "container":
                        onContainer(device, new ParsedAVItemCollectionEventArgs(AVItemCollection.Parse(element, device)));
                        break;

                    case "item":
                        onItem(device, new ParsedAVItemEventArgs(AVItem.Parse(element, device)));
                        break;
                }
            }
        }
    }
}
