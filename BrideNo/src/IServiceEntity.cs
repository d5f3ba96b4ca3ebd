/*
 * Declares the COM dual interface through which managed code reaches an entity object: callers
 * subscribe and unsubscribe, walk to child entities by path, read and write named properties held
 * as VARIANTs, and invoke verbs. Each method is runtime-implemented, so every call is forwarded to
 * the underlying COM object and a failing HRESULT surfaces as an exception. Subscribe and
 * SubscribeProperty return uint ids that the matching Unsubscribe methods take back.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security.Permissions;
using System.Runtime.InteropServices.CustomMarshalers;

namespace BrideNo
{
    /// <summary>
    ///  Interface IServiceEntity
    /// </summary>
    [TypeLibType(TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDual)]
    [Guid("50CD8D5F-804C-4ECB-8524-569BA3CDAAA0")]
    [ComImport]
    public interface IServiceEntity
    {

        #region Methods

        /// <summary>
        /// The DispId values serve late-bound callers and the declaration order sets the vtable
        /// slots for early-bound ones, so neither should be changed or reordered.
        /// </summary>
        [DispId(3)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        uint Subscribe();
        
        [DispId(4)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void Unsubscribe([In] uint subscriptionID);

        [DispId(5)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.Interface)]
        ServiceEntity GetChild([In] [MarshalAs(UnmanagedType.BStr)] string path);

        [DispId(6)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object GetProperty([In] [MarshalAs(UnmanagedType.BStr)] string prop);

        /// <summary>
        /// transactionID has the same uint type that IServiceMonitor.BeginUpdate returns and
        /// EndUpdate takes, so a value from BeginUpdate can be passed here.
        /// </summary>
        [DispId(7)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void SetProperty([In] [MarshalAs(UnmanagedType.BStr)] string prop, [In] [MarshalAs(UnmanagedType.Struct)] object value, [In] uint transactionID);

        [DispId(8)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void InvokeVerb([In] [MarshalAs(UnmanagedType.BStr)] string verb, [In] [MarshalAs(UnmanagedType.Struct)] object parameters);

        [DispId(9)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        uint SubscribeProperty([In] [MarshalAs(UnmanagedType.BStr)] string propName, [In] PropertyNameInterpretation_t interpretation);

        [DispId(10)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void UnsubscribeProperty([In] uint subscriptionID);

        #endregion

    }
}
