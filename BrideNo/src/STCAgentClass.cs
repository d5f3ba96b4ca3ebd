/*
 * Declares a creatable COM class whose members are all extern and runtime-implemented, so
 * constructing it creates the COM object by its Guid and every call and event subscription is
 * forwarded to that object. It starts and stops an agent for an application identified by a
 * string, writes log entries tagged with level, process and thread, toggles TCP communications,
 * and exposes the IObjectSafety option methods. Log updates come back through the
 * AgentLoggingUpdate event, raised from the _ISTCAgentEvents source interface named in the
 * attribute list.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security.Permissions;

namespace BrideNo
{
    /// <summary>
    ///   Class STCAgentClass
    /// </summary>
    [ComSourceInterfaces("BrideNo._ISTCAgentEvents\0\0")]
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("EE9FD4B5-7CF7-458C-B644-79AC6A43BB38")]
    [TypeLibType(TypeLibTypeFlags.FCanCreate)]
    [ComImport]
    public class STCAgentClass : ISTCAgent, STCAgent, _ISTCAgentEvents_Event, IObjectSafety
    {
        #region ISTCAgent Methods

        /// <summary>
        /// DispIds 1 to 5 identify these members to late-bound callers; isDataLoggingAvailable
        /// crosses as a 16-bit short and processID as a 32-bit int.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(1)]
        public virtual extern void StartAgent([MarshalAs(UnmanagedType.BStr)] string pAppGuid, [MarshalAs(UnmanagedType.BStr)] string pAppName, int loggingMode, [MarshalAs(UnmanagedType.BStr)] string pPath, int tag, int logLevel, short isDataLoggingAvailable, int processID);

        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(2)]
        public virtual extern void StopAgent([MarshalAs(UnmanagedType.BStr)] string appGuid);

        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(3)]
        public virtual extern void WriteLog([MarshalAs(UnmanagedType.BStr)] string pAppGuid, int tag, int logLevel, int processID, int threadID, [MarshalAs(UnmanagedType.BStr)] string pMessage, int sizeInBytes, int checkSum, [MarshalAs(UnmanagedType.BStr)] string dataAsText, [MarshalAs(UnmanagedType.BStr)] string internalMsg);

        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(4)]
        public virtual extern void SetAgentTCPCommunications(int nEnable);

        /// <summary>
        /// pEnable is passed by reference, so the current setting is written back into the caller's
        /// variable.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(5)]
        public virtual extern void GetAgentTCPCommunications(ref int pEnable);

        #endregion

        #region IObjectSafety Methods

        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        public virtual extern void GetInterfaceSafetyOptions([In] ref Guid riid, out uint pdwSupportedOptions, out uint pdwEnabledOptions);

        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        public virtual extern void SetInterfaceSafetyOptions([In] ref Guid riid, [In] uint dwOptionSetMask, [In] uint dwEnabledOptions);

        #endregion

        #region _ISTCAgentEvents_Event Events

        [method: MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        public virtual extern event _ISTCAgentEvents_AgentLoggingUpdateEventHandler AgentLoggingUpdate;

        #endregion
    }
}
