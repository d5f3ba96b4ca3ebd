/*
 * Two values, 0 and 1, choosing between any invitee and all invitees.
 */
namespace BrideNo
{
    public enum CallbackAction_t
    {
        ForAnyInvitee = 0,
        ForAllInvitees = 1,
    }
}
