namespace Intel.STC.Api
{
    /// <summary>
    /// Part that writes an agent log entry. Each is one bit, so StartAgent's tag is the mask of
    /// the modules the agent keeps (63 keeps the first six).
    /// </summary>
    public enum STCLoggingModule
    {
        LogModule_Base = 0x1,
        LogModule_API = 0x2,
        LogModule_Registration = 0x4,
        LogModule_ProximityDiscovery = 0x8,
        LogModule_Cloud = 0x10,
        LogModule_Application = 0x20,
        LogModule_GUI = 0x40,
        LogModule_Crowd = 0x80,
        LogModule_CCFManager = 0x100
    }
}
