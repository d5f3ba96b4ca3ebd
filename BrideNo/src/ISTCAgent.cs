/*
 * Declares a dual COM interface, bound by the given IID, for starting and stopping an agent keyed
 * by an application GUID string, sending it log records and switching its TCP communications. No
 * method sets PreserveSig, so a failing HRESULT is raised as an exception.
 */
namespace BrideNo {
    using System.Runtime.InteropServices;
    
    
    /// <summary>
    /// Keep the methods in this order: a ComImport dual interface is called through vtable slots
    /// that follow declaration order.
    /// </summary>
    [ComImport]
    [Guid("041F25CB-0464-4CBB-B584-2EF6F8D0BFFD")]
    [TypeLibType(TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDual)]
    public interface ISTCAgent {
        
        [DispId(1)]
        void StartAgent(
                        [In, MarshalAs(UnmanagedType.BStr)] string pAppGuid, 
                        [In, MarshalAs(UnmanagedType.BStr)] string pAppName, 
                        [In] int loggingMode, 
                        [In, MarshalAs(UnmanagedType.BStr)] string pPath, 
                        [In] int tag, 
                        [In] int logLevel, 
                        [In] short isDataLoggingAvailable, 
                        [In] int processID);

        [DispId(2)]
        void StopAgent([In, MarshalAs(UnmanagedType.BStr)] string appGuid);
        
        [DispId(3)]
        void WriteLog(
                      [In, MarshalAs(UnmanagedType.BStr)] string pAppGuid, 
                      [In] int tag, 
                      [In] int logLevel, 
                      [In] int processID, 
                      [In] int threadID, 
                      [In, MarshalAs(UnmanagedType.BStr)] string pMessage, 
                      [In] int sizeInBytes, 
                      [In] int checkSum, 
                      [In, MarshalAs(UnmanagedType.BStr)] string dataAsText, 
                      [In, MarshalAs(UnmanagedType.BStr)] string internalMsg);
        
        [DispId(4)]
        void SetAgentTCPCommunications([In] int nEnable);
        
        /// <summary>
        /// pEnable is marshaled both ways, so the caller's value goes in and the server's setting
        /// comes back in the same variable.
        /// </summary>
        [DispId(5)]
        void GetAgentTCPCommunications([In, Out] ref int pEnable);
    }
}
