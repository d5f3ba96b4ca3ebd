namespace Intel.Wireless.ConnectCenter.Common
{
    /// <summary>
    /// Area a trace belongs to; Logging picks the level of the module (None uses the default level).
    /// </summary>
    public enum TraceModule
    {
        None,
        App,
        STC,
        Cloud,
        People,
        Crowd,
        Gadgets,
        Options,
        FileTransfer,
        Chat,
        ICCSystemTray
    }
}
