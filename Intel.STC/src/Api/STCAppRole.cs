namespace Intel.STC.Api
{
    /// <summary>
    /// SERVER: launched for a remote session and invites it; CLIENT: waits for invitations.
    /// </summary>
    public enum STCAppRole
    {
        SERVER,
        CLIENT
    }
}
