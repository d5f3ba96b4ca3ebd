/*
 * Handler for DeviceNameChanged, receiving the new name, which crosses COM as a BSTR and arrives
 * as a string.
 */
namespace BrisaTec
{
    [global::System.Runtime.InteropServices.ComVisibleAttribute(false)]
    public delegate void _IIdentityRegistrationEvents_DeviceNameChangedEventHandler([global::System.Runtime.InteropServices.In()] [global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)] string newName);
}
