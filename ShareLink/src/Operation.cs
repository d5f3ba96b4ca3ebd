using System.IO;

/// <summary>
/// One PUT or GET: the headers that came in, and the body as a stream.
/// </summary>
public abstract class Operation
{
    public abstract HeaderSet getReceivedHeader();

    /// <summary>
    /// The body received. Read returns 0 once the last packet's body is used up.
    /// </summary>
    public abstract Stream openInputStream();

    /// <summary>
    /// The most body bytes one packet can carry.
    /// </summary>
    public abstract int getMaxPacketSize();
}
