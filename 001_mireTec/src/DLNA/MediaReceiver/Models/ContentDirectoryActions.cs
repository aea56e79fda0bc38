namespace mireTec.DLNA.MediaReceiver.Models
{
    using System;

    using OpenSource.UPnP;

    using mireTec.Shared;
    using mireTec.DLNA.MediaReceiver.Models;
    using mireTec.DLNA.MediaReceiver.Models.EventArgs;
    using mireTec.DLNA.MediaReceiver.Models.Interfaces;

    internal class ContentDirectoryActions : IContentDirectoryActions
    {
        #region Constant Data Members

        /// <summary>
        /// The service URN Content Directory.
        /// </summary>
        private const string SERVICE_NAME = "ContentDirectory";

        #endregion

        #region Public Events

        /// <summary>
        /// Event used to trigger a new device was found.
        /// </summary>
        public event EventHandler<NewDeviceFoundEventArgs> NewDeviceFound;

        #endregion

        #region Public Properties

        /// <summary>
        /// Gets Name of the component.
        /// </summary>
        public string Name
        {
            get
            {
                return "Content Directory Actions";
            }
        }

        /// <summary>
        /// Gets Number of items returned from a search.
        /// </summary>
        public uint NumberReturned { get; private set; }

        /// <summary>
        /// Gets Result of a search.
        /// </summary>
        public string Result { get; private set; }

        /// <summary>
        /// Gets Total number of items found from a search.
        /// </summary>
        public uint TotalMatches { get; private set; }

        /// <summary>
        /// Gets DLNA Control points smart control point.
        /// </summary>
        public UPnPSmartControlPoint SmartControlPoint { get; private set; }

        #endregion

        #region Private Methods

        /// <summary>
        /// Handler for when a new device has been added.
        /// </summary>
        /// <param name="sender">SmartControlPoint device is from.</param>
        /// <param name="device">New device added.</param>
        private void OnAddedDevice(UPnPSmartControlPoint sender, UPnPDevice device)
        {
            Logger.Trace0(" enter.");
            try
            {
                Logger.TraceInfo("Found device " + device.FriendlyName);

                string[] segments = device.DeviceURN.Split(':');
                // The device URN has the form urn:domain:device:type:version, so the fourth
                // segment is the device type; a URN with fewer than four segments throws and is
                // logged by the catch below, so the device is never reported.
                if (segments[3] == "MediaServer")
                {
                    Logger.TraceInfo(device.FriendlyName + " is a MediaServer");
                    if (this.NewDeviceFound != null)
                    {
                        // Raised on whatever thread the smart control point uses for discovery, so
                        // subscribers must marshal to their own thread if they need to.
                        this.NewDeviceFound(this, new NewDeviceFoundEventArgs(device));
                    }
                }
            }
            catch (Exception exc)
            {
                Logger.TraceErr(exc);
            }

            Logger.Trace0(" exit.");
        }

        #endregion

        #region Public Methods and Operators

        /// <summary>
        /// Method used to create a smart control point.
        /// </summary>
        public void OnCreateControlPoint()
        {
            Logger.Trace0(" enter.");
            // The control point starts discovery as soon as it is built, so NewDeviceFound
            // subscribers should be attached before this call or early devices are missed.
            this.SmartControlPoint = new UPnPSmartControlPoint(this.OnAddedDevice);
            Logger.Trace0(" exit.");
        }

        /// <summary>
        /// Method to browse a device's content directory for media.
        /// </summary>
        /// <param name="device">SmartControlPoint device.</param>
        /// <returns>The result of the query.</returns>
        public string Browse(UPnPDevice device)
        {
            // Object ID "0" is the root container of a content directory, so this lists the top
            // level of the catalogue.
            return this.Browse("0", device);
        }

        /// <summary>
        /// Method to browse a device's content directory for media.
        /// </summary>
        /// <param name="ObjectID">Search condition.</param>
        /// <param name="device">SmartControlPoint device.</param>
        /// <returns>The result of the query.</returns>
        public string Browse(string objectID, UPnPDevice device)
        {
            // A requested count of 0 asks the server for all matching children starting at index
            // 0.
            return this.Browse(objectID, device, 0, 0);
        }

        /// <summary>
        /// Method to browse a device's content directory for media.
        /// </summary>
        /// <param name="ObjectID">Search condition.</param>
        /// <param name="device">SmartControlPoint device.</param>
        /// <param name="startingIndex">Lowest matched item.</param>
        /// <param name="requestedCount">Number of items wanted.</param>
        /// <returns>The result of the query.</returns>
        public string Browse(string objectID, UPnPDevice device, uint startingIndex, uint requestedCount)
        {
            // Sorting by class first groups containers ahead of items before ordering each group
            // by title; "*" asks for every metadata property.
            return this.Browse(
                device, 
                objectID, 
                eBrowseFlags.BrowseDirectChildren, 
                "*", 
                startingIndex, 
                requestedCount, 
                "+upnp:class,+dc:title");
        }

        /// <summary>
        /// Method to browse a device's content directory for media.
        /// </summary>
        /// <param name="device">SmartControlPoint device.</param>
        /// <param name="objectID">Search condition.</param>
        /// <param name="browseFlag">Type of search.</param>
        /// <param name="filter">Data to retrieve.</param>
        /// <param name="startingIndex">Lowest matched item.</param>
        /// <param name="requestedCount">Number of items wanted.</param>
        /// <param name="sortCriteria">Sorting to use.</param>
        /// <returns>The result of the query.</returns>
        public string Browse(
            UPnPDevice device, 
            string objectID, 
            eBrowseFlags browseFlag, 
            string filter, 
            uint startingIndex, 
            uint requestedCount, 
            string sortCriteria)
        {
            Logger.Trace0(" enter.");
            string result;

            try
            {
                UPnPService service = device.GetService(SERVICE_NAME);
                UPnPAction action = service.GetAction("Browse");
                UPnPArgument arg = action.GetArg("ObjectID");
                arg.DataValue = objectID;
                arg = action.GetArg("BrowseFlag");
                // The enum member name is sent as-is, so its spelling must match the protocol
                // value, for example "BrowseDirectChildren".
                arg.DataValue = browseFlag.ToString();
                arg = action.GetArg("Filter");
                arg.DataValue = filter;
                arg = action.GetArg("StartingIndex");
                arg.DataValue = startingIndex;
                arg = action.GetArg("RequestedCount");
                arg.DataValue = requestedCount;
                arg = action.GetArg("SortCriteria");
                arg.DataValue = sortCriteria;
                // Blocks until the server replies; the output arguments are read back from the
                // same argument list afterwards.
                service.InvokeSync(action.Name, action.ArgumentList);

                arg = action.GetArg("Result");
                result = (string)arg.DataValue;
                // Result keeps the last successful response; on failure it is left unchanged while
                // the method returns an empty string.
                this.Result = result;

                arg = action.GetArg("NumberReturned");
                // Reset first so a missing output argument reads as 0 instead of the value from an
                // earlier call.
                this.NumberReturned = 0;
                if (arg != null && arg.DataValue != null)
                {
                    this.NumberReturned = Convert.ToUInt32(arg.DataValue);
                }

                arg = action.GetArg("TotalMatches");
                this.TotalMatches = 0;
                if (arg != null && arg.DataValue != null)
                {
                    this.TotalMatches = Convert.ToUInt32(arg.DataValue);
                }
            }
            catch
            {
                // Any failure, including a device without the service, yields an empty string, so
                // callers cannot tell an error from an empty reply.
                result = string.Empty;
            }

            Logger.Trace0(" exit.");
            return result;
        }

        /// <summary>
        /// Method to find out what search capabilities a device has.
        /// </summary>
        /// <param name="device">SmartControlPoint device.</param>
        /// <returns>The result of the query.</returns>
        public string GetSearchCapabilities(UPnPDevice device)
        {
            Logger.Trace0(" enter.");
            string result = string.Empty;

            try
            {
                UPnPService service = device.GetService(SERVICE_NAME);

                // A device without a content directory gives an empty string instead of an
                // exception.
                if (service != null)
                {
                    UPnPAction action = service.GetAction("GetSearchCapabilities");
                    service.InvokeSync(action.Name, action.ArgumentList);

                    UPnPArgument arg = action.GetArg("SearchCaps");
                    result = (string)arg.DataValue;
                }
            }
            catch
            {
                result = string.Empty;
            }

            Logger.Trace0(" exit.");
            return result;
        }

        /// <summary>
        /// Method to find out how the device sorts its media.
        /// </summary>
        /// <param name="device">SmartControlPoint device.</param>
        /// <returns>The result of the query.</returns>
        public string GetSortCapabilities(UPnPDevice device)
        {
            Logger.Trace0(" enter.");
            string result = string.Empty;

            try
            {
                UPnPService service = device.GetService(SERVICE_NAME);

                if (service != null)
                {
                    UPnPAction action = service.GetAction("GetSortCapabilities");
                    service.InvokeSync(action.Name, action.ArgumentList);

                    UPnPArgument arg = action.GetArg("SortCaps");
                    result = (string)arg.DataValue;
                }
            }
            catch
            {
                result = string.Empty;
            }

            Logger.Trace0(" exit.");
            return result;
        }

        /// <summary>
        /// Method to find out the update ID of a device.
        /// </summary>
        /// <param name="device">SmartControlPoint device.</param>
        /// <returns>The update ID of a device.</returns>
        public uint GetSystemUpdateID(UPnPDevice device)
        {
            Logger.Trace0(" enter.");
            // uint.MaxValue marks "unknown or failed", so it cannot be told apart from a real
            // counter of that value.
            uint result = uint.MaxValue;

            try
            {
                UPnPService service = device.GetService(SERVICE_NAME);

                if (service != null)
                {
                    UPnPAction action = service.GetAction("GetSystemUpdateID");
                    service.InvokeSync(action.Name, action.ArgumentList);

                    UPnPArgument arg = action.GetArg("Id");
                    // The unboxing cast requires the argument to already hold a uint; any other
                    // boxed type throws and gives uint.MaxValue.
                    result = (uint)arg.DataValue;
                }
            }
            catch
            {
                result = uint.MaxValue;
            }

            Logger.Trace0(" exit.");
            return result;
        }

        /// <summary>
        /// Method that tells the smart control point to rescan for new devices.
        /// </summary>
        public void Rescan()
        {
            // Throws if OnCreateControlPoint has not been called yet, since SmartControlPoint is
            // still null.
            this.SmartControlPoint.Rescan();
        }

        #endregion
    }
}
