using System;
using System.IO;
using System.Text;

/// <summary>
/// OBEX opcodes and limits, and the encoding of headers. Every packet starts with a code byte and
/// its total length as 16 bits big-endian, the 3 bytes included.
/// </summary>
public sealed class ObexHelper
{
    // Bit 7 of an opcode is the final bit
    public const int OBEX_OPCODE_CONNECT = 0x80;
    public const int OBEX_OPCODE_DISCONNECT = 0x81;
    public const int OBEX_OPCODE_PUT = 0x02;
    public const int OBEX_OPCODE_PUT_FINAL = 0x82;
    public const int OBEX_OPCODE_GET = 0x03;
    public const int OBEX_OPCODE_GET_FINAL = 0x83;
    public const int OBEX_OPCODE_SETPATH = 0x85;
    public const int OBEX_OPCODE_ABORT = 0xFF;

    public const int OBEX_HTTP_CONTINUE = ResponseCodes.OBEX_HTTP_CONTINUE;
    public const int OBEX_HTTP_OK = ResponseCodes.OBEX_HTTP_OK;
    public const int OBEX_HTTP_PARTIAL = ResponseCodes.OBEX_HTTP_PARTIAL;
    public const int OBEX_HTTP_MULT_CHOICE = ResponseCodes.OBEX_HTTP_MULT_CHOICE;
    public const int OBEX_HTTP_USE_PROXY = ResponseCodes.OBEX_HTTP_USE_PROXY;
    public const int OBEX_HTTP_BAD_REQUEST = ResponseCodes.OBEX_HTTP_BAD_REQUEST;
    public const int OBEX_HTTP_UNAUTHORIZED = ResponseCodes.OBEX_HTTP_UNAUTHORIZED;
    public const int OBEX_HTTP_REQ_TOO_LARGE = ResponseCodes.OBEX_HTTP_REQ_TOO_LARGE;
    public const int OBEX_HTTP_UNSUPPORTED_TYPE = ResponseCodes.OBEX_HTTP_UNSUPPORTED_TYPE;
    public const int OBEX_HTTP_INTERNAL_ERROR = ResponseCodes.OBEX_HTTP_INTERNAL_ERROR;
    public const int OBEX_HTTP_VERSION = ResponseCodes.OBEX_HTTP_VERSION;

    // The largest packet length the 16-bit length field allows
    public static readonly int MAX_PACKET_SIZE_INT = 0xFFFE;

    public const int NONCE_LENGTH = 16;

    /// <summary>
    /// Reads the headers in headerArray into header. Returns the bytes of its BODY and END_OF_BODY
    /// headers joined, an empty array for an empty body, or null when it has no body header.
    /// </summary>
    public static byte[] updateHeaderSet(HeaderSet header, byte[] headerArray)
    {
        MemoryStream body = null;
        int index = 0;
        while (index < headerArray.Length)
        {
            int id = headerArray[index];
            if ((id & 0xC0) == 0x80)
            {
                header.mHeaders[id] = headerArray[index + 1];
                index += 2;
                continue;
            }
            if ((id & 0xC0) == 0xC0)
            {
                byte[] value = new byte[4];
                Array.Copy(headerArray, index + 1, value, 0, 4);
                if (id == HeaderSet.CONNECTION_ID)
                {
                    header.mConnectionID = value;
                }
                else
                {
                    header.mHeaders[id] = convertToLong(value);
                }
                index += 5;
                continue;
            }

            int length = (headerArray[index + 1] << 8) + headerArray[index + 2];
            byte[] data = new byte[length - 3];
            Array.Copy(headerArray, index + 3, data, 0, data.Length);
            index += length;

            if (id == HeaderSet.BODY || id == HeaderSet.END_OF_BODY)
            {
                if (body == null)
                {
                    body = new MemoryStream();
                }
                body.Write(data, 0, data.Length);
            }
            else if (id == HeaderSet.AUTH_CHALLENGE)
            {
                header.mAuthChall = data;
            }
            else if (id == HeaderSet.AUTH_RESPONSE)
            {
                header.mAuthResp = data;
            }
            else if ((id & 0xC0) == 0)
            {
                // UTF-16 big-endian, ending in a null character
                header.mHeaders[id] = Encoding.BigEndianUnicode.GetString(data).TrimEnd('\0');
            }
            else if (id == HeaderSet.TYPE)
            {
                // ASCII, ending in a null byte
                header.mHeaders[id] = Encoding.ASCII.GetString(data).TrimEnd('\0');
            }
            else
            {
                header.mHeaders[id] = data;
            }
        }
        return (body == null) ? null : body.ToArray();
    }

