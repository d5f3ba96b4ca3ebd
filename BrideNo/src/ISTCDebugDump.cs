/*
 * Declares a dual COM interface whose methods each hand back a dump as a BSTR out string; one
 * method dumps a section the caller names.
 */
namespace BrideNo {
    using System.Runtime.InteropServices;
    
    
    [ComImport]
    [Guid("7A8BA51A-F846-4683-B59F-F1275629015C")]
    [TypeLibType(TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDual)]
    public interface ISTCDebugDump {
        
        [DispId(1)]
        void DumpRemoteSessions([Out, MarshalAs(UnmanagedType.BStr)] out string dumpXML);

        [DispId(2)]
        void DumpSessionRouter([Out, MarshalAs(UnmanagedType.BStr)] out string dumpXML);
        
        [DispId(3)]
        void DumpDevices([Out, MarshalAs(UnmanagedType.BStr)] out string dumpXML);
        
        /// <summary>
        /// DispIds need not be consecutive, but each must match the server's dispatch ID for
        /// late-bound calls.
        /// </summary>
        [DispId(5)]
        void DumpSection([In, MarshalAs(UnmanagedType.BStr)] string section, [Out, MarshalAs(UnmanagedType.BStr)] out string dumpXML);
    }
}
