/*
 * Declares the COM dual interface of a monitor that locates child entities from a base entity and
 * a path, brackets property changes in update transactions, controls logging, and writes lines to
 * a console or a named service. Calls go straight to the COM object, and DispIds 2 to 12 and the
 * declaration order must stay as they are for late- and early-bound callers.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security.Permissions;
using System.Runtime.InteropServices.CustomMarshalers;

namespace BrideNo
{
    /// <summary>
    ///  Interface IServiceMonitor
    /// </summary>
    [Guid("8016A3E6-D9C5-4A60-BEFC-08CC653CCC9F")]
    [ComImport]
    [TypeLibType(TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDual)]
    public interface IServiceMonitor
    {

        #region Methods

        [DispId(2)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.Interface)]
        ServiceEntity FindChild([In] [MarshalAs(UnmanagedType.Interface)] ServiceEntity @base, [In] [MarshalAs(UnmanagedType.BStr)] string path);

        /// <summary>
        /// BeginUpdate returns a uint that EndUpdate takes as transactionID together with the
        /// commitChanges flag; IServiceEntity.SetProperty takes a transactionID of the same type.
        /// </summary>
        [DispId(3)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        uint BeginUpdate();

        [DispId(4)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void EndUpdate([In] uint transactionID, [In] bool commitChanges);

        /// <summary>
        /// Severity and logging classes are read and written in get and set pairs; the severity
        /// crosses as the underlying integer of LogSeverity_t, so that enum's member order matters
        /// here.
        /// </summary>
        [DispId(5)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        LogSeverity_t GetLogSeverity();

        [DispId(6)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void SetLogSeverity([In] LogSeverity_t logSeverity);

        [DispId(7)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetLoggingClasses();

        [DispId(8)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void SetLoggingClasses([In] [MarshalAs(UnmanagedType.BStr)] string classes);

        [DispId(9)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        bool IsLogEnabled();

        [DispId(10)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void EnableLog([In] bool enabled);

        [DispId(11)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void WriteConsole([In] [MarshalAs(UnmanagedType.BStr)] string consoleLine);

        [DispId(12)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void WriteService([In] [MarshalAs(UnmanagedType.BStr)] string serviceName, [In] int serviceCookie, [In] [MarshalAs(UnmanagedType.BStr)] string command);

        #endregion

    }
}
