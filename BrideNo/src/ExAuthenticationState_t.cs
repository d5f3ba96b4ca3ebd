/*
 * Names extended authentication outcomes, from no action to cloud sign-in or reauthentication
 * being required.
 */
namespace BrideNo
{
    public enum ExAuthenticationState_t
    {
        ExAuthNoOp = 0,
        ExAuthExtendedParms = 1,
        ExAuthUserCloudAuthRequiredNow = 2,
        ExAuthUserCloudReauthRequiredNow = 3,
        ExtAuthGadgetRegisteredToInvisibleUser = 4,
    }
}
