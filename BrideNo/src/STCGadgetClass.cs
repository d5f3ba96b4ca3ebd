/*
 * Declares a managed proxy for a COM class that registers an application against a protocol GUID,
 * responds to invites named by uint handles, and reads or writes invite properties. Several of its
 * methods carry FHidden, so type-library browsers hide them while managed code can still call
 * them. Every extern call is forwarded by the runtime to the COM object created from the class
 * GUID, and a failing HRESULT becomes an exception. Events from _ISTCGadgetEvents reach managed
 * handlers through _ISTCGadgetEvents_Event. The IObjectSafety pair is reached by vtable rather
 * than by DispId.
 */
using System;
using System.Runtime.InteropServices;
namespace BrideNo
{
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.GuidAttribute("CC64FA49-576F-4EE8-ADB0-0ADC45A09B00")]
    [System.Runtime.InteropServices.ClassInterfaceAttribute(System.Runtime.InteropServices.ClassInterfaceType.None)]
    [System.Runtime.InteropServices.ComSourceInterfacesAttribute("BrideNo._ISTCGadgetEvents\0\0")]
    [System.Runtime.InteropServices.TypeLibTypeAttribute(System.Runtime.InteropServices.TypeLibTypeFlags.FCanCreate)]
    public partial class STCGadgetClass : ISTCGadget, STCGadget, _ISTCGadgetEvents_Event, IObjectSafety
    {
        
        /// <summary>
        /// The parameters match those of Register in STCGadget2Class. bool marshals as a
        /// VARIANT_BOOL, inviteRules as its enum's integer value, and applicationClasses as an
        /// optional VARIANT that callers may omit.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(1)]
        public virtual extern void Register([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string appGuid, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string protocolGuid, [System.Runtime.InteropServices.InAttribute()] uint lowestProtocolRev, [System.Runtime.InteropServices.InAttribute()] uint highestProtocolRev, [System.Runtime.InteropServices.InAttribute()] bool defaultProtocol, [System.Runtime.InteropServices.InAttribute()] InviteRules_t inviteRules, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OptionalAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)] object applicationClasses);
        
        /// <summary>
        /// Takes the same two BSTR parameters as the first two of Register.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(2)]
        public virtual extern void Unregister([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string appGuid, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string protocolGuid);
        
        /// <summary>
        /// Takes only the handle and the response; there is no extended-data argument as in
        /// STCGadget2Class.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(5)]
        public virtual extern void RespondToInvite([System.Runtime.InteropServices.InAttribute()] uint inviteHandle, [System.Runtime.InteropServices.InAttribute()] InviteResponse_t response);
        
        /// <summary>
        /// FHidden only hides the method from tools that read the type library; the call itself
        /// goes through like any other. All four strings are copied into BSTRs for the call, and a
        /// null passes as a null BSTR.
        /// </summary>
        [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(6)]
        public virtual extern void CheckCloudAuthorization([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string appKeyGuid, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string appSecretKey, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string appTypeID, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string localPath);
        
        /// <summary>
        /// Also hidden. It takes three BSTRs, one of which is appTypeID, a parameter that
        /// CheckCloudAuthorization and RegisterApplicationWithCloud take as well.
        /// </summary>
        [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(7)]
        public virtual extern void CompleteCloudAuthorization([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string appTypeID, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string TokenValue, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string TokenType);
        
        /// <summary>
        /// IsCommunicationCertificateRequired is an int, not a bool, so it goes across as a plain
        /// 32-bit integer rather than a VARIANT_BOOL. Any value the caller passes reaches the COM
        /// object unchanged.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)]
        [System.Runtime.InteropServices.DispIdAttribute(8)]
        public virtual extern void RegisterApplicationWithCloud([System.Runtime.InteropServices.InAttribute()] int IsCommunicationCertificateRequired, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string appTypeID, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string serviceName, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string Role);
        
        /// <summary>
        /// Has neither parameters nor a return value. From managed code, the only outcome of the
        /// call is that it either returns normally or throws when the HRESULT fails.
        /// </summary>
        [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(9)]
        public virtual extern void GetLoginPageUrl();
        
        /// <summary>
        /// Also hidden. The nonce string goes across as a BSTR, and nothing comes back.
        /// </summary>
        [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(10)]
        public virtual extern void SetNonce([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string nonce);
        
        /// <summary>
        /// The marshaler turns the returned BSTR into a managed string and frees it, so a null BSTR
        /// arrives as null.
        /// </summary>
        [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(11)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        public virtual extern string GetExpirationStatus();
        
        /// <summary>
        /// Also hidden, with no arguments. Success or an exception is all the caller sees.
        /// </summary>
        [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(12)]
        public virtual extern void CancelCloudRegistration();
        
        /// <summary>
        /// Same shape as CreateAuthorizer in STCGadget2Class, but under DispId 13 instead of 6.
        /// Late-bound code therefore cannot reuse dispatch ids across the two classes.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(13)]
        public virtual extern void CreateAuthorizer([System.Runtime.InteropServices.InAttribute()] ref System.Guid riid, [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.IDispatch)] out object ppvOut);
        
        /// <summary>
        /// The returned VARIANT becomes an object whose runtime type depends on the property. It
        /// uses DispId 14 here, against 7 in STCGadget2Class.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(14)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)]
        public virtual extern object QueryInviteProperty([System.Runtime.InteropServices.InAttribute()] uint inviteHandle, [System.Runtime.InteropServices.InAttribute()] InviteProperty_t property, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string localeID);
        
        /// <summary>
        /// value is packed into a VARIANT by its runtime type; a null passes as an empty VARIANT.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(15)]
        public virtual extern void SetInviteProperty([System.Runtime.InteropServices.InAttribute()] uint inviteHandle, [System.Runtime.InteropServices.InAttribute()] InviteProperty_t property, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)] object value);
        
        /// <summary>
        /// Reports the supported and enabled option bits for the interface identified by riid.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void GetInterfaceSafetyOptions([System.Runtime.InteropServices.InAttribute()] ref System.Guid riid, out uint pdwSupportedOptions, out uint pdwEnabledOptions);
        
        /// <summary>
        /// Only the bits set in dwOptionSetMask change, each taking the matching bit of
        /// dwEnabledOptions. For example, a mask of 2 with enabled options of 0 clears bit 1 and
        /// leaves bit 0 as it was.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void SetInterfaceSafetyOptions([System.Runtime.InteropServices.InAttribute()] ref System.Guid riid, [System.Runtime.InteropServices.InAttribute()] uint dwOptionSetMask, [System.Runtime.InteropServices.InAttribute()] uint dwEnabledOptions);
    }
}
