using System;
using System.IO;

/// <summary>
/// A PUT or GET as the server sees it. The constructor reads the rest of the first packet. Its
/// body is read through openInputStream(), which answers CONTINUE to fetch each further packet
/// until the one with the final bit. An ABORT in place of a packet is answered OK and ends the
/// operation; a read then throws IOException "Abort Received".
/// </summary>
public sealed class ServerOperation : Operation
{
    public bool finalBitSet;

    public bool isAborted;

    public HeaderSet requestHeader = new HeaderSet();

    // Headers to go out with the next reply
    public HeaderSet replyHeader = new HeaderSet();

    private ServerSession mParent;
    private Stream mInput;
    private int mMaxPacketLength;
    private bool mHasBody;

    // Body of the last packet, and how much of it has been read
    private byte[] mBody = new byte[0];
    private int mBodyPos;

    public ServerOperation(ServerSession p, Stream input, int opcode, int maxSize, ServerRequestHandler listen)
    {
        mParent = p;
        mInput = input;
        mMaxPacketLength = maxSize;
        readPacket(opcode);
    }

    /// <summary>
    /// Reads the rest of a packet whose opcode has been read.
    /// </summary>
    private void readPacket(int opcode)
    {
        finalBitSet = (opcode & 0x80) != 0;
        byte[] prefix = ObexHelper.readFully(mInput, 2);
        int length = (prefix[0] << 8) + prefix[1];
        byte[] body = ObexHelper.updateHeaderSet(requestHeader, ObexHelper.readFully(mInput, length - 3));
        if (body != null)
        {
            mHasBody = true;
            mBody = body;
            mBodyPos = 0;
        }
    }

    /// <summary>
    /// True when a packet of this operation carried a body header, even an empty one.
    /// </summary>
    public bool isValidBody()
    {
        return mHasBody;
    }

    /// <summary>
    /// Sends a reply with replyHeader. After CONTINUE the client's next packet is read.
    /// </summary>
    public void sendReply(int type)
    {
        if (isAborted)
        {
            return;
        }
        mParent.sendResponse(type, ObexHelper.createHeader(replyHeader, true));
        if (type != ObexHelper.OBEX_HTTP_CONTINUE)
        {
            return;
        }

        int opcode = mInput.ReadByte();
        if (opcode == -1)
        {
            throw new EndOfStreamException();
        }
        if (opcode == ObexHelper.OBEX_OPCODE_ABORT)
        {
            byte[] prefix = ObexHelper.readFully(mInput, 2);
            ObexHelper.readFully(mInput, ((prefix[0] << 8) + prefix[1]) - 3);
            mParent.sendResponse(ObexHelper.OBEX_HTTP_OK, null);
            isAborted = true;
            finalBitSet = true;
            return;
        }
        readPacket(opcode);
    }

    public override HeaderSet getReceivedHeader()
    {
        return requestHeader;
    }

    public override Stream openInputStream()
    {
        return new OperationStream(read, null, null);
    }

    private int read(byte[] buffer, int offset, int count)
    {
        while (mBodyPos == mBody.Length)
        {
            if (isAborted)
            {
                throw new IOException("Abort Received");
            }
            if (finalBitSet)
            {
                return 0;
            }
            sendReply(ObexHelper.OBEX_HTTP_CONTINUE);
        }
        int n = Math.Min(count, mBody.Length - mBodyPos);
        Array.Copy(mBody, mBodyPos, buffer, offset, n);
        mBodyPos += n;
        return n;
    }

    public override int getMaxPacketSize()
    {
        // 3 bytes of packet prefix and 3 of body header
        return mMaxPacketLength - 6;
    }
}
