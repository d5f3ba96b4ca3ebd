/*
 * Labels an event as entering a state, leaving it, or standing alone.
 */
namespace BrideNo
{
    public enum EventType_t
    {
        EnterState = 0,
        LeaveState = 1,
        SingleEvent = 2,
    }
}
