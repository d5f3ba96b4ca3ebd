namespace Intel.STC.Cloud
{
    /// <summary>
    /// Callback that receives the result of a request.
    /// </summary>
    public delegate void MessageEventHandler<T>(object sender, T message);
}
