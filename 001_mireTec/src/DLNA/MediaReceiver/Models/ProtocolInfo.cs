using System;
using System.Linq;
using mireTec.DLNA.MediaReceiver.Models.Interfaces;

namespace mireTec.DLNA.MediaReceiver.Models
{
    /// <summary>
    /// The protocols a device can send (Source) and receive (Sink); a side given as null stays null.
    /// </summary>
    internal class ProtocolInfo : IProtocolInfo
    {
        /// <summary>
        /// Takes the comma-separated lists of a GetProtocolInfo answer.
        /// </summary>
        public ProtocolInfo(string source, string sink)
            : this(Split(source), Split(sink))
        {
        }

        public ProtocolInfo(string[] sources, string[] sinks)
        {
            Source = Details(sources);
            Sink = Details(sinks);
        }

        public IProtocolDetails[] Source { get; private set; }

        public IProtocolDetails[] Sink { get; private set; }

        private static string[] Split(string list)
        {
            return list == null ? null : list.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
        }

        private static IProtocolDetails[] Details(string[] descriptions)
        {
            return descriptions == null ? null : descriptions.Select(d => (IProtocolDetails)new ProtocolDetails(d)).ToArray();
        }
    }
}
