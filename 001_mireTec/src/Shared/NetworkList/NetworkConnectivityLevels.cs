/*
 * Connectivity filter flags; All combines Connected and Disconnected, giving 3.
 */
namespace mireTec.Shared.NetworkList
{
    using System;

    [Flags]
    public enum NetworkConnectivityLevels
    {
        Connected = 1,
        Disconnected = 2,
        All= Connected|Disconnected,
    }
}
