namespace ShareLink
{
    /// <summary>
    /// Stored as a byte in the trust list table. Unknown is a device never asked about, None the
    /// user closing the question, Never a refused device and Already_Trust a trusted one.
    /// </summary>
    public enum TrustState : byte
    {
        Unknown = 0,
        None = 1,
        Never = 2,
        Already_Trust = 3
    }
}
