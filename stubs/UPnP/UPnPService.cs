// Stand-in: small working replacement of the OpenSource.UPnP library, for running and testing this project.
// Actions come from the service's SCPD; InvokeSync is a real SOAP call to the control URL.
namespace OpenSource.UPnP
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Linq;
    using System.Net;
    using System.Security;
    using System.Text;
    using System.Xml.Linq;

    public class UPnPService
    {
        private static readonly XNamespace ServiceNs = "urn:schemas-upnp-org:service-1-0";
        private static readonly XNamespace SoapNs = "http://schemas.xmlsoap.org/soap/envelope/";
        private static readonly XNamespace ControlNs = "urn:schemas-upnp-org:control-1-0";

        private readonly Dictionary<string, UPnPAction> actions = new Dictionary<string, UPnPAction>();

        internal UPnPService(string serviceURN, string serviceID, Uri controlURL)
        {
            this.ServiceURN = serviceURN;
            this.ServiceID = serviceID;
            this.ControlURL = controlURL;
        }

        internal string ServiceURN { get; private set; }

        internal string ServiceID { get; private set; }

        internal Uri ControlURL { get; private set; }

        /// <summary>
        /// Returns the action with the given name, or null when the service does not have it.
        /// </summary>
        public UPnPAction GetAction(string name)
        {
            UPnPAction action;
            this.actions.TryGetValue(name, out action);
            return action;
        }

        /// <summary>
        /// Calls the action on the device and fills the DataValue of the out arguments.
        /// Throws when the device answers with a SOAP fault or an HTTP error.
        /// </summary>
        public void InvokeSync(string actionName, UPnPArgument[] arguments)
        {
            StringBuilder body = new StringBuilder();
            body.Append("<?xml version=\"1.0\" encoding=\"utf-8\"?>");
            body.Append("<s:Envelope xmlns:s=\"http://schemas.xmlsoap.org/soap/envelope/\" s:encodingStyle=\"http://schemas.xmlsoap.org/soap/encoding/\"><s:Body>");
            body.AppendFormat("<u:{0} xmlns:u=\"{1}\">", actionName, this.ServiceURN);
            foreach (UPnPArgument argument in arguments)
            {
                if (argument.Direction == "in")
                {
                    body.AppendFormat("<{0}>{1}</{0}>", argument.Name, SecurityElement.Escape(ToText(argument.DataValue)));
                }
            }

            body.AppendFormat("</u:{0}></s:Body></s:Envelope>", actionName);

            HttpStatusCode status;
            string answer = HTTPMessage.PostSoap(this.ControlURL, this.ServiceURN + "#" + actionName, body.ToString(), out status);

            XDocument document;
            try
            {
                document = XDocument.Parse(answer);
            }
            catch (Exception ex)
            {
                throw new InvalidOperationException(string.Format(CultureInfo.InvariantCulture, "{0} failed: HTTP {1} {2}", actionName, (int)status, status), ex);
            }

            XElement fault = document.Descendants(SoapNs + "Fault").FirstOrDefault();
            if (fault != null || status != HttpStatusCode.OK)
            {
                XElement error = document.Descendants(ControlNs + "UPnPError").FirstOrDefault();
                string message = error != null
                    ? string.Format(CultureInfo.InvariantCulture, "{0} failed: UPnP error {1} {2}", actionName, (string)error.Element(ControlNs + "errorCode"), (string)error.Element(ControlNs + "errorDescription"))
                    : string.Format(CultureInfo.InvariantCulture, "{0} failed: HTTP {1} {2}", actionName, (int)status, status);
                throw new InvalidOperationException(message);
            }

            XElement response = document.Descendants().FirstOrDefault(e => e.Name.LocalName == actionName + "Response");
            if (response == null)
            {
                throw new InvalidOperationException(actionName + " failed: the answer has no " + actionName + "Response");
            }

            foreach (UPnPArgument argument in arguments)
            {
                if (argument.Direction == "out")
                {
                    XElement value = response.Elements().FirstOrDefault(e => e.Name.LocalName == argument.Name);
                    argument.DataValue = value == null ? null : FromText(value.Value, argument.DataType);
                }
            }
        }

        /// <summary>
        /// Reads the actions and arguments from the service description (SCPD).
        /// </summary>
        internal void LoadDescription(XDocument scpd)
        {
            Dictionary<string, string> dataTypes = new Dictionary<string, string>();
            foreach (XElement variable in scpd.Descendants(ServiceNs + "stateVariable"))
            {
                dataTypes[((string)variable.Element(ServiceNs + "name") ?? string.Empty).Trim()] = ((string)variable.Element(ServiceNs + "dataType") ?? "string").Trim();
            }

            foreach (XElement action in scpd.Descendants(ServiceNs + "action"))
            {
                List<UPnPArgument> arguments = new List<UPnPArgument>();
                foreach (XElement argument in action.Descendants(ServiceNs + "argument"))
                {
                    string related = ((string)argument.Element(ServiceNs + "relatedStateVariable") ?? string.Empty).Trim();
                    string dataType;
                    if (!dataTypes.TryGetValue(related, out dataType))
                    {
                        dataType = "string";
                    }

                    arguments.Add(new UPnPArgument(
                        ((string)argument.Element(ServiceNs + "name") ?? string.Empty).Trim(),
                        ((string)argument.Element(ServiceNs + "direction") ?? "in").Trim().ToLowerInvariant(),
                        dataType));
                }

                string name = ((string)action.Element(ServiceNs + "name") ?? string.Empty).Trim();
                this.actions[name] = new UPnPAction(name, arguments.ToArray());
            }
        }

        private static string ToText(object value)
        {
            if (value == null)
            {
                return string.Empty;
            }

            if (value is bool)
            {
                return (bool)value ? "1" : "0";
            }

            return Convert.ToString(value, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Only ui4 and i4 become numbers here; every other UPnP data type, boolean included, comes
        /// back as the raw string, whereas the OpenSource.UPnP library converts out arguments to
        /// values of the state variable's type.
        /// </summary>
        private static object FromText(string text, string dataType)
        {
            switch (dataType)
            {
                case "ui4":
                    return uint.Parse(text.Trim(), CultureInfo.InvariantCulture);
                case "i4":
                    return int.Parse(text.Trim(), CultureInfo.InvariantCulture);
                default:
                    return text;
            }
        }
    }
}
