namespace Intel.STC.Api
{
    /// <summary>
    /// How an invitee answered; FAILED when the invite ended without an answer (no connection,
    /// application missing or cancelled).
    /// </summary>
    public enum InviteResponse
    {
        ACCEPTED,
        REJECTED,
        TIMEDOUT,
        FAILED
    }
}
