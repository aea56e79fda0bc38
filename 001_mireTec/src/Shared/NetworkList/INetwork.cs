/*
 * Declares a managed view of a Windows COM interface for one network, along with the connectivity
 * flags it reports. The runtime calls the members through the COM object's vtable, so declaration
 * order, marshalling attributes and signatures decide which native slot each call reaches.
 * Changing any of them calls the wrong method.
 */
namespace mireTec.Shared.NetworkList
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// The connectivity flags of a network or connection, as the COM interface reports them.
    /// </summary>
    [Flags]
    public enum ConnectivityStates
    {
        None = 0,
        /// <summary>
        /// The two NoTraffic bits sit below the reachability groups: IPv4 uses 0x10 to 0x40 and
        /// IPv6 0x100 to 0x400, so IPv4Internet | IPv6LocalNetwork is 0x240.
        /// </summary>
        IPv4NoTraffic = 1,
        IPv6NoTraffic = 2,
        IPv4Subnet = 0x10,
        IPv4LocalNetwork = 0x20,
        IPv4Internet = 0x40,
        IPv6Subnet = 0x100,
        IPv6LocalNetwork = 0x200,
        IPv6Internet = 0x400,
    }

    /// <summary>
    /// Member order must match the vtable layout of the COM interface.
    /// </summary>
    [ComImport]
    [Guid("DCB00002-570F-4A9B-8D69-199FDBA5723B")]
    [TypeLibType(TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDual)]
    internal interface INetwork
    {
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetName();
        [MethodImpl(MethodImplOptions.InternalCall)]
        void SetName([In, MarshalAs(UnmanagedType.BStr)] string szNetworkNewName);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetDescription();
        [MethodImpl(MethodImplOptions.InternalCall)]
        void SetDescription([In, MarshalAs(UnmanagedType.BStr)] string szDescription);
        [MethodImpl(MethodImplOptions.InternalCall)]
        Guid GetNetworkId();
        [MethodImpl(MethodImplOptions.InternalCall)]
        DomainType GetDomainType();
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        object GetNetworkConnections();
        /// <summary>
        /// Each time is a FILETIME split in halves: ((ulong)high &lt;&lt; 32) | low gives the value
        /// for DateTime.FromFileTime.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        void GetTimeCreatedAndConnected(out uint pdwLowDateTimeCreated, out uint pdwHighDateTimeCreated, out uint pdwLowDateTimeConnected, out uint pdwHighDateTimeConnected);
        /// <summary>
        /// These property getters hold their own slots between GetTimeCreatedAndConnected and
        /// GetConnectivity.
        /// </summary>
        bool IsConnectedToInternet { [MethodImpl(MethodImplOptions.InternalCall)] get; }
        bool IsConnected { [MethodImpl(MethodImplOptions.InternalCall)] get; }
        [MethodImpl(MethodImplOptions.InternalCall)]
        ConnectivityStates GetConnectivity();
        [MethodImpl(MethodImplOptions.InternalCall)]
        NetworkCategory GetCategory();
        [MethodImpl(MethodImplOptions.InternalCall)]
        void SetCategory([In] NetworkCategory NewCategory);
    }
}
