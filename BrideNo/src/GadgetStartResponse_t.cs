/*
 * The outcome passed to ISTCInviteAssistant.RespondToGadgetStart: started, not found, or timed
 * out.
 */
namespace BrideNo
{
    public enum GadgetStartResponse_t
    {
        GadgetStarted = 0,
        GadgetNotFound = 1,
        GadgetStartTimedOut = 2,
    }
}
