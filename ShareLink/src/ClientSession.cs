using System;
using System.IO;

/// <summary>
/// Client side of an OBEX session over a transport. Each request is sent whole and its reply read
/// before the next request goes out.
/// </summary>
public class ClientSession
{
    private ObexTransport mTransport;

    private Stream mStream;

    // Largest packet the server takes, from its connect reply
    internal int mMaxPacketLength = 256;

    public ClientSession(ObexTransport trans)
    {
        mTransport = trans;
        mStream = trans.openStream();
    }

    /// <summary>
    /// Sends CONNECT with the headers and returns the reply's headers. Throws IOException when
    /// the server refuses.
    /// </summary>
    public HeaderSet connect(HeaderSet headers)
    {
        byte[] head = (headers == null) ? new byte[0] : ObexHelper.createHeader(headers, false);
        // Version 1.0, no flags, then the largest packet this side takes
        byte[] data = new byte[4 + head.Length];
        data[0] = 0x10;
        data[1] = 0;
        data[2] = (byte)(ObexHelper.MAX_PACKET_SIZE_INT >> 8);
        data[3] = (byte)ObexHelper.MAX_PACKET_SIZE_INT;
        Array.Copy(head, 0, data, 4, head.Length);

        HeaderSet reply = new HeaderSet();
        int code = sendRequest(ObexHelper.OBEX_OPCODE_CONNECT, data, reply, null);
        if (code != ResponseCodes.OBEX_HTTP_OK)
        {
            throw new IOException("Connect refused: " + code);
        }
        return reply;
    }

    /// <summary>
    /// Starts a PUT. Nothing is sent until the operation's body fills a packet or its response
    /// code is asked for.
    /// </summary>
    public Operation put(HeaderSet headers)
    {
        return new ClientOperation(this, headers);
    }

    /// <summary>
    /// Sends DISCONNECT and returns the reply's headers.
    /// </summary>
    public HeaderSet disconnect(HeaderSet headers)
    {
        HeaderSet reply = new HeaderSet();
        byte[] head = (headers == null) ? new byte[0] : ObexHelper.createHeader(headers, false);
        sendRequest(ObexHelper.OBEX_OPCODE_DISCONNECT, head, reply, null);
        return reply;
    }

    public void close()
    {
        mStream.Close();
        mTransport.close();
    }

    /// <summary>
    /// Sends one packet and reads its reply into reply, any reply body into body. Returns the
    /// reply's response code.
    /// </summary>
    internal int sendRequest(int opcode, byte[] data, HeaderSet reply, Stream body)
    {
        byte[] packet = new byte[3 + data.Length];
        packet[0] = (byte)opcode;
        packet[1] = (byte)(packet.Length >> 8);
        packet[2] = (byte)packet.Length;
        Array.Copy(data, 0, packet, 3, data.Length);
        mStream.Write(packet, 0, packet.Length);

        byte[] prefix = ObexHelper.readFully(mStream, 3);
        byte[] rest = ObexHelper.readFully(mStream, ((prefix[1] << 8) + prefix[2]) - 3);
        int offset = 0;
        if (opcode == ObexHelper.OBEX_OPCODE_CONNECT)
        {
            // Version, flags, then the largest packet the server takes
            mMaxPacketLength = Math.Min((rest[2] << 8) + rest[3], ObexHelper.MAX_PACKET_SIZE_INT);
            offset = 4;
        }
        byte[] headers = new byte[rest.Length - offset];
        Array.Copy(rest, offset, headers, 0, headers.Length);
        byte[] received = ObexHelper.updateHeaderSet(reply, headers);
        if (received != null && body != null)
        {
            body.Write(received, 0, received.Length);
        }
        return prefix[0];
    }
}
