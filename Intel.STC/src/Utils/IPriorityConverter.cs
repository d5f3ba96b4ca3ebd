namespace Intel.STC.Utils
{
    /// <summary>
    /// Maps a priority onto a queue index; 0 is served first and PriorityCount - 1 last.
    /// </summary>
    public interface IPriorityConverter<P>
    {
        int Convert(P priority);

        int PriorityCount { get; }
    }
}
