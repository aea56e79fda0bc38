using OpenSource.UPnP;
using System;
using mireTec.DLNA.MediaReceiver.Models.EventArgs;

namespace mireTec.DLNA.MediaReceiver.Models.Interfaces
{
    /// <summary>
    /// The Content Directory Service enumerates the content that is provided by a
    /// MediaServer device and exposes it to  ControlPoints in the network.
    /// <p><B>UPnP Forum Definition:</B></p>
    /// <table cellspacing="0" cellpadding="4" border="2" bgcolor="#C0C0C0" valign="top"><tr valign="top">
    /// <td valign="top" bgcolor="#FFFFCC" width="18%"><strong> State Variables </strong></td><td valign="top"><table>
    /// </table>
    /// </td>
    /// </tr>
    /// <tr valign="top">
    /// <td valign="top" bgcolor="#FFFFCC" width="18%"><strong> Technical Reference </strong></td><td valign="top"><a href="http://upnp.org/specs/av/UPnP-av-ContentDirectory-v1-Service.pdf">ContentDirectory Service</a></td>
    /// </tr>
    /// </table>
    /// </summary>
    public interface IContentDirectoryActions
    {
        /// <summary>
        /// NumberReturned, TotalMatches and Result all describe the last Browse call, so read them
        /// right after that call and before another Browse replaces them.
        /// </summary>
        String Name { get; }
        UInt32 NumberReturned { get; }
        /// <summary>
        /// This method returns the result from the last Browse invoke, in the form of a DIDL-Lite XML document.
        /// </summary>
        String Result { get; }
        UInt32 TotalMatches { get; }

        /// <summary>
        /// Raised when the control point finds a device; OnCreateControlPoint must run before
        /// SmartControlPoint is used.
        /// </summary>
        event EventHandler<NewDeviceFoundEventArgs> NewDeviceFound;
        UPnPSmartControlPoint SmartControlPoint { get; }
        void OnCreateControlPoint();

        /// <summary>
        /// The shorter Browse overloads take fewer arguments; startingIndex and requestedCount page
        /// through large containers.
        /// </summary>
        String Browse(UPnPDevice device);
        String Browse(String objectID, UPnPDevice device);
        String Browse(String objectID, UPnPDevice device, UInt32 startingIndex, UInt32 requestedCount);
        /// <param name="browseFlag">BrowseMetadata = the target of the action is an object; BrowseDirectChildren = the target of the action is a container</param>
        String Browse(UPnPDevice device, String objectID, eBrowseFlags browseFlag, String filter, UInt32 startingIndex, UInt32 requestedCount, String sortCriteria);
        /// <summary>
        /// GetSearchCapabilities returns a csv list of search properties that the MediaServer_DLL supports for use in the search criteria strings
        /// </summary>
        /// <returns>csv list of meta-properties the server supports in its queries</returns>
        String GetSearchCapabilities(UPnPDevice device);
        /// <summary>
        /// GetSortCapabilities returns a csv list of all the properties the MediaServer_DLL can sort on.
        /// </summary>
        /// <returns>csv list of all properties the media server can sort on.</returns>
        String GetSortCapabilities(UPnPDevice device);
        /// <summary>
        /// Matching update ids between calls show the server catalogue is unchanged.
        /// </summary>
        UInt32 GetSystemUpdateID(UPnPDevice device);

        void Rescan();
    }

    /// <summary>
    /// Order matches the documented browse flags; BrowseMetadata, the default value, targets one
    /// object.
    /// </summary>
    public enum eBrowseFlags
    {
        BrowseMetadata,
        BrowseDirectChildren
    }
}
