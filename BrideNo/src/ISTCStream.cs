/*
 * Declares a dual COM interface for reading, writing and closing a stream, managing its socket and
 * operation mode, and fetching a controller or the remote instance ID.
 */
namespace BrideNo 
{
	using System.Runtime.InteropServices;

    /// <summary>
    /// *****************ISTCStream Interface********************* 
    /// </summary>
    [ComImport()]
    [Guid("E23CF9CB-C83A-44CA-B8EC-AFFF0BC0DA6B")]
    [TypeLibType(TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDual)]
    public interface ISTCStream
    {
        /// <summary>
        /// Read returns its data as a VARIANT, so callers must check the runtime type before use.
        /// </summary>
        [DispId(0x00000001)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object Read(uint size);
        [DispId(0x00000002)]
        void Write([In][MarshalAs(UnmanagedType.Struct)] object buffer, out uint bytesWritten);
        [DispId(0x00000003)]
        void Close([In] bool graceful);
        [DispId(0x00000004)]
        ushort OpenSocket();
        [DispId(0x00000005)]
        uint CloseSocket();
        [DispId(0x00000006)]
        uint SetOperationMode([In] StreamMode_t mode);
        /// <summary>
        /// riid chooses the controller interface; the object comes back as IDispatch, and casting
        /// it to an imported interface issues a QueryInterface.
        /// </summary>
        [DispId(0x00000007)]
        void GetStreamController([In] ref System.Guid riid,[MarshalAs(UnmanagedType.IDispatch)] out object ppvOut);
        [DispId(0x00000008)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object GetRemoteInstanceID();
    }
}
