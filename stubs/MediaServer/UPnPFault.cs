// Stand-in DLNA media server on 127.0.0.1, for running and testing this project.
namespace MediaServer
{
    using System;

    /// <summary>
    /// A UPnP error answered as a SOAP fault (for example 701 No such object).
    /// </summary>
    internal class UPnPFault : Exception
    {
        public UPnPFault(int code, string description)
            : base(description)
        {
            this.Code = code;
        }

        public int Code { get; private set; }
    }
}
