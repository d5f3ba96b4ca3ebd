/*
 * Declares a managed proxy for a COM class whose methods register and unregister an application
 * against a protocol GUID and act on invites named by uint handles. None of the methods shown
 * returns such a handle; RespondToInvite, QueryInviteProperty and SetInviteProperty only take one.
 * Every extern call is forwarded by the runtime to the COM object created from the class GUID, and
 * a failing HRESULT becomes an exception. Events from _ISTCGadget2Events arrive through the
 * _ISTCGadget2Events_Event interface. The IObjectSafety pair is reached by vtable rather than by
 * DispId.
 */
using System;
using System.Runtime.InteropServices;
namespace BrideNo
{
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.GuidAttribute("5C2465DC-E6BB-44DC-A497-7E8691632BB7")]
    [System.Runtime.InteropServices.ClassInterfaceAttribute(System.Runtime.InteropServices.ClassInterfaceType.None)]
    [System.Runtime.InteropServices.ComSourceInterfacesAttribute("BrideNo._ISTCGadget2Events\0\0")]
    [System.Runtime.InteropServices.TypeLibTypeAttribute(System.Runtime.InteropServices.TypeLibTypeFlags.FCanCreate)]
    public partial class STCGadget2Class : ISTCGadget2, STCGadget2, _ISTCGadget2Events_Event, IObjectSafety
    {
        
        /// <summary>
        /// The two revision bounds pass unchanged as unsigned 32-bit values. defaultProtocol
        /// marshals as a VARIANT_BOOL, the COM interop default for bool. inviteRules goes across as
        /// its enum's integer value. applicationClasses is optional and travels as a VARIANT, so
        /// callers may leave it out and a null passes as an empty VARIANT.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(1)]
        public virtual extern void Register([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string appGuid, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string protocolGuid, [System.Runtime.InteropServices.InAttribute()] uint lowestProtocolRev, [System.Runtime.InteropServices.InAttribute()] uint highestProtocolRev, [System.Runtime.InteropServices.InAttribute()] bool defaultProtocol, [System.Runtime.InteropServices.InAttribute()] InviteRules_t inviteRules, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OptionalAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)] object applicationClasses);
        
        /// <summary>
        /// Takes the same two BSTR parameters as the first two of Register, with nothing else.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(2)]
        public virtual extern void Unregister([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string appGuid, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string protocolGuid);
        
        /// <summary>
        /// Unlike the two-argument form in STCGadgetClass, this one adds an optional VARIANT
        /// extendedData that callers may omit. The response goes as its enum's integer value.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(5)]
        public virtual extern void RespondToInvite([System.Runtime.InteropServices.InAttribute()] uint inviteHandle, [System.Runtime.InteropServices.InAttribute()] InviteResponse_t response, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OptionalAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)] object extendedData);
        
        /// <summary>
        /// riid selects the interface wanted. The result comes back as an IDispatch pointer wrapped
        /// in a managed object, and casting it to a COM interface makes the runtime query the
        /// object for that interface.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(6)]
        public virtual extern void CreateAuthorizer([System.Runtime.InteropServices.InAttribute()] ref System.Guid riid, [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.IDispatch)] out object ppvOut);
        
        /// <summary>
        /// The property value returns as a VARIANT converted to object, so its runtime type depends
        /// on what the COM object puts in it. Callers must check or cast it.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(7)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)]
        public virtual extern object QueryInviteProperty([System.Runtime.InteropServices.InAttribute()] uint inviteHandle, [System.Runtime.InteropServices.InAttribute()] InviteProperty_t property, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string localeID);
        
        /// <summary>
        /// The managed value is packed into a VARIANT by its runtime type; for example, a string
        /// becomes VT_BSTR and an int becomes VT_I4.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(8)]
        public virtual extern void SetInviteProperty([System.Runtime.InteropServices.InAttribute()] uint inviteHandle, [System.Runtime.InteropServices.InAttribute()] InviteProperty_t property, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)] object value);
        
        /// <summary>
        /// Same shape as CreateAuthorizer, with riid in and an IDispatch-wrapped object out, but
        /// reached through DispId 20.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(20)]
        public virtual extern void QueryExtendedInterface([System.Runtime.InteropServices.InAttribute()] ref System.Guid riid, [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.IDispatch)] out object ppvOut);
        
        /// <summary>
        /// filterMask passes through as an unsigned 32-bit value with no check on the managed side.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(21)]
        public virtual extern void SetAllowedTransports([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string pAppGuid, [System.Runtime.InteropServices.InAttribute()] uint filterMask);
        
        /// <summary>
        /// Takes no arguments, unlike SetAllowedTransports, which takes pAppGuid. The uint comes
        /// from the COM method's return value.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(22)]
        public virtual extern uint GetAllowedTransports();
        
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
