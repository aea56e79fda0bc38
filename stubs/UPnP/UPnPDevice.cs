// Stand-in: small working replacement of the OpenSource.UPnP library, for running and testing this project.
// A device is built from its description document (HTTP GET) and the SCPD of each of its services.
namespace OpenSource.UPnP
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.IO;
    using System.Xml.Linq;

    public class UPnPDevice
    {
        private static readonly XNamespace DeviceNs = "urn:schemas-upnp-org:device-1-0";

        private readonly List<UPnPService> services = new List<UPnPService>();

        private Uri iconURL;

        private Image icon;

        private bool iconLoaded;

        private UPnPDevice()
        {
        }

        public string FriendlyName { get; private set; }

        /// <summary>
        /// Gets the device type, for example urn:schemas-upnp-org:device:MediaServer:1.
        /// </summary>
        public string DeviceURN { get; private set; }

        /// <summary>
        /// Gets the UDN without its "uuid:" prefix.
        /// </summary>
        public string UniqueDeviceName { get; private set; }

        public string ModelName { get; private set; }

        /// <summary>
        /// Gets the first icon of the device's icon list (fetched on first use), or null.
        /// </summary>
        public Image Icon
        {
            get
            {
                lock (this.services)
                {
                    if (!this.iconLoaded)
                    {
                        this.iconLoaded = true;
                        if (this.iconURL != null)
                        {
                            try
                            {
                                this.icon = Image.FromStream(new MemoryStream(HTTPMessage.GetBytes(this.iconURL)));
                            }
                            catch (Exception ex)
                            {
                                System.Diagnostics.Trace.WriteLine("UPnP: icon " + this.iconURL + ": " + ex.Message);
                            }
                        }
                    }

                    return this.icon;
                }
            }
        }

        /// <summary>
        /// Returns the first service whose type or ID contains the given name
        /// (for example "ContentDirectory"), or null.
        /// </summary>
        public UPnPService GetService(string name)
        {
            foreach (UPnPService service in this.services)
            {
                if ((service.ServiceURN != null && service.ServiceURN.Contains(name)) || (service.ServiceID != null && service.ServiceID.Contains(name)))
                {
                    return service;
                }
            }

            return null;
        }

        public override bool Equals(object obj)
        {
            UPnPDevice other = obj as UPnPDevice;
            return other != null && string.Equals(this.UniqueDeviceName, other.UniqueDeviceName, StringComparison.OrdinalIgnoreCase);
        }

        public override int GetHashCode()
        {
            return this.UniqueDeviceName == null ? 0 : this.UniqueDeviceName.ToLowerInvariant().GetHashCode();
        }

        /// <summary>
        /// Fetches the description at the location and the SCPD of each service.
        /// </summary>
        internal static UPnPDevice Load(Uri location)
        {
            XDocument description = XDocument.Parse(HTTPMessage.GetString(location));
            XElement root = description.Root;
            Uri baseURL = location;
            string urlBase = (string)root.Element(DeviceNs + "URLBase");
            if (!string.IsNullOrWhiteSpace(urlBase))
            {
                baseURL = new Uri(urlBase.Trim());
            }

            // Only this root device element is read. The UPnP device description can nest embedded
            // devices, with their own services, in a deviceList, and this stub reads none of them.
            XElement element = root.Element(DeviceNs + "device");
            if (element == null)
            {
                throw new InvalidDataException("No device element in " + location);
            }

            UPnPDevice device = new UPnPDevice();
            device.FriendlyName = Text(element, "friendlyName");
            device.DeviceURN = Text(element, "deviceType");
            device.ModelName = Text(element, "modelName");
            string udn = Text(element, "UDN");
            device.UniqueDeviceName = udn.StartsWith("uuid:", StringComparison.OrdinalIgnoreCase) ? udn.Substring(5) : udn;

            XElement iconList = element.Element(DeviceNs + "iconList");
            if (iconList != null)
            {
                foreach (XElement icon in iconList.Elements(DeviceNs + "icon"))
                {
                    string url = Text(icon, "url");
                    if (url.Length > 0)
                    {
                        device.iconURL = new Uri(baseURL, url);
                        break;
                    }
                }
            }

            XElement serviceList = element.Element(DeviceNs + "serviceList");
            if (serviceList != null)
            {
                foreach (XElement serviceElement in serviceList.Elements(DeviceNs + "service"))
                {
                    UPnPService service = new UPnPService(
                        Text(serviceElement, "serviceType"),
                        Text(serviceElement, "serviceId"),
                        new Uri(baseURL, Text(serviceElement, "controlURL")));
                    service.LoadDescription(XDocument.Parse(HTTPMessage.GetString(new Uri(baseURL, Text(serviceElement, "SCPDURL")))));
                    device.services.Add(service);
                }
            }

            return device;
        }

        private static string Text(XElement parent, string name)
        {
            return ((string)parent.Element(DeviceNs + name) ?? string.Empty).Trim();
        }
    }
}
