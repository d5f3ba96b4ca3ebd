namespace Intel.STC.Api
{
    /// <summary>
    /// Where the agent writes the entries of an application.
    /// </summary>
    public enum STCLoggingMode
    {
        LogToFile = 1
    }
}
