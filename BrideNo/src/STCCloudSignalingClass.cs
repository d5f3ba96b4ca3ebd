/*
 * Declares a managed proxy for a COM class. Creating it with new activates the COM object
 * registered under the class GUID, and each extern method is forwarded by the runtime to that
 * object. The two send methods are reached through the class's dispatch interface by DispId, and
 * the two option methods through the IObjectSafety vtable. Events from the source interface named
 * in ComSourceInterfaces reach managed handlers through _ISTCCloudSignalingEvents_Event. A failing
 * HRESULT from any call surfaces as a thrown exception rather than a return code.
 */
using System;
using System.Runtime.InteropServices;
namespace BrideNo
{
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.ClassInterfaceAttribute(System.Runtime.InteropServices.ClassInterfaceType.None)]
    [System.Runtime.InteropServices.ComSourceInterfacesAttribute("BrideNo._ISTCCloudSignalingEvents\0\0")]
    [System.Runtime.InteropServices.GuidAttribute("A44E67AA-BA5B-40A1-A32B-CA14A32D95D6")]
    [System.Runtime.InteropServices.TypeLibTypeAttribute(System.Runtime.InteropServices.TypeLibTypeFlags.FCanCreate)]
    public partial class STCCloudSignalingClass : ISTCCloudSignaling, STCCloudSignaling, _ISTCCloudSignalingEvents_Event, IObjectSafety
    {
        
        /// <summary>
        /// Both strings are copied into BSTRs for the call and freed afterward. A null string
        /// passes as a null BSTR. The DispId must keep matching the type library, or late-bound
        /// callers reach the wrong member.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(1)]
        public virtual extern void SendDataSignalByJid([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string fulljid, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string message);
        
        /// <summary>
        /// Takes the same string pair shape as SendDataSignalByJid, but with sessionID as the first
        /// argument instead of fulljid.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(2)]
        public virtual extern void SendDataSignal([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string sessionID, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string message);
        
        /// <summary>
        /// For the interface identified by riid, the COM object returns its supported option bits
        /// and its enabled option bits.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void GetInterfaceSafetyOptions([System.Runtime.InteropServices.InAttribute()] ref System.Guid riid, out uint pdwSupportedOptions, out uint pdwEnabledOptions);
        
        /// <summary>
        /// Under IObjectSafety rules, only the bits set in dwOptionSetMask change, each taking the
        /// matching bit of dwEnabledOptions. For example, a mask of 3 with enabled options of 1
        /// sets bit 0 and clears bit 1.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void SetInterfaceSafetyOptions([System.Runtime.InteropServices.InAttribute()] ref System.Guid riid, [System.Runtime.InteropServices.InAttribute()] uint dwOptionSetMask, [System.Runtime.InteropServices.InAttribute()] uint dwEnabledOptions);
    }
}
