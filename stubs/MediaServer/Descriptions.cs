// Stand-in DLNA media server on 127.0.0.1, for running and testing this project.
// The device description and the service descriptions (SCPD) of ContentDirectory:1 and ConnectionManager:1.
namespace MediaServer
{
    using System;
    using System.Linq;
    using System.Security.Cryptography;
    using System.Text;
    using System.Xml.Linq;

    internal class Descriptions
    {
        public const string ContentDirectoryType = "urn:schemas-upnp-org:service:ContentDirectory:1";

        public const string ConnectionManagerType = "urn:schemas-upnp-org:service:ConnectionManager:1";

        private static readonly XNamespace DeviceNs = "urn:schemas-upnp-org:device-1-0";

        private static readonly XNamespace ServiceNs = "urn:schemas-upnp-org:service-1-0";

        private readonly string friendlyName;

        private readonly string udn;

        public Descriptions(string friendlyName, string folder)
        {
            this.friendlyName = friendlyName;
            using (MD5 md5 = MD5.Create())
            {
                // The UDN comes from the friendly name and folder alone. Each run that serves the
                // same folder under the same name therefore announces the same device.
                this.udn = "uuid:" + new Guid(md5.ComputeHash(Encoding.UTF8.GetBytes(friendlyName + "|" + folder)));
            }
        }

        public XDocument Device()
        {
            return new XDocument(
                new XDeclaration("1.0", "utf-8", null),
                new XElement(
                    DeviceNs + "root",
                    new XElement(DeviceNs + "specVersion", new XElement(DeviceNs + "major", 1), new XElement(DeviceNs + "minor", 0)),
                    new XElement(
                        DeviceNs + "device",
                        new XElement(DeviceNs + "deviceType", "urn:schemas-upnp-org:device:MediaServer:1"),
                        new XElement(DeviceNs + "friendlyName", this.friendlyName),
                        new XElement(DeviceNs + "manufacturer", "Stand-in"),
                        new XElement(DeviceNs + "modelName", "Stand-in Media Server"),
                        new XElement(DeviceNs + "modelNumber", "1"),
                        new XElement(DeviceNs + "UDN", this.udn),
                        new XElement(
                            DeviceNs + "iconList",
                            new XElement(
                                DeviceNs + "icon",
                                new XElement(DeviceNs + "mimetype", "image/png"),
                                new XElement(DeviceNs + "width", 32),
                                new XElement(DeviceNs + "height", 32),
                                new XElement(DeviceNs + "depth", 24),
                                new XElement(DeviceNs + "url", "/icon.png"))),
                        new XElement(
                            DeviceNs + "serviceList",
                            Service(ContentDirectoryType, "ContentDirectory"),
                            Service(ConnectionManagerType, "ConnectionManager")))));
        }

        public static XDocument ContentDirectoryScpd()
        {
            return Scpd(
                new[]
                {
                    new[] { "Browse", "in ObjectID A_ARG_TYPE_ObjectID", "in BrowseFlag A_ARG_TYPE_BrowseFlag", "in Filter A_ARG_TYPE_Filter", "in StartingIndex A_ARG_TYPE_Index", "in RequestedCount A_ARG_TYPE_Count", "in SortCriteria A_ARG_TYPE_SortCriteria", "out Result A_ARG_TYPE_Result", "out NumberReturned A_ARG_TYPE_Count", "out TotalMatches A_ARG_TYPE_Count", "out UpdateID A_ARG_TYPE_UpdateID" },
                    new[] { "GetSearchCapabilities", "out SearchCaps SearchCapabilities" },
                    new[] { "GetSortCapabilities", "out SortCaps SortCapabilities" },
                    new[] { "GetSystemUpdateID", "out Id SystemUpdateID" },
                },
                new[]
                {
                    "A_ARG_TYPE_ObjectID string", "A_ARG_TYPE_BrowseFlag string BrowseMetadata BrowseDirectChildren", "A_ARG_TYPE_Filter string",
                    "A_ARG_TYPE_Index ui4", "A_ARG_TYPE_Count ui4", "A_ARG_TYPE_SortCriteria string", "A_ARG_TYPE_Result string",
                    "A_ARG_TYPE_UpdateID ui4", "SearchCapabilities string", "SortCapabilities string", "!SystemUpdateID ui4",
                });
        }

