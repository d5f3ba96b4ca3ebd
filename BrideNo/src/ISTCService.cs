/*
 * Declares a dual COM interface for the local user's state and extended properties, session ID
 * conversion, subsystem queries, transport checks and Bluetooth discovery. The DispIds start at 3
 * and skip several values, so each member must keep both its number and its place in the declared
 * order.
 */
namespace BrideNo 
{
	using System.Runtime.InteropServices;

    /// <summary>
    /// *****************ISTCService Interface********************* 
    /// </summary>
    [ComImport()]
    [Guid("616E1D87-75DA-418C-B4CF-462988391639")]
    [TypeLibType(TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDual)]
    public interface ISTCService
    {
        /// <summary>
        /// guidType tells the server how to read filterGuid, using the cases listed in
        /// FilterGuidType_t.
        /// </summary>
        [DispId(0x00000003)]
        void SetLocalUserState(LocalUserState_t state, [In][MarshalAs(UnmanagedType.BStr)] string filterGuid, FilterGuidType_t guidType);
        [DispId(0x00000004)]
        void SetLocalUserExtendedProperty([In][MarshalAs(UnmanagedType.BStr)] string PropertyName, [In][MarshalAs(UnmanagedType.Struct)] object propertyValue);
        /// <summary>
        /// The converted ID comes back through the out BSTR rather than as a return value.
        /// </summary>
        [DispId(0x00000005)]
        void ConvertSessionID([In][MarshalAs(UnmanagedType.BStr)] string sessionID, IdentifierType_t type, [MarshalAs(UnmanagedType.BStr)] out string otherID);
        [DispId(0x00000007)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object GetLocalUserExtendedProperty([In][MarshalAs(UnmanagedType.BStr)] string PropertyName);
        [DispId(0x00000008)]
        LocalUserState_t GetLocalUserState();
        [DispId(0x00000009)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetSubsystemList();
        /// <summary>
        /// The state XML arrives through an out BSTR; the optional params VARIANT can be left out
        /// by C# callers.
        /// </summary>
        [DispId(0x0000000A)]
        void QuerySubsystemState([In][MarshalAs(UnmanagedType.BStr)] string subsystemID, [MarshalAs(UnmanagedType.BStr)] out string stateXML, [In][Optional][MarshalAs(UnmanagedType.Struct)] object @params);
        /// <summary>
        /// IsTransportEnabled and IsTransportVisible take and return a raw uint, so transport
        /// values travel as plain numbers rather than an enum.
        /// </summary>
        [DispId(0x0000000D)]
        uint IsTransportEnabled(uint transportsToTest);
        [DispId(0x0000000E)]
        uint IsTransportVisible(uint transportsToTest);
        [DispId(0x0000000F)]
        void EnableTransportVisibility(uint transport);
        /// <summary>
        /// The bool result crosses as a VARIANT_BOOL, the default for COM interop.
        /// </summary>
        [DispId(0x00000010)]
		bool StartBlueToothDiscovery(int timeout);
    }
}
