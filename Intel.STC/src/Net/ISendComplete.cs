namespace Intel.STC.Net
{
    /// <summary>
    /// A queued send that counts its takers: AddRef once a stream takes it, Release once that
    /// stream is done with it.
    /// </summary>
    public interface ISendComplete
    {
        void AddRef();

        void Release();
    }
}