        public static XDocument ConnectionManagerScpd()
        {
            return Scpd(
                new[]
                {
                    new[] { "GetProtocolInfo", "out Source SourceProtocolInfo", "out Sink SinkProtocolInfo" },
                    new[] { "GetCurrentConnectionIDs", "out ConnectionIDs CurrentConnectionIDs" },
                    new[] { "GetCurrentConnectionInfo", "in ConnectionID A_ARG_TYPE_ConnectionID", "out RcsID A_ARG_TYPE_RcsID", "out AVTransportID A_ARG_TYPE_AVTransportID", "out ProtocolInfo A_ARG_TYPE_ProtocolInfo", "out PeerConnectionManager A_ARG_TYPE_ConnectionManager", "out PeerConnectionID A_ARG_TYPE_ConnectionID", "out Direction A_ARG_TYPE_Direction", "out Status A_ARG_TYPE_ConnectionStatus" },
                    new[] { "ConnectionComplete", "in ConnectionID A_ARG_TYPE_ConnectionID" },
                },
                new[]
                {
                    "!SourceProtocolInfo string", "!SinkProtocolInfo string", "!CurrentConnectionIDs string",
                    "A_ARG_TYPE_ConnectionStatus string OK ContentFormatMismatch InsufficientBandwidth UnreliableChannel Unknown",
                    "A_ARG_TYPE_ConnectionManager string", "A_ARG_TYPE_Direction string Input Output", "A_ARG_TYPE_ProtocolInfo string",
                    "A_ARG_TYPE_ConnectionID i4", "A_ARG_TYPE_AVTransportID i4", "A_ARG_TYPE_RcsID i4",
                });
        }

        private static XElement Service(string serviceType, string name)
        {
            return new XElement(
                DeviceNs + "service",
                new XElement(DeviceNs + "serviceType", serviceType),
                new XElement(DeviceNs + "serviceId", "urn:upnp-org:serviceId:" + name),
                new XElement(DeviceNs + "SCPDURL", "/" + name + ".xml"),
                new XElement(DeviceNs + "controlURL", "/" + name + "/control"),
                new XElement(DeviceNs + "eventSubURL", "/" + name + "/event"));
        }

        /// <summary>
        /// Builds an SCPD. Each action is its name followed by "direction name relatedStateVariable";
        /// each state variable is "name dataType [allowed values...]", with a leading "!" when it is evented.
        /// </summary>
        private static XDocument Scpd(string[][] actions, string[] variables)
        {
            return new XDocument(
                new XDeclaration("1.0", "utf-8", null),
                new XElement(
                    ServiceNs + "scpd",
                    new XElement(ServiceNs + "specVersion", new XElement(ServiceNs + "major", 1), new XElement(ServiceNs + "minor", 0)),
                    new XElement(
                        ServiceNs + "actionList",
                        actions.Select(action => new XElement(
                            ServiceNs + "action",
                            new XElement(ServiceNs + "name", action[0]),
                            new XElement(
                                ServiceNs + "argumentList",
                                action.Skip(1).Select(a => a.Split(' ')).Select(a => new XElement(
                                    ServiceNs + "argument",
                                    new XElement(ServiceNs + "name", a[1]),
                                    new XElement(ServiceNs + "direction", a[0]),
                                    new XElement(ServiceNs + "relatedStateVariable", a[2]))))))),
                    new XElement(
                        ServiceNs + "serviceStateTable",
                        variables.Select(v => v.Split(' ')).Select(v => new XElement(
                            ServiceNs + "stateVariable",
                            new XAttribute("sendEvents", v[0].StartsWith("!", StringComparison.Ordinal) ? "yes" : "no"),
                            new XElement(ServiceNs + "name", v[0].TrimStart('!')),
                            new XElement(ServiceNs + "dataType", v[1]),
                            v.Length > 2 ? new XElement(ServiceNs + "allowedValueList", v.Skip(2).Select(x => new XElement(ServiceNs + "allowedValue", x))) : null)))));
        }
    }
}
