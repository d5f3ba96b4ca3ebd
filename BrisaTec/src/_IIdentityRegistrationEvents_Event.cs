/*
 * Declares four .NET events (screen name, device name, avatar and shutting down) that stand for
 * the COM source interface _IIdentityRegistrationEvents.
 */
namespace BrisaTec
{
    /// <summary>
    /// ComEventInterface links these events to _IIdentityRegistrationEvents and to
    /// _IIdentityRegistrationEvents_EventProvider, which the runtime creates to carry subscriptions
    /// through to the COM object.
    /// </summary>
    [global::System.Runtime.InteropServices.ComEventInterfaceAttribute(typeof(global::BrisaTec._IIdentityRegistrationEvents), typeof(global::BrisaTec._IIdentityRegistrationEvents_EventProvider))]
    [global::System.Runtime.InteropServices.TypeLibTypeAttribute((global::System.Runtime.InteropServices.TypeLibTypeFlags.FHidden))]
    [global::System.Runtime.InteropServices.ComVisibleAttribute(false)]
    public interface _IIdentityRegistrationEvents_Event
    {
        event global::BrisaTec._IIdentityRegistrationEvents_ScreenNameChangedEventHandler ScreenNameChanged;

        event global::BrisaTec._IIdentityRegistrationEvents_DeviceNameChangedEventHandler DeviceNameChanged;

        event global::BrisaTec._IIdentityRegistrationEvents_AvatarChangedEventHandler AvatarChanged;

        event global::BrisaTec._IIdentityRegistrationEvents_ShuttingDownEventHandler ShuttingDown;
    }
}
