/*
 * Wraps delegates as a Stream. Read and Write forward their arguments to the supplied functions,
 * and disposing runs the close action. A null delegate makes that direction unsupported;
 * ServerOperation passes only a read function, so its body stream is read-only.
 */
using System;
using System.IO;

/// <summary>
/// Body stream of an operation: reads and writes go to the operation, and closing ends the body.
/// </summary>
internal sealed class OperationStream : Stream
{
    private Func<byte[], int, int, int> mRead;
    private Action<byte[], int, int> mWrite;
    private Action mClose;

    public OperationStream(Func<byte[], int, int, int> read, Action<byte[], int, int> write, Action close)
    {
        mRead = read;
        mWrite = write;
        mClose = close;
    }

    /// <summary>
    /// CanRead and CanWrite report only whether the matching delegate was given. Seeking, Length
    /// and Position always throw.
    /// </summary>
    public override bool CanRead { get { return mRead != null; } }
    public override bool CanSeek { get { return false; } }
    public override bool CanWrite { get { return mWrite != null; } }
    public override long Length { get { throw new NotSupportedException(); } }
    public override long Position { get { throw new NotSupportedException(); } set { throw new NotSupportedException(); } }

    public override int Read(byte[] buffer, int offset, int count)
    {
        return mRead(buffer, offset, count);
    }

    public override void Write(byte[] buffer, int offset, int count)
    {
        mWrite(buffer, offset, count);
    }

    public override void Flush()
    {
    }

    public override long Seek(long offset, SeekOrigin origin)
    {
        throw new NotSupportedException();
    }

    public override void SetLength(long value)
    {
        throw new NotSupportedException();
    }

    /// <summary>
    /// The close action runs only on an explicit dispose (disposing true), before the base cleanup.
    /// A finalizer call does not run it.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        if (disposing && mClose != null)
        {
            mClose();
        }
        base.Dispose(disposing);
    }
}
