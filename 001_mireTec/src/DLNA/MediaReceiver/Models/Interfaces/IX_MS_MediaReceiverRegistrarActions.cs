/*
 * Authorization, validation and registration calls against a device; each check has an overload
 * that also takes a device UDN string.
 */
using OpenSource.UPnP;
using System;

namespace mireTec.DLNA.MediaReceiver.Models.Interfaces
{
    public interface IX_MS_MediaReceiverRegistrarActions
    {
        Boolean IsAuthorized(UPnPDevice device);
        Boolean IsAuthorized(UPnPDevice device, String deviceUDN);
        Boolean IsValidated(UPnPDevice device);
        Boolean IsValidated(UPnPDevice device, String deviceUDN);
        String RegisterDevice(UPnPDevice device, String base64RequestMessage);
    }
}
