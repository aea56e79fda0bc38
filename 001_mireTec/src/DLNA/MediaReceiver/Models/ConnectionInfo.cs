using System;
using OpenSource.UPnP;
using mireTec.DLNA.MediaReceiver.Models.Interfaces;

namespace mireTec.DLNA.MediaReceiver.Models
{
    /// <summary>
    /// Provides DLNA connection information functionality.
    /// </summary>
    internal class ConnectionInfo : IConnectionInfo, IRenderConnectionInfo
    {
        /// <summary>
        /// Gets the connection ID.
        /// </summary>
        /// <value>
        /// The connection ID.
        /// </value>
        public int ConnectionID { get; private set; }

        /// <summary>
        /// Gets the Rendering Control Service ID.
        /// </summary>
        /// <value>
        /// The rendering control service id.
        /// </value>
        public int RcsID { get; private set; }

        /// <summary>
        /// Gets the AVTransport ID.
        /// </summary>
        /// <value>
        /// The AV transport id.
        /// </value>
        public int AVTransportID { get; private set; }

        /// <summary>
        /// Gets the protocol info.
        /// </summary>
        /// <value>
        /// The protocol info.
        /// </value>
        public IProtocolInfo ProtocolInfo { get; private set; }

        /// <summary>
        /// Gets the peer connection manager.
        /// </summary>
        /// <value>
        /// The peer connection manager.
        /// </value>
        public string PeerConnectionManager { get; private set; }

        /// <summary>
        /// Gets the peer connection ID.
        /// </summary>
        /// <value>
        /// The peer connection ID.
        /// </value>
        public int PeerConnectionID { get; private set; }

        /// <summary>
        /// Gets the direction.
        /// </summary>
        /// <value>
        /// The direction.
        /// </value>
        public Direction Direction { get; private set; }

        /// <summary>
        /// Gets the status.
        /// </summary>
        /// <value>
        /// The status.
        /// </value>
        public ConnectionStatus Status { get; private set; }

        /// <summary>
        /// Parses the specified action.
        /// </summary>
        /// <param name="action">The action.</param>
        public static ConnectionInfo Parse(UPnPAction action)
        {
            // Arguments missing from the action leave their properties at default values: zero,
            // null, or the first enum member.
            ConnectionInfo info = new ConnectionInfo();

            UPnPArgument arg = action.GetArg("ConnectionID");
            if (arg != null)
            {
                // The unboxing casts assume the UPnP stack has already converted the values to
                // int; a value boxed as another type throws InvalidCastException.
                info.ConnectionID = (int)arg.DataValue;
            }

            arg = action.GetArg("RcsID");
            if (arg != null)
            {
                info.RcsID = (int)arg.DataValue;
            }

            arg = action.GetArg("AVTransportID");
            if (arg != null)
            {
                info.AVTransportID = (int)arg.DataValue;
            }

            arg = action.GetArg("ProtocolInfo");
            if (arg != null)
            {
                // Only the source side is filled; the sink is left null.
                info.ProtocolInfo = new ProtocolInfo((string)arg.DataValue, null);
            }

            arg = action.GetArg("PeerConnectionManager");
            if (arg != null)
            {
                info.PeerConnectionManager = (string)arg.DataValue;
            }

            arg = action.GetArg("PeerConnectionID");
            if (arg != null)
            {
                info.PeerConnectionID = (int)arg.DataValue;
            }

            arg = action.GetArg("Direction");
            if (arg != null)
            {
                // Enum.Parse is case-sensitive here, so a value that does not match an enum name
                // exactly throws ArgumentException.
                info.Direction = (Direction)Enum.Parse(typeof(Direction), (string)arg.DataValue);
            }

            // GetCurrentConnectionInfo names its status argument Status.
            arg = action.GetArg("Status");
            if (arg != null)
            {
                info.Status = (ConnectionStatus)Enum.Parse(typeof(ConnectionStatus), (string)arg.DataValue);
            }

            return info;
        }
    }
}
