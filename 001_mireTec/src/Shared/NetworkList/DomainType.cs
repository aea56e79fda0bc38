/*
 * Declares how a network relates to a domain. Also declares a COM interop view of a network
 * connection that reports its network, internet and general connectivity, its connection and
 * adapter ids, and its domain type.
 */
namespace mireTec.Shared.NetworkList
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    public enum DomainType
    {
        NonDomainNetwork = 0,
        DomainNetwork = 1,
        DomainAuthenticated = 2,
    }


    /// <summary>
    /// ComImport with this Guid binds the interface to an existing COM interface, so member order
    /// must match the COM vtable; FDual marks it as dual, exposed through both IDispatch and the
    /// vtable.
    /// </summary>
    [ComImport]
    [Guid("DCB00005-570F-4A9B-8D69-199FDBA5723B")]
    [TypeLibType(TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDual)]
    internal interface INetworkConnection
    {
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        INetwork GetNetwork();
        bool IsConnectedToInternet { [MethodImpl(MethodImplOptions.InternalCall)] get; }
        bool IsConnected { [MethodImpl(MethodImplOptions.InternalCall)] get; }
        [MethodImpl(MethodImplOptions.InternalCall)]
        ConnectivityStates GetConnectivity();
        [MethodImpl(MethodImplOptions.InternalCall)]
        Guid GetConnectionId();
        [MethodImpl(MethodImplOptions.InternalCall)]
        Guid GetAdapterId();
        [MethodImpl(MethodImplOptions.InternalCall)]
        DomainType GetDomainType();
    }
}
