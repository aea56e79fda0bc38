// Stand-in: small working replacement of the OpenSource.UPnP library, for running and testing this project.
namespace OpenSource.UPnP
{
    using System;

    public class UPnPAction
    {
        internal UPnPAction(string name, UPnPArgument[] arguments)
        {
            this.Name = name;
            this.ArgumentList = arguments;
        }

        public string Name { get; private set; }

        /// <summary>
        /// Gets the in and out arguments in the order of the service description.
        /// </summary>
        public UPnPArgument[] ArgumentList { get; private set; }

        /// <summary>
        /// Returns the argument with the given name, or null.
        /// </summary>
        public UPnPArgument GetArg(string name)
        {
            foreach (UPnPArgument argument in this.ArgumentList)
            {
                if (string.Equals(argument.Name, name, StringComparison.Ordinal))
                {
                    return argument;
                }
            }

            return null;
        }
    }
}
