// Stand-in DLNA media server on 127.0.0.1, for running and testing this project.
// ConnectionManager without PrepareForConnection: only the default connection 0 exists.
namespace MediaServer
{
    using System.Collections.Generic;

    internal class ConnectionManager
    {
        public List<KeyValuePair<string, string>> Invoke(string action, Dictionary<string, string> arguments)
        {
            List<KeyValuePair<string, string>> outputs = new List<KeyValuePair<string, string>>();
            string connectionID;
            switch (action)
            {
                case "GetProtocolInfo":
                    outputs.Add(Output("Source", ContentDirectory.SourceProtocolInfo));
                    outputs.Add(Output("Sink", string.Empty));
                    break;
                case "GetCurrentConnectionIDs":
                    outputs.Add(Output("ConnectionIDs", "0"));
                    break;
                case "GetCurrentConnectionInfo":
                    if (!arguments.TryGetValue("ConnectionID", out connectionID) || connectionID.Trim() != "0")
                    {
                        throw new UPnPFault(706, "Invalid connection reference");
                    }

                    outputs.Add(Output("RcsID", "-1"));
                    outputs.Add(Output("AVTransportID", "-1"));
                    outputs.Add(Output("ProtocolInfo", string.Empty));
                    outputs.Add(Output("PeerConnectionManager", string.Empty));
                    outputs.Add(Output("PeerConnectionID", "-1"));
                    outputs.Add(Output("Direction", "Output"));
                    outputs.Add(Output("Status", "OK"));
                    break;
                case "ConnectionComplete":
                    // Connection 0 is the default connection and cannot be closed; no other exists.
                    throw new UPnPFault(706, "Invalid connection reference");
                default:
                    throw new UPnPFault(401, "Invalid Action");
            }

            return outputs;
        }

        private static KeyValuePair<string, string> Output(string name, string value)
        {
            return new KeyValuePair<string, string>(name, value);
        }
    }
}
