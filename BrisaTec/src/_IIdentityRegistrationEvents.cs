/*
 * Declares the callbacks the COM object makes to report a new screen name, a new device name, an
 * avatar change and a coming shutdown. As an IDispatch-only interface, calls arrive through Invoke
 * by DispId, so the numbers 99 to 102 must match the server's while member order does not matter.
 * _IIdentityRegistrationEvents_SinkHelper implements it and turns each callback into a delegate
 * call.
 */
namespace BrisaTec
{
    [global::System.Runtime.InteropServices.ComImportAttribute()]
    [global::System.Runtime.InteropServices.GuidAttribute("E0374B77-70D3-48F6-A6F3-1C0CA13EB44D")]
    [global::System.Runtime.InteropServices.InterfaceTypeAttribute(global::System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIDispatch)]
    [global::System.Runtime.InteropServices.TypeLibTypeAttribute((global::System.Runtime.InteropServices.TypeLibTypeFlags.FDispatchable))]
    public interface _IIdentityRegistrationEvents
    {
        /// <summary>
        /// Name callbacks carry the new value as a BSTR, converted to a string before the sink sees
        /// it.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute((global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall))]
        [global::System.Runtime.InteropServices.DispIdAttribute(99)]
        void ScreenNameChanged([global::System.Runtime.InteropServices.InAttribute()] [global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)] string newName);

        [global::System.Runtime.CompilerServices.MethodImplAttribute((global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall))]
        [global::System.Runtime.InteropServices.DispIdAttribute(100)]
        void DeviceNameChanged([global::System.Runtime.InteropServices.InAttribute()] [global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)] string newName);

        /// <summary>
        /// Carries no data, so a listener learns only that the avatar changed and reads LocalAvatar
        /// to get the new one.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute((global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall))]
        [global::System.Runtime.InteropServices.DispIdAttribute(101)]
        void AvatarChanged();

        /// <summary>
        /// The millisecond count arrives as a plain int.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute((global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall))]
        [global::System.Runtime.InteropServices.DispIdAttribute(102)]
        void ShuttingDown([global::System.Runtime.InteropServices.InAttribute()] int timeInMilliseconds);
    }
}
