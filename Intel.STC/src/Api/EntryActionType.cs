namespace Intel.STC.Api
{
    /// <summary>
    /// Why a connection with a remote session did not start or ended.
    /// </summary>
    public enum EntryActionType
    {
        Disconnect,
        RejectedInvite,
        Timedout
    }
}
