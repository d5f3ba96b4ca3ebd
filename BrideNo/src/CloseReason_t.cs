/*
 * Two values for how a close ended: gracefully (0) or abandoned (1).
 */
namespace BrideNo
{
    public enum CloseReason_t
    {
        ClosedGracefully = 0,
        ClosedAbandoned = 1,
    }
}
