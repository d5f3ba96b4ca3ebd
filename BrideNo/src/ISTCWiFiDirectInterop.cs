/*
 * Declares a dual COM interface for Wi-Fi Direct connection retention, server connection queries
 * and the subsystem's disabled flag.
 */
namespace BrideNo 
{
	using System.Runtime.InteropServices;

    /// <summary>
    /// *****************ISTCWiFiDirectInterop Interface********************* 
    /// </summary>
    [ComImport()]
    [Guid("48BED1DC-7F1A-4B76-A553-6E274542AD40")]
    [TypeLibType(TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDual)]
    public interface ISTCWiFiDirectInterop
    {
        /// <summary>
        /// Returns a handle through the out uint; AbandonConnectionRetention takes a uint
        /// requestHandle of the same type.
        /// </summary>
        [DispId(0x00000001)]
        void RequestConnectionRetention([In][MarshalAs(UnmanagedType.BStr)] string localMAC, [In][MarshalAs(UnmanagedType.BStr)] string remoteMAC, RetentionCause_t cause, [MarshalAs(UnmanagedType.U4)] out uint requestHandle);
        [DispId(0x00000002)]
        void AbandonConnectionRetention(uint requestHandle);
        /// <summary>
        /// The query handle comes back through the out parameter, not as a return value.
        /// </summary>
        [DispId(0x00000003)]
        void QueryServerConnectionProcessing([In][MarshalAs(UnmanagedType.BStr)] string remoteMAC, uint queryTimeout, ConnectTimeoutAction_t action, [MarshalAs(UnmanagedType.U4)] out uint queryHandle);
        /// <summary>
        /// The getter and setter share one flag, which crosses as a VARIANT_BOOL.
        /// </summary>
        [DispId(0x00000004)]
        bool GetWiFiDirectSubsystemDisabled();
        [DispId(0x00000005)]
        void SetWiFiDirectSubsystemDisabled([In] bool disabled);
    }
}
