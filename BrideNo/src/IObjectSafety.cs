/*
 * Declares the COM IObjectSafety contract as an IUnknown-only interface. Calls bind to vtable
 * slots in declared order, so the two methods must keep this order.
 */
namespace BrideNo
{
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.GuidAttribute("CB5BDC81-93C1-11CF-8F20-00805F2CD064")]
    [System.Runtime.InteropServices.InterfaceTypeAttribute(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
    public interface IObjectSafety
    {
        /// <summary>
        /// Reports which option bits the object supports and which are currently enabled, for the
        /// interface named by riid.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void GetInterfaceSafetyOptions([System.Runtime.InteropServices.InAttribute()] ref System.Guid riid, out uint pdwSupportedOptions, out uint pdwEnabledOptions);

        /// <summary>
        /// dwOptionSetMask picks the bits to change and dwEnabledOptions gives their new values;
        /// bits outside the mask keep their current state.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void SetInterfaceSafetyOptions([System.Runtime.InteropServices.InAttribute()] ref System.Guid riid, [System.Runtime.InteropServices.InAttribute()] uint dwOptionSetMask, [System.Runtime.InteropServices.InAttribute()] uint dwEnabledOptions);
    }
}
