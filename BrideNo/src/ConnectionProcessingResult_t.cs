/*
 * Six results of processing a connection, numbered 0 to 5 in order.
 */
namespace BrideNo
{
    public enum ConnectionProcessingResult_t
    {
        NotInterested = 0,
        Accepted = 1,
        Rejected = 2,
        ExpectedAndIgnored = 3,
        TimedOutNotSeen = 4,
        TimedOutWithoutDecision = 5,
    }
}
