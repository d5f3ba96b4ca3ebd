/*
 * Wraps a COM class whose methods each hand back a text dump through an out string, with every
 * call forwarded by the runtime to the COM object created from the class GUID.
 */
using System.Runtime.InteropServices;
namespace BrideNo
{
    /// <summary>
    /// Unlike the other classes here, this one names no event source and does not implement
    /// IObjectSafety. FCanCreate still lets new create an instance directly.
    /// </summary>
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.GuidAttribute("4462AF8C-5B32-45E0-9AD6-A10745C6C943")]
    [System.Runtime.InteropServices.ClassInterfaceAttribute(System.Runtime.InteropServices.ClassInterfaceType.None)]
    [System.Runtime.InteropServices.TypeLibTypeAttribute(System.Runtime.InteropServices.TypeLibTypeFlags.FCanCreate)]
    public class STCDebugDumpClass : ISTCDebugDump, STCDebugDump
    {
        
        /// <summary>
        /// The marshaler turns the returned BSTR into a managed string and frees the BSTR, so a
        /// null BSTR arrives as null.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(1)]
        public virtual extern void DumpRemoteSessions([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] out string dumpXML);
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(2)]
        public virtual extern void DumpSessionRouter([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] out string dumpXML);
        
        /// <summary>
        /// Same out-only shape as the two dump methods above, reached through DispId 3.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(3)]
        public virtual extern void DumpDevices([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] out string dumpXML);
        
        /// <summary>
        /// The only dump method that takes input: section goes in as a BSTR. Its DispId is 5 and
        /// must stay matched to the type library for late-bound callers.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(5)]
        public virtual extern void DumpSection([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string section, [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] out string dumpXML);
    }
}
