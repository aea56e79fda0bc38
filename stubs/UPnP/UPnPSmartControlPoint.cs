// Stand-in: small working replacement of the OpenSource.UPnP library, for running and testing this project.
// No SSDP here: the devices are the description URLs listed in the appSettings key
// UPnPDeviceLocations (semicolon-separated), fetched on a background thread.
namespace OpenSource.UPnP
{
    using System;
    using System.Collections.Generic;
    using System.Configuration;
    using System.Diagnostics;
    using System.Threading;

    public class UPnPSmartControlPoint
    {
        private const string LocationsSetting = "UPnPDeviceLocations";

        private readonly DeviceHandler onAddedDevice;

        private readonly Dictionary<string, UPnPDevice> devices = new Dictionary<string, UPnPDevice>();

        private readonly object scanLock = new object();

        /// <summary>
        /// Starts looking for devices; each device found is reported to onAddedDevice on a
        /// background thread.
        /// </summary>
        public UPnPSmartControlPoint(DeviceHandler onAddedDevice)
        {
            this.onAddedDevice = onAddedDevice;
            this.StartScan();
        }

        public delegate void DeviceHandler(UPnPSmartControlPoint sender, UPnPDevice device);

        /// <summary>
        /// Fetches the device descriptions again and reports the devices that were not reachable
        /// before; devices no longer reachable are forgotten.
        /// </summary>
        public void Rescan()
        {
            this.StartScan();
        }

        private void StartScan()
        {
            Thread thread = new Thread(this.Scan) { Name = "UPnPSmartControlPoint", IsBackground = true };
            thread.Start();
        }

        private void Scan()
        {
            lock (this.scanLock)
            {
                string setting = ConfigurationManager.AppSettings[LocationsSetting] ?? string.Empty;
                foreach (string part in setting.Split(';'))
                {
                    string location = part.Trim();
                    if (location.Length == 0)
                    {
                        continue;
                    }

                    UPnPDevice device = null;
                    try
                    {
                        device = UPnPDevice.Load(new Uri(location));
                    }
                    catch (Exception ex)
                    {
                        Trace.WriteLine("UPnP: " + location + ": " + ex.Message);
                    }

                    UPnPDevice known;
                    this.devices.TryGetValue(location, out known);
                    if (device == null)
                    {
                        this.devices.Remove(location);
                    }
                    else if (known == null || !known.Equals(device))
                    {
                        this.devices[location] = device;
                        if (this.onAddedDevice != null)
                        {
                            try
                            {
                                this.onAddedDevice(this, device);
                            }
                            catch (Exception ex)
                            {
                                Trace.WriteLine("UPnP: added-device handler: " + ex.Message);
                            }
                        }
                    }
                }
            }
        }
    }
}
