namespace ShareLink.GoogleAnalytics
{
    public enum Category
    {
        ActiveUser,
        Connection,
        Discovery,
        Invitation,
        TotalTransfer,
        TransferSize,
        TransferStatus,
        TransferType,
        UserOperation
    }

    public enum ActiveUser
    {
        NewUser,
        ReturningUser
    }

    public enum Status
    {
        Success,
        Failed,
        Cancel,
        Reject
    }

    public enum RemoteType
    {
        Unknown,
        Windows,
        Android
    }

    public enum TransferType
    {
        Send,
        Receive
    }

    public enum ProtocolType
    {
        CCF,
        TCP
    }

    public enum UserOperation
    {
        Menu,
        TrustList,
        Update
    }

    public enum Discovery
    {
        Count,
        FirstFound,
        Invite,
        Quit
    }

    /// <summary>
    /// Custom dimension indexes (cd1, cd2...); the count of names bounds the indexes read back
    /// from the queue. 3 and 4 are not sent by this program.
    /// </summary>
    public enum GACustomDimensions
    {
        RemoteType = 1,
        TransferType = 2,
        Reserved3 = 3,
        Reserved4 = 4,
        ProtocolType = 5
    }
}
