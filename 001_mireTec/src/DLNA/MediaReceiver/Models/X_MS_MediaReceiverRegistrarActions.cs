using System;
using System.Globalization;
using OpenSource.UPnP;

using mireTec.Shared;
using mireTec.DLNA.MediaReceiver.Models.Interfaces;

namespace mireTec.DLNA.MediaReceiver.Models
{
    /// <summary>
    /// Hold all the UPnP Service Actions for the X_MS_MediaReceiverRegistrar service.
    /// </summary>
    internal class X_MS_MediaReceiverRegistrarActions : IX_MS_MediaReceiverRegistrarActions
    {
        #region Private Member Variables
        /// <summary>
        /// Each action looks up the service by this name on every call.
        /// </summary>
        private const string SERVICE_NAME = "X_MS_MediaReceiverRegistrar";
        #endregion

        #region IX_MS_MediaReceiverRegistrarActions Interface

        /// <summary>
        /// The X_MS_MediaReceiverRegistrar IsAuthorized action. This action returns true if authorized; otherwise, it returns false.
        /// </summary>
        /// <param name="device">The <see cref="OpenSource.UPnP.UPnPDevice"/> that is the device to send the action.</param>
        /// <returns><value type="boolean">True if the device should all the dmp. False if not.</value></returns>
        public bool IsAuthorized(UPnPDevice device)
        {
            // An empty DeviceID is sent when no UDN is given.
            return this.IsAuthorized(device, string.Empty);
        }

        /// <summary>
        /// The X_MS_MediaReceiverRegistrar IsAuthorized action. This action returns true if authorized; otherwise, it returns false.
        /// </summary>
        /// <param name="device">The <see cref="OpenSource.UPnP.UPnPDevice"/> that is the device to send the action.</param>
        /// <param name="deviceUDN">The device UDN argument to send with the action.</param>
        /// <returns><value type="boolean">True if the device should all the dmp. False if not.</value></returns>
        public bool IsAuthorized(UPnPDevice device, string deviceUDN)
        {
            Logger.TraceInfo("enter.");
            bool retVal = false;

            try
            {
                // A device without this service is not an error: the result stays false.
                UPnPService service = device.GetService(SERVICE_NAME);

                if (service != null)
                {
                    UPnPAction isAuthorizedAction = service.GetAction("IsAuthorized");
                    UPnPArgument arg = isAuthorizedAction.GetArg("DeviceID");
                    arg.DataValue = deviceUDN;

                    // InvokeSync fills the out arguments on the same action object, so Result is
                    // read back from isAuthorizedAction after the call.
                    service.InvokeSync(isAuthorizedAction.Name, isAuthorizedAction.ArgumentList);

                    arg = isAuthorizedAction.GetArg("Result");
                    // The result is an int, such as 1 (any number but 0 is true); a reply that is
                    // neither a number nor "True"/"False" in any case throws and is reported as
                    // not authorized.
                    retVal = ParseResult(arg.DataValue);
                }
            }
            catch
            {
                // Every failure, including a missing action or argument (null reference), a failed
                // invoke or an unparsable reply, is reported as not authorized rather than thrown.
                retVal = false;
            }

            Logger.TraceInfo("exit.");
            return retVal;
        }

        /// <summary>
        /// The X_MS_MediaReceiverRegistrar IsValidated action. This action returns true if validated; otherwise, it returns false.
        /// </summary>
        /// <param name="device">The <see cref="OpenSource.UPnP.UPnPDevice"/> that is the device to send the action.</param>
        /// <returns><value type="boolean">True if the device should all the dmp. False if not.</value></returns>
        public bool IsValidated(UPnPDevice device)
        {
            return this.IsValidated(device, string.Empty);
        }

        /// <summary>
        /// The X_MS_MediaReceiverRegistrar IsValidated action. This action returns true if validated; otherwise, it returns false.
        /// </summary>
        /// <param name="device">The <see cref="OpenSource.UPnP.UPnPDevice"/> that is the device to send the action.</param>
        /// <param name="deviceUDN">The device UDN argument to send with the action.</param>
        /// <returns><value type="boolean">True if the device should all the dmp. False if not.</value></returns>
        public bool IsValidated(UPnPDevice device, string deviceUDN)
        {
            Logger.TraceInfo("enter.");
            bool retVal = false;

            try
            {
                UPnPService service = device.GetService(SERVICE_NAME);

                if (service != null)
                {
                    UPnPAction isValidatedAction = service.GetAction("IsValidated");
                    UPnPArgument arg = isValidatedAction.GetArg("DeviceID");
                    arg.DataValue = deviceUDN;

                    service.InvokeSync(isValidatedAction.Name, isValidatedAction.ArgumentList);

                    arg = isValidatedAction.GetArg("Result");
                    // As in IsAuthorized, a reply that is neither a number nor a boolean counts
                    // as not validated.
                    retVal = ParseResult(arg.DataValue);
                }
            }
            catch
            {
                // Any failure, from lookup through parsing, is reported as not validated.
                retVal = false;
            }
            
            Logger.TraceInfo("exit.");
            return retVal;
        }

        /// <summary>
        /// The X_MS_MediaReceiverRegistrar RegisterDevice action. This action returns an XML message with a registration message that allows a specific device to access media uri.
        /// </summary>
        /// <param name="device">The <see cref="OpenSource.UPnP.UPnPDevice"/> that is the device to send the action.</param>
        /// <param name="base64RequestMessage">The XML registration request message in base 64 format.</param>
        /// <returns>The XML registration response message.</returns>
        public string RegisterDevice(UPnPDevice device, string base64RequestMessage)
        {
            Logger.TraceInfo("enter.");
            string retVal = string.Empty;

            try
            {
                UPnPService service = device.GetService(SERVICE_NAME);

                if (service != null)
                {
                    UPnPAction registerDeviceAction = service.GetAction("RegisterDevice");
                    UPnPArgument arg = registerDeviceAction.GetArg("RegistrationReqMsg");
                    // The request is passed through as given, so the caller must already have
                    // base64-encoded it.
                    arg.DataValue = base64RequestMessage;

                    service.InvokeSync(registerDeviceAction.Name, registerDeviceAction.ArgumentList);

                    arg = registerDeviceAction.GetArg("RegistrationRespMsg");
                    // The reply arrives base64-encoded and is decoded to the plain XML response
                    // before being returned.
                    retVal = Base64.Base64ToString((string)arg.DataValue);
                }
            }
            catch
            {
                // On any failure, including a reply that is not valid base64, callers get an empty
                // string, the same value as when the service is missing, so the two cases cannot
                // be told apart.
                retVal = string.Empty;
            }

            Logger.TraceInfo("exit.");
            return retVal;
        }

        #endregion

        /// <summary>
        /// Reads the Result of IsAuthorized or IsValidated: an int (boxed, or as text), where any
        /// number but 0 is true, or a boolean word.
        /// </summary>
        private static bool ParseResult(object result)
        {
            string text = Convert.ToString(result, CultureInfo.InvariantCulture).Trim();
            int number;
            return int.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out number) ? number != 0 : bool.Parse(text);
        }
    }
}
