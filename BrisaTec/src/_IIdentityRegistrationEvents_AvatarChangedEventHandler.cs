/*
 * Handler for AvatarChanged; takes no arguments, so no avatar is passed.
 */
namespace BrisaTec
{
    [global::System.Runtime.InteropServices.ComVisibleAttribute(false)]
    public delegate void _IIdentityRegistrationEvents_AvatarChangedEventHandler();
}
