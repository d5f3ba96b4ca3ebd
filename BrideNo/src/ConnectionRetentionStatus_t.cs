/*
 * Four states of a connection retention request, numbered 0 to 3.
 */
namespace BrideNo
{
    public enum ConnectionRetentionStatus_t
    {
        RetentionRequestPending = 0,
        ConnectionRetained = 1,
        RequestAbandoned = 2,
        RequestAbandonedLostConnection = 3,
    }
}
