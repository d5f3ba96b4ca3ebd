/*
 * Two values, 0 and 1: proceed normally or take no action.
 */
namespace BrideNo
{
    public enum ConnectTimeoutAction_t
    {
        ProceedNormally = 0,
        TakeNoAction = 1,
    }
}
