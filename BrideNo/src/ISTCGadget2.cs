/*
 * Declares a dual COM interface for several tasks. It registers an application GUID against a
 * protocol GUID and revision range, and it answers and inspects invites addressed by a uint
 * handle. It also sets a transport filter mask. Object parameters travel as VARIANTs, and
 * interface results come back as IDispatch objects requested by IID.
 */
namespace BrideNo {
    using System.Runtime.InteropServices;
    
    
    [ComImport]
    [Guid("40ABB812-AC26-4A05-B828-22FD2C89ECDF")]
    [TypeLibType(TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDual)]
    public interface ISTCGadget2 {
        
        /// <summary>
        /// applicationClasses is marked Optional and marshaled as a VARIANT.
        /// </summary>
        [DispId(1)]
        void Register(
                      [In, MarshalAs(UnmanagedType.BStr)] string appGuid, 
                      [In, MarshalAs(UnmanagedType.BStr)] string protocolGuid, 
                      [In] uint lowestProtocolRev, 
                      [In] uint highestProtocolRev, 
                      [In] bool defaultProtocol, 
                      [In] InviteRules_t inviteRules, 
                      [In, Optional, MarshalAs(UnmanagedType.Struct)] object applicationClasses);

        [DispId(2)]
        void Unregister(
                        [In, MarshalAs(UnmanagedType.BStr)] string appGuid, 
                        [In, MarshalAs(UnmanagedType.BStr)] string protocolGuid);
        
        [DispId(5)]
        void RespondToInvite(
                             [In] uint inviteHandle, 
                             [In] InviteResponse_t response, 
                             [In, Optional, MarshalAs(UnmanagedType.Struct)] object extendedData);
        
        /// <summary>
        /// riid is passed by reference because COM takes the IID as a pointer. The created object
        /// comes back through ppvOut as IDispatch.
        /// </summary>
        [DispId(6)]
        void CreateAuthorizer([In] ref System.Guid riid, [MarshalAs(UnmanagedType.IDispatch)] out object ppvOut);
        
        [DispId(7)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object QueryInviteProperty(
                                   [In] uint inviteHandle, 
                                   [In] InviteProperty_t property, 
                                   [In, MarshalAs(UnmanagedType.BStr)] string localeID);
        
        [DispId(8)]
        void SetInviteProperty(
                               [In] uint inviteHandle, 
                               [In] InviteProperty_t property, 
                               [In, MarshalAs(UnmanagedType.Struct)] object value);
        
        [DispId(20)]
        void QueryExtendedInterface([In] ref System.Guid riid, [MarshalAs(UnmanagedType.IDispatch)] out object ppvOut);

        [DispId(21)]
        void SetAllowedTransports(
                                  [In, MarshalAs(UnmanagedType.BStr)] string pAppGuid, 
                                  [In] uint filterMask);
        
        /// <summary>
        /// PreserveSig is not set, so the uint is the method's out-value, and a failing HRESULT
        /// throws a COMException instead.
        /// </summary>
        [DispId(22)]
        uint GetAllowedTransports();
    }
}
