/*
 * Declares an IUnknown-based enumerator over VARIANT items that extends stdole.IEnumVARIANT,
 * redeclaring Next, Skip, Reset and Clone so their order matches the COM vtable slots after
 * IUnknown. Clone hands the copied enumerator back through EnumeratorToEnumVariantMarshaler as a
 * managed IEnumerator.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security.Permissions;
using System.Runtime.InteropServices.CustomMarshalers;
using System.Collections;

namespace BrideNo
{
    /// <summary>
    ///  Interface IServiceEntityEnum
    /// </summary>
    [Guid("2B7F43BA-6457-4463-9D27-F90B2345E7FB")]
    [ComImport]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [TypeLibType(TypeLibTypeFlags.FNonExtensible)]
    public interface IServiceEntityEnum : stdole.IEnumVARIANT
    {

        #region Methods

        /// <summary>
        /// Because the method returns void, only failing HRESULTs throw; reaching the end is seen
        /// only through pceltFetched coming back smaller than celt.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void Next([In] uint celt, [In] [MarshalAs(UnmanagedType.Struct)] ref object rgvar, out uint pceltFetched);

        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void Skip([In] uint celt);

        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void Reset();

        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void Clone([MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef=typeof(EnumeratorToEnumVariantMarshaler))] out IEnumerator ppenum);

        #endregion

    }
}
