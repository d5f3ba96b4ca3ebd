using System;
using System.IO;

/// <summary>
/// A PUT from the client side. Body written to the output stream is held until it overflows a
/// packet or getResponseCode() is called; the headers go in the first packet. Each packet is
/// answered before the next goes out. Once the output stream is closed, the last packet carries
/// the final bit and END_OF_BODY. A reply other than CONTINUE ends the operation, and any body
/// still held or written later is dropped. If the link fails the response code becomes -1.
/// </summary>
public sealed class ClientOperation : Operation
{
    private ClientSession mParent;

    // Headers for the first packet; null once sent
    private HeaderSet mRequestHeader;

    private HeaderSet mReplyHeader = new HeaderSet();

    // Body written and not yet sent
    private MemoryStream mPending = new MemoryStream();

    // Body of the replies, and how much of it has been read
    private MemoryStream mReplyBody = new MemoryStream();
    private int mReplyPos;

    private bool mOutputClosed;
    private bool mFinished;
    private int mResponseCode = -1;

    public ClientOperation(ClientSession p, HeaderSet header)
    {
        mParent = p;
        mRequestHeader = header ?? new HeaderSet();
    }

    public Stream openOutputStream()
    {
        return new OperationStream(null, write, closeOutput);
    }

    public override Stream openInputStream()
    {
        return new OperationStream(read, null, null);
    }

    public override HeaderSet getReceivedHeader()
    {
        return mReplyHeader;
    }

    public override int getMaxPacketSize()
    {
        // 3 bytes of packet prefix and 3 of body header
        return mParent.mMaxPacketLength - 6;
    }

    /// <summary>
    /// Sends the body held, with the final bit once the output stream is closed, and returns the
    /// code of the last reply: CONTINUE while the body goes on, then the final code.
    /// </summary>
    public int getResponseCode()
    {
        while (!mFinished && (mPending.Length > 0 || mOutputClosed || mRequestHeader != null))
        {
            sendPacket();
        }
        return mResponseCode;
    }

    /// <summary>
    /// Sends ABORT if the server is in the middle of this operation, and ends it.
    /// </summary>
    public void abort()
    {
        if (mFinished)
        {
            return;
        }
        mFinished = true;
        mPending.SetLength(0);
        if (mRequestHeader == null)
        {
            exchange(ObexHelper.OBEX_OPCODE_ABORT, new byte[0]);
        }
    }

    /// <summary>
    /// Ends the operation; one the server has not finished is aborted.
    /// </summary>
    public void close()
    {
        abort();
    }

    private void write(byte[] buffer, int offset, int count)
    {
        if (mFinished)
        {
            return;
        }
        mPending.Write(buffer, offset, count);
        while (!mFinished && mPending.Length > room())
        {
            sendPacket();
        }
    }

    private void closeOutput()
    {
        mOutputClosed = true;
    }

    private int read(byte[] buffer, int offset, int count)
    {
        int n = Math.Min(count, (int)mReplyBody.Length - mReplyPos);
        Array.Copy(mReplyBody.GetBuffer(), mReplyPos, buffer, offset, n);
        mReplyPos += n;
        return n;
    }

    /// <summary>
    /// Room for body in the next packet.
    /// </summary>
    private int room()
    {
        int head = (mRequestHeader == null) ? 0 : ObexHelper.createHeader(mRequestHeader, false).Length;
        return mParent.mMaxPacketLength - 6 - head;
    }

    /// <summary>
    /// Sends the next packet: the headers if not yet sent, then as much held body as fits.
    /// </summary>
    private void sendPacket()
    {
        int n = (int)Math.Min(mPending.Length, room());
        bool last = mOutputClosed && n == mPending.Length;
        byte[] head = (mRequestHeader == null) ? new byte[0] : ObexHelper.createHeader(mRequestHeader, false);
        mRequestHeader = null;

        byte[] data = new byte[head.Length + 3 + n];
        Array.Copy(head, data, head.Length);
        data[head.Length] = (byte)(last ? HeaderSet.END_OF_BODY : HeaderSet.BODY);
        data[head.Length + 1] = (byte)((n + 3) >> 8);
        data[head.Length + 2] = (byte)(n + 3);
        Array.Copy(mPending.GetBuffer(), 0, data, head.Length + 3, n);

        byte[] rest = new byte[mPending.Length - n];
        Array.Copy(mPending.GetBuffer(), n, rest, 0, rest.Length);
        mPending.SetLength(0);
        mPending.Write(rest, 0, rest.Length);

        mResponseCode = exchange(last ? ObexHelper.OBEX_OPCODE_PUT_FINAL : ObexHelper.OBEX_OPCODE_PUT, data);
        if (last || mResponseCode != ResponseCodes.OBEX_HTTP_CONTINUE)
        {
            mFinished = true;
            mPending.SetLength(0);
        }
    }

    /// <summary>
    /// Sends one packet and returns the reply's code, or -1 when the link fails.
    /// </summary>
    private int exchange(int opcode, byte[] data)
    {
        try
        {
            return mParent.sendRequest(opcode, data, mReplyHeader, mReplyBody);
        }
        catch (Exception)
        {
            mFinished = true;
            return -1;
        }
    }
}
