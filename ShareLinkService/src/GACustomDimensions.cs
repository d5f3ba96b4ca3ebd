namespace ShareLinkService
{
    /// <summary>
    /// GA custom dimension indexes the hits carry. SupportDimensionCount counts the names, so
    /// cd5 is restored from the queue only while there are five of them.
    /// </summary>
    public enum GACustomDimensions
    {
        RemoteType = 1,
        TransferType = 2,
        // 3 and 4 are not sent by this version.
        Reserved3 = 3,
        Reserved4 = 4,
        ProtocolType = 5
    }
}
