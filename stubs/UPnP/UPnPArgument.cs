// Stand-in: small working replacement of the OpenSource.UPnP library, for running and testing this project.
namespace OpenSource.UPnP
{
    public class UPnPArgument
    {
        internal UPnPArgument(string name, string direction, string dataType)
        {
            this.Name = name;
            this.Direction = direction;
            this.DataType = dataType;
        }

        public string Name { get; private set; }

        /// <summary>
        /// Gets "in" or "out", as the service description says.
        /// </summary>
        public string Direction { get; private set; }

        /// <summary>
        /// Gets or sets the value; in arguments are sent as text, out arguments are filled by
        /// InvokeSync (ui4 as uint, i4 as int, anything else as string).
        /// </summary>
        public object DataValue { get; set; }

        /// <summary>
        /// Gets the UPnP data type of the related state variable (for example "ui4", "string").
        /// </summary>
        internal string DataType { get; private set; }
    }
}