    /// <summary>
    /// Encodes the headers of head, the connection id first. With nullOut the set is emptied
    /// afterwards, so its headers are sent only once.
    /// </summary>
    public static byte[] createHeader(HeaderSet head, bool nullOut)
    {
        MemoryStream output = new MemoryStream();
        if (head.mConnectionID != null)
        {
            output.WriteByte((byte)HeaderSet.CONNECTION_ID);
            output.Write(head.mConnectionID, 0, 4);
        }
        foreach (var item in head.mHeaders)
        {
            writeHeader(output, item.Key, item.Value);
        }
        if (head.mAuthChall != null)
        {
            writeHeader(output, HeaderSet.AUTH_CHALLENGE, head.mAuthChall);
        }
        if (head.mAuthResp != null)
        {
            writeHeader(output, HeaderSet.AUTH_RESPONSE, head.mAuthResp);
        }
        if (nullOut)
        {
            head.mHeaders.Clear();
            head.mConnectionID = null;
            head.mAuthChall = null;
            head.mAuthResp = null;
        }
        return output.ToArray();
    }

    private static void writeHeader(Stream output, int id, object value)
    {
        output.WriteByte((byte)id);
        if ((id & 0xC0) == 0x80)
        {
            output.WriteByte((byte)value);
            return;
        }
        if ((id & 0xC0) == 0xC0)
        {
            output.Write(convertToByteArray((long)value), 0, 4);
            return;
        }

        byte[] data;
        if ((id & 0xC0) == 0)
        {
            string text = (string)value;
            // An empty text is sent as the bare 3-byte header
            data = (text.Length == 0) ? new byte[0] : Encoding.BigEndianUnicode.GetBytes(text + "\0");
        }
        else
        {
            data = (value as byte[]) ?? Encoding.ASCII.GetBytes((string)value + "\0");
        }
        output.WriteByte((byte)((data.Length + 3) >> 8));
        output.WriteByte((byte)(data.Length + 3));
        output.Write(data, 0, data.Length);
    }

    /// <summary>
    /// Returns the value of the first tag-length-value triplet with the given tag, or null.
    /// </summary>
    public static byte[] getTagValue(byte tag, byte[] triplet)
    {
        int index = 0;
        while (index + 1 < triplet.Length)
        {
            int length = triplet[index + 1];
            if (triplet[index] == tag)
            {
                byte[] value = new byte[length];
                Array.Copy(triplet, index + 2, value, 0, length);
                return value;
            }
            index += 2 + length;
        }
        return null;
    }

    /// <summary>
    /// Reads big-endian bytes as an unsigned number.
    /// </summary>
    public static long convertToLong(byte[] b)
    {
        long result = 0;
        foreach (byte value in b)
        {
            result = (result << 8) | value;
        }
        return result;
    }

    /// <summary>
    /// Gives the low 32 bits of l as 4 bytes, big-endian.
    /// </summary>
    public static byte[] convertToByteArray(long l)
    {
        return new byte[] { (byte)(l >> 24), (byte)(l >> 16), (byte)(l >> 8), (byte)l };
    }

    /// <summary>
    /// Reads exactly count bytes, or throws EndOfStreamException when the stream ends first.
    /// </summary>
    internal static byte[] readFully(Stream input, int count)
    {
        byte[] buffer = new byte[count];
        int received = 0;
        while (received < count)
        {
            int n = input.Read(buffer, received, count - received);
            if (n <= 0)
            {
                throw new EndOfStreamException();
            }
            received += n;
        }
        return buffer;
    }
}
