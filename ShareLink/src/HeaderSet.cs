using System;
using System.Collections.Generic;

/// <summary>
/// The headers of one OBEX request or reply. The two high bits of a header id give its encoding:
/// 0x00 text, 0x40 byte sequence, 0x80 one byte, 0xC0 four bytes. Text comes back as string, a
/// byte sequence as byte[] (TYPE as string), a one-byte value as byte and a four-byte value as
/// long.
/// </summary>
public sealed class HeaderSet
{
    public const int COUNT = 0xC0;
    public const int NAME = 0x01;
    public const int TYPE = 0x42;
    public const int LENGTH = 0xC3;
    public const int TARGET = 0x46;

    internal const int BODY = 0x48;
    internal const int END_OF_BODY = 0x49;
    internal const int CONNECTION_ID = 0xCB;
    internal const int AUTH_CHALLENGE = 0x4D;
    internal const int AUTH_RESPONSE = 0x4E;

    // Four bytes, big-endian; sent first in a packet
    public byte[] mConnectionID;

    // Tag-length-value triplets of an authentication challenge and response
    public byte[] mAuthChall;
    public byte[] mAuthResp;

    // The nonce a server handler puts in its reply to challenge the client
    public byte[] nonce;

    // Every other header by id, in the order set
    internal Dictionary<int, object> mHeaders = new Dictionary<int, object>();

    /// <summary>
    /// Sets a header, converting the value to the type its id's encoding holds. Null removes it.
    /// </summary>
    public void setHeader(int headerID, object headerValue)
    {
        if (headerValue == null)
        {
            mHeaders.Remove(headerID);
            return;
        }
        switch (headerID & 0xC0)
        {
            case 0x00:
                mHeaders[headerID] = (string)headerValue;
                break;
            case 0x40:
                mHeaders[headerID] = (headerID == TYPE) ? (object)(string)headerValue : (byte[])headerValue;
                break;
            case 0x80:
                mHeaders[headerID] = Convert.ToByte(headerValue);
                break;
            default:
                mHeaders[headerID] = Convert.ToInt64(headerValue);
                break;
        }
    }

    /// <summary>
    /// Returns the header's value, or null when it is not in the set.
    /// </summary>
    public object getHeader(int headerID)
    {
        object value;
        mHeaders.TryGetValue(headerID, out value);
        return value;
    }
}
