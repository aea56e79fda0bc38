/*
 * Delegate type that looks up a UPnP device by its name.
 */
namespace mireTec.Shared.Interfaces {
    using System;
    using OpenSource.UPnP;    
    
    public delegate UPnPDevice GetDeviceDelegate(String deviceName);    
}
