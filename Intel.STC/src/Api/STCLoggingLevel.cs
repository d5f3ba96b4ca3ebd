namespace Intel.STC.Api
{
    /// <summary>
    /// Severity of an agent log entry, rising from Verbose to Fatal; StartAgent's level is the
    /// lowest one the agent keeps.
    /// </summary>
    public enum STCLoggingLevel
    {
        LogLevel_Verbose,
        LogLevel_Debug,
        LogLevel_Config,
        LogLevel_Info,
        LogLevel_Warning,
        LogLevel_Error,
        LogLevel_Fatal
    }
}
