/*
 * Declares a managed proxy for a COM class that sends invites and then works on them by uint
 * handle. InviteUsers and ConnectNewStream each return a uint, the same type as the inviteHandle
 * taken by the status, cancel, renegotiate and property methods. Each extern call is forwarded by
 * the runtime to the COM object created from the class GUID, and a failing HRESULT becomes an
 * exception instead of a return value. Events from _ISTCInvite2Events reach managed handlers
 * through _ISTCInvite2Events_Event. The IObjectSafety pair is reached by vtable rather than by
 * DispId.
 */
using System;
using System.Runtime.InteropServices;
namespace BrideNo
{
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.ClassInterfaceAttribute(System.Runtime.InteropServices.ClassInterfaceType.None)]
    [System.Runtime.InteropServices.TypeLibTypeAttribute(System.Runtime.InteropServices.TypeLibTypeFlags.FCanCreate)]
    [System.Runtime.InteropServices.ComSourceInterfacesAttribute("BrideNo._ISTCInvite2Events\0\0")]
    [System.Runtime.InteropServices.GuidAttribute("7EEA5D8C-0CD3-4CD2-9CD7-7AA55936FC77")]
    public partial class STCInvite2Class : ISTCInvite2, STCInvite2, _ISTCInvite2Events_Event, IObjectSafety
    {
        
        /// <summary>
        /// oobData is not optional, so every call must supply it; a null passes as an empty
        /// VARIANT. callbackAction goes as its enum's integer value. timeoutMS passes unchanged as
        /// an unsigned 32-bit value. The uint result is whatever the COM method returns.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(1)]
        public virtual extern uint InviteUsers([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string inviteRequest, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)] object oobData, [System.Runtime.InteropServices.InAttribute()] CallbackAction_t callbackAction, [System.Runtime.InteropServices.InAttribute()] uint timeoutMS);
        
        /// <summary>
        /// The status comes back as an integer cast to InviteStatus_t. A value outside the enum's
        /// named members still arrives, just without a matching name.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(2)]
        public virtual extern InviteStatus_t GetInviteStatus([System.Runtime.InteropServices.InAttribute()] uint inviteHandle);
        
        /// <summary>
        /// Returns nothing; success or a thrown exception is the only outcome the caller sees.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(3)]
        public virtual extern void CancelInvite([System.Runtime.InteropServices.InAttribute()] uint inviteHandle);
        
        /// <summary>
        /// Takes two separate handles, inviteHandle and requestHandle, plus a payload passed as a
        /// BSTR, where a null string passes as a null BSTR.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(4)]
        public virtual extern void RespondToRenegotiate([System.Runtime.InteropServices.InAttribute()] uint inviteHandle, [System.Runtime.InteropServices.InAttribute()] uint requestHandle, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string responsePayload);
        
        /// <summary>
        /// Like InviteUsers, it takes a VARIANT oobData that must be supplied and returns a uint.
        /// It differs in taking two BSTRs and no callback action or timeout.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(5)]
        public virtual extern uint ConnectNewStream([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string appInstanceID, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string inviteRequestParams, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)] object oobData);
        
        /// <summary>
        /// The returned VARIANT becomes an object whose runtime type depends on the property, so
        /// callers must check or cast it.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(6)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)]
        public virtual extern object QueryInviteProperty([System.Runtime.InteropServices.InAttribute()] uint inviteHandle, [System.Runtime.InteropServices.InAttribute()] InviteProperty_t property, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string localeID);
        
        /// <summary>
        /// value is packed into a VARIANT by its runtime type; for example, a bool becomes VT_BOOL.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(7)]
        public virtual extern void SetInviteProperty([System.Runtime.InteropServices.InAttribute()] uint inviteHandle, [System.Runtime.InteropServices.InAttribute()] InviteProperty_t property, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)] object value);
        
        /// <summary>
        /// Reports the supported and enabled option bits for the interface identified by riid.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void GetInterfaceSafetyOptions([System.Runtime.InteropServices.InAttribute()] ref System.Guid riid, out uint pdwSupportedOptions, out uint pdwEnabledOptions);
        
        /// <summary>
        /// Only the bits set in dwOptionSetMask change, each taking the matching bit of
        /// dwEnabledOptions.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void SetInterfaceSafetyOptions([System.Runtime.InteropServices.InAttribute()] ref System.Guid riid, [System.Runtime.InteropServices.InAttribute()] uint dwOptionSetMask, [System.Runtime.InteropServices.InAttribute()] uint dwEnabledOptions);
    }
}
