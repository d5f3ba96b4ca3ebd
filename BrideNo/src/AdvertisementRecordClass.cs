/*
 * Declares the COM class that new AdvertisementRecord() creates. ClassInterfaceType.None gives it
 * no class interface, so callers reach it only through IAdvertisementRecord, AdvertisementRecord
 * and IObjectSafety.
 */
namespace BrideNo
{
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.ClassInterfaceAttribute(System.Runtime.InteropServices.ClassInterfaceType.None)]
    [System.Runtime.InteropServices.GuidAttribute("AA77F956-6DA8-420F-91A7-8B5C64CB121D")]
    public class AdvertisementRecordClass : BrideNo.IAdvertisementRecord, BrideNo.AdvertisementRecord, BrideNo.IObjectSafety
    {
        /// <summary>
        /// Fills the two out values with the IObjectSafety option bits that interface riid supports
        /// and the bits now enabled.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void GetInterfaceSafetyOptions([System.Runtime.InteropServices.InAttribute()] ref System.Guid riid, out uint pdwSupportedOptions, out uint pdwEnabledOptions);

        /// <summary>
        /// Changes only the bits set in dwOptionSetMask, each taking its value from
        /// dwEnabledOptions.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void SetInterfaceSafetyOptions([System.Runtime.InteropServices.InAttribute()] ref System.Guid riid, [System.Runtime.InteropServices.InAttribute()] uint dwOptionSetMask, [System.Runtime.InteropServices.InAttribute()] uint dwEnabledOptions);
    }
}
