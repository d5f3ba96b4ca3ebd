/*
 * Handler for ShuttingDown, receiving a millisecond count as a plain int.
 */
namespace BrisaTec
{
    [global::System.Runtime.InteropServices.ComVisibleAttribute(false)]
    public delegate void _IIdentityRegistrationEvents_ShuttingDownEventHandler([global::System.Runtime.InteropServices.In()] int timeInMilliseconds);
}
