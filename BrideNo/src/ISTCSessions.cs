/*
 * Declares a dual COM interface for refreshing the session list, filtering session updates,
 * reading one session record as XML, and getting or setting a remote session's access mask.
 */
namespace BrideNo 
{
	using System.Runtime.InteropServices;

    /// <summary>
    /// *****************ISTCSessions Interface********************* 
    /// </summary>
    [ComImport()]
    [Guid("9DB7A928-725D-4B29-929E-EE1A9AF5DB48")]
    [TypeLibType(TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDual)]
    public interface ISTCSessions
    {
        [DispId(0x00000001)]
        void RefreshSessions();
        /// <summary>
        /// filterMask is a plain uint; GetSessionRecord takes the same kind of mask along with an
        /// optional VARIANT extendedPropertyList.
        /// </summary>
        [DispId(0x00000002)]
        void SetSessionUpdateFilter([In] bool includeProperty, uint filterMask, [In][MarshalAs(UnmanagedType.BStr)] string extendedPropertyName);
        [DispId(0x00000003)]
        void GetSessionRecord([In][MarshalAs(UnmanagedType.BStr)] string sessionGUID, uint filterMask, [MarshalAs(UnmanagedType.BStr)] out string sessionRecordXML, [In][Optional][MarshalAs(UnmanagedType.Struct)] object extendedPropertyList);
        [DispId(0x00000004)]
        UserAccess_t GetUserAccess([In][MarshalAs(UnmanagedType.BStr)] string remoteSessionGUID);
        /// <summary>
        /// setMask is a bool that crosses as a VARIANT_BOOL, passed alongside the UserAccess_t
        /// mask.
        /// </summary>
        [DispId(0x00000005)]
        void SetUserAccess([In][MarshalAs(UnmanagedType.BStr)] string remoteSessionGUID, [In] bool setMask, [In] UserAccess_t userAccessMask);
        [DispId(0x00000006)]
        void Dummy(UpdateFilter_t reserved);
    }
}
