using System;
using System.IO;
using System.Threading;
using ShareLink.Utility;

/// <summary>
/// Server side of an OBEX session. The constructor starts a background thread that reads and
/// answers one request at a time. It stops after a disconnect, a read of -1, an exception, or
/// close().
/// </summary>
public sealed class ServerSession : ObexSession
{
    private static string TAG = "Obex ServerSession";

    // a reference to the obex transport
    private ObexTransport mTransport;

    // a reference to the stream of the transport
    private Stream mStream;

    // the listener to handle requests
    private ServerRequestHandler mListener;

    // A thread to read the incoming requests
    private Thread mProcessThread;

    // Indicate the maximum size of the packet that can be sent plus 3
    // for the Op-code and packet length prefix
    private int mMaxPacketLength;

    // Indicates that the connection has been closed
    private bool mClosed;

    /// <summary>
    /// Lock for close(). A second call finds the fields null: the listener check skips onClose, and
    /// the stream call throws inside the swallowed try.
    /// </summary>
    private Object mCloseLock = new Object();

    /// <summary>
    /// Creates an OBEX server
    /// </summary>
    /// <param name="trans">the transport layer that provides operations for sending and receiving data over OBEX</param>
    /// <param name="handler">the handler that will implement all of the requests for this server side connection</param>
    /// <param name="auth">the authenticator object to handle OBEX authentication</param>
    public ServerSession(ObexTransport trans, ServerRequestHandler handler, Authenticator auth)
    {
        mAuthenticator = auth;
        mTransport = trans;
        mStream = mTransport.openStream();
        mListener = handler;
        // Default limit until a connect request supplies the client's maximum. PUT and GET
        // operations created before any connect are given 256.
        mMaxPacketLength = 256;
        mClosed = false;
        // The thread starts inside the constructor, so run() can begin at once. Every field it
        // reads must be assigned above this line.
        mProcessThread = new Thread(new ThreadStart(this.run));
        mProcessThread.Start();
    }

    /// <summary>
    /// Reads incoming request and performs the corresponding action (connect, disconnect,
    /// put, get, setpath, or abort). When this method finishes, this session will be closed.
    /// </summary>
    public void run()
    {
        try
        {
            bool done = false;
            // Each iteration consumes one whole request: the handler reads the rest of the packet
            // after the opcode byte, so the next ReadByte lands on the next opcode.
            while (!done && !mClosed)
            {
                // Read the first byte which is the operation ID (opcode)
                int requestType = mStream.ReadByte();

                switch (requestType)
                {

                    case ObexHelper.OBEX_OPCODE_CONNECT:
                        // Handle the connect request and create the reply
                        handleConnectRequest();
                        break;
                    case ObexHelper.OBEX_OPCODE_DISCONNECT:
                        // Handle the disconnect request and create the reply
                        handleDisconnectRequest();
                        done = true;
                        break;


                    case ObexHelper.OBEX_OPCODE_GET_FINAL:
                    case ObexHelper.OBEX_OPCODE_GET:
                        // Handle the get request and create the reply
                        handleGetRequest(requestType);
                        break;
                    case ObexHelper.OBEX_OPCODE_PUT:
                    case ObexHelper.OBEX_OPCODE_PUT_FINAL:

                        // Handle the put request and create the reply
                        handlePutRequest(requestType);
                        break;
                    case ObexHelper.OBEX_OPCODE_SETPATH:

                        // Handle the set path request and create the reply
                        handleSetPathRequest();
                        break;


                    case ObexHelper.OBEX_OPCODE_ABORT:
                        // Handle the abort request and create the reply
                        handleAbortRequest();
                        break;

                    // ReadByte returns -1 at end of stream. This ends the loop, and the session is
                    // closed below.
                    case -1:
                        // There was a connection error
                        done = true;
                        break;

                    default:
                        // Unsupported request type, simply
                        // Read the rest of the request and throw away
                        int length = mStream.ReadByte();
                        length = (length << 8) + mStream.ReadByte();
                        for (int i = 3; i < length; i++)
                        {
                            mStream.ReadByte();
                        }
                        // A fixed code with no headers, not passed through validateResponseCode.
                        sendResponse(ResponseCodes.OBEX_HTTP_NOT_IMPLEMENTED, null);
                        break;
                }
            }
        }
        catch (NullReferenceException e)
        {
            BRIVERIADebug.WriteLine(LogType.Debug, TAG, e.ToString());
        }
        catch (Exception e)
        {
            BRIVERIADebug.WriteLine(LogType.Debug, TAG, e.ToString());
        }

        // Reached after every exit from the loop, including caught exceptions, so the session is
        // always closed when run() returns.
        close();
    }

    /// <summary>
    /// Listens for an abort request and notifies the listener.
    /// </summary>
    private void handleAbortRequest()
    {

        // Handles ABORT: discards the packet, asks the listener for a code and replies with no
        // headers.
        int responseCode = ObexHelper.OBEX_HTTP_OK;
        HeaderSet request = new HeaderSet();
        HeaderSet reply = new HeaderSet();

        int length = mStream.ReadByte();
        length = (length << 8) + mStream.ReadByte();

        if (length > ObexHelper.MAX_PACKET_SIZE_INT)
        {
            responseCode = ObexHelper.OBEX_HTTP_REQ_TOO_LARGE;
        }
        else
        {
            // The bytes after the 3-byte prefix are skipped, not parsed, so onAbort always
            // receives an empty request set.
            for (int i = 3; i < length; i++)
            {
                mStream.ReadByte();
            }

            responseCode = mListener.onAbort(request, reply);
            BRIVERIADebug.WriteLine(TAG, "onAbort request handler return value- " + responseCode);

            responseCode = validateResponseCode(responseCode);
        }

        sendResponse(responseCode, null);
    }

    /// <summary>
    /// Processes the put request that was sent by the client. The reply given
    /// by the listener will be sent back to the client.
    /// </summary>
    /// <param name="opcode">the opcode of the request, with or without the final bit</param>
    private void handlePutRequest(Int32 opcode)
    {
        ServerOperation op = new ServerOperation(this, mStream, opcode, mMaxPacketLength, mListener);
        try
        {
            // When handling a request, the listener should do the following
            //  - Read any headers
            //  - Perform any processing
            //  - Send the reply
            int responseCode = -1;
            // A final packet with no body is a delete, routed to onDelete instead of onPut.
            if (op.finalBitSet && !op.isValidBody())
            {
                responseCode = validateResponseCode(mListener.onDelete(op.requestHeader, op.replyHeader));
            }
            else
            {
                responseCode = validateResponseCode(mListener.onPut(op));
            }

            if (responseCode != ObexHelper.OBEX_HTTP_OK && !op.isAborted)
            {
                op.sendReply(responseCode);
            }
            else if (op.isAborted == false)
            {
                // The listener succeeded before the client's last packet arrived. Keep answering
                // CONTINUE until finalBitSet turns true, then send the real code.
                while (op.finalBitSet == false)
                {
                    op.sendReply(ObexHelper.OBEX_HTTP_CONTINUE);
                }
                op.sendReply(responseCode);
            }
        }
        catch (Exception ex)
        {
            BRIVERIADebug.WriteLine(LogType.Error, TAG, ex.ToString());
            // There has been an exception (such as an IOException),
            // we should send an internal server error if we have not
            // already sent an abort reply
            if (op.isAborted == false)
            {
                sendResponse(ObexHelper.OBEX_HTTP_INTERNAL_ERROR, null);
            }
        }
    }

    /// <summary>
    /// Processes the get request that was sent by the client.  The reply that is given
    /// by the listener will be sent back to the client.
    /// </summary>
    /// <param name="opcode">the opcode of the request, with or without the final bit</param>
    private void handleGetRequest(int opcode)
    {
        // Unlike PUT, an exception here sends the internal error reply whether or not the
        // operation was aborted.
        ServerOperation op = new ServerOperation(this, mStream, opcode, mMaxPacketLength, mListener);

        try
        {
            // When handling a request, the listener should do the following
            //  - Read any headers
            //  - Perform any processing
            //  - Send the reply
            int responseCode = validateResponseCode(mListener.onGet(op));

            if (op.isAborted == false)
            {
                op.sendReply(responseCode);
            }
        }
        catch (Exception)
        {
            // There has been an exception (such as an IOException),
            // we should send an internal server error.
            sendResponse(ObexHelper.OBEX_HTTP_INTERNAL_ERROR, null);
        }
    }

    /// <summary>
    /// Sends a response to a request.
    /// </summary>
    /// <param name="code">the response code to send to the client</param>
    /// <param name="header">the byte array to be sent to the client</param>
    public void sendResponse(int code, byte[] header)
    {
        // Every response starts with a 3-byte prefix: the code, then the total length as 16 bits
        // big-endian, prefix included. Example: a 5-byte header gives length 8, sent as code,
        // 0x00, 0x08.
        int totalLength = 3;
        byte[] sendHeader = null;

        // Determine how large the byte will be incase there is a header
        Stream output = mStream;
        // Returns without writing once close() has set the stream to null.
        if (output == null)
        {
            return;
        }

        if (header != null)
        {
            totalLength += header.Length;

            sendHeader = new byte[totalLength];

            // Only the low byte of the code is sent.
            sendHeader[0] = (byte)code;
            sendHeader[1] = (byte)(totalLength >> 8);
            sendHeader[2] = (byte)totalLength;

            Array.Copy(header, 0, sendHeader, 3, header.Length);

        }
        else
        {
            sendHeader = new byte[totalLength];

            sendHeader[0] = (byte)code;
            // The length is always 3 on this path, so the high byte is 0.
            sendHeader[1] = 0;
            sendHeader[2] = (byte)totalLength;
        }


        output.Write(sendHeader, 0, sendHeader.Length);
    }

    /// <summary>
    /// Processes the setpath request that was sent by the client. The reply given by
    /// the listener will be sent back to the client.
    /// </summary>
    private void handleSetPathRequest()
    {
        // Handles SETPATH: reads flags and headers, checks authentication, calls onSetPath and
        // replies with a 3-byte prefix plus headers.
        int length = 3;
        byte[] body = null;
        int responseCode = -1;

        int packetLength = mStream.ReadByte();
        packetLength = (packetLength << 8) + mStream.ReadByte();
        // SETPATH has a flags byte and a constants byte after the length, so headers start at
        // offset 5. This is why packetLength - 5 bytes are read below.
        int flags = mStream.ReadByte();
        int constants = mStream.ReadByte();


        HeaderSet request = new HeaderSet();
        HeaderSet reply = new HeaderSet();



        // An oversized request gets a bare 3-byte reply carrying the rejection code.
        if (packetLength > ObexHelper.MAX_PACKET_SIZE_INT)
        {
            responseCode = ObexHelper.OBEX_HTTP_REQ_TOO_LARGE;
            length = 3;
        }
        else
        {
            if (packetLength > 5)
            {
                byte[] headerBytes = new byte[packetLength - 5];
                readFully(headerBytes);
                ObexHelper.updateHeaderSet(request, headerBytes);

                if (mListener.getConnectionId() != -1
                        && (request.mConnectionID != null))
                {
                    mListener.setConnectionId(ObexHelper.convertToLong(request.mConnectionID));
                }
                else
                {
                    mListener.setConnectionId(1);
                }

                if (request.mAuthResp != null)
                {
                    if (!handleAuthResp(request.mAuthResp))
                    {
                        responseCode = ObexHelper.OBEX_HTTP_UNAUTHORIZED;
                        mListener.onAuthenticationFailure(
                                ObexHelper.getTagValue(1,
                                request.mAuthResp));
                    }
                    request.mAuthResp = null;
                }
            }


            if (responseCode != ObexHelper.OBEX_HTTP_UNAUTHORIZED)
            {
                if (request.mAuthChall != null)
                {
                    handleAuthChall(request);
                    // The copy dereferences request.mAuthResp, so handleAuthChall must have filled
                    // it. Both request fields are then cleared.
                    reply.mAuthResp = new byte[request.mAuthResp.Length];
                    Array.Copy(request.mAuthResp, 0, reply.mAuthResp, 0, reply.mAuthResp.Length);
                    request.mAuthChall = null;
                    request.mAuthResp = null;
                }

                // Flag bit 0 sets backup and bit 1 clears create. Example: flags 3 gives backup
                // true, create false.
                bool backup = false;
                bool create = true;
                if ((flags & 1) != 0)
                {
                    backup = true;
                }
                if ((flags & 2) != 0)
                {
                    create = false;
                }

                try
                {
                    responseCode = mListener.onSetPath(request, reply, backup, create);
                }
                catch (Exception)
                {
                    // there is an exception (such as an IOException),
                    // we should send an internal server error and close the connection
                    sendResponse(ObexHelper.OBEX_HTTP_INTERNAL_ERROR, null);
                    return;
                }


                responseCode = validateResponseCode(responseCode);

                // A nonce in the reply is kept as mChallengeDigest, or an earlier one is cleared.
                // Exactly NONCE_LENGTH bytes are copied, so the nonce must be at least that long.
                if (reply.nonce != null)
                {
                    mChallengeDigest = new byte[ObexHelper.NONCE_LENGTH];
                    Array.Copy(reply.nonce, 0, mChallengeDigest, 0, ObexHelper.NONCE_LENGTH);
                }
                else
                {
                    mChallengeDigest = null;
                }

                long id = mListener.getConnectionId();
                // -1 means no connection id, so that header is left out of the reply.
                if (id == -1)
                {
                    reply.mConnectionID = null;
                }
                else
                {
                    reply.mConnectionID = ObexHelper.convertToByteArray(id);
                }

                body = ObexHelper.createHeader(reply, false);

                length += body.Length;

                // A reply too large for the client's limit is not split. It is replaced by a bare
                // internal error response.
                if (length > mMaxPacketLength)
                { // only the first packet may exceed mMaxPacketLength
                    length = 3;

                    body = null;

                    responseCode = ObexHelper.OBEX_HTTP_INTERNAL_ERROR;
                }
            }
        }


        byte[] sendData = new byte[length];
        sendData[0] = (byte)responseCode;
        sendData[1] = (byte)(length >> 8);
        sendData[2] = (byte)length;

        if (body != null)
        {
            Array.Copy(body, 0, sendData, 3, body.Length);
        }
        mStream.Write(sendData, 0, sendData.Length);
    }

    /// <summary>
    /// Handles DISCONNECT: reads headers, checks authentication, calls onDisconnect and replies.
    /// run() ends the session after this returns, whatever code was sent.
    /// </summary>
    private void handleDisconnectRequest()
    {
        int responseCode = ObexHelper.OBEX_HTTP_OK;
        int outputLength = 3;
        byte[] output = null;

        int packetLength = mStream.ReadByte();
        packetLength = (packetLength << 8) + mStream.ReadByte();
        if (packetLength > ObexHelper.MAX_PACKET_SIZE_INT)
        {
            responseCode = ObexHelper.OBEX_HTTP_REQ_TOO_LARGE;
            outputLength = 3;
        }
        else
        {
            HeaderSet request = new HeaderSet();
            HeaderSet reply = new HeaderSet();

            // Headers follow the 3-byte prefix directly, unlike SETPATH and CONNECT.
            if (packetLength > 3)
            {
                byte[] incoming = new byte[packetLength - 3];
                readFully(incoming);
                ObexHelper.updateHeaderSet(request, incoming);
            }

            if (mListener.getConnectionId() != -1
                    && (request.mConnectionID != null))
            {
                mListener.setConnectionId(ObexHelper.convertToLong(request.mConnectionID));
            }
            else
            {
                mListener.setConnectionId(1);
            }

            if (request.mAuthResp != null)
            {
                if (!handleAuthResp(request.mAuthResp))
                {
                    responseCode = ObexHelper.OBEX_HTTP_UNAUTHORIZED;
                    mListener.onAuthenticationFailure(
                            ObexHelper.getTagValue(1,
                            request.mAuthResp));
                }
                request.mAuthResp = null;
            }

            if (responseCode != ObexHelper.OBEX_HTTP_UNAUTHORIZED)
            {
                if (request.mAuthChall != null)
                {
                    // Unlike connect and setpath, the auth response made here is not copied into
                    // the reply.
                    handleAuthChall(request);
                    request.mAuthChall = null;
                }

                try
                {
                    mListener.onDisconnect(request, reply);
                }
                catch (Exception)
                {
                    // there is an exception (such as an IOException),
                    // we should send an internal server error and close the connection
                    sendResponse(ObexHelper.OBEX_HTTP_INTERNAL_ERROR, null);
                    return;
                }

                long id = mListener.getConnectionId();
                if (id == -1)
                {
                    reply.mConnectionID = null;
                }
                else
                {
                    reply.mConnectionID = ObexHelper.convertToByteArray(id);
                }

                output = ObexHelper.createHeader(reply, false);

                outputLength += output.Length;

                if (outputLength > mMaxPacketLength)
                {
                    outputLength = 3;
                    output = null;
                    responseCode = ObexHelper.OBEX_HTTP_INTERNAL_ERROR;
                }

            }
        }
        // The buffer is sized from output, so it matches outputLength on every path.
        byte[] sendData;
        if (output != null)
        {
            sendData = new byte[3 + output.Length];
        }
        else
        {
            sendData = new byte[3];
        }

        sendData[0] = (byte)responseCode;
        sendData[1] = (byte)(outputLength >> 8);
        sendData[2] = (byte)outputLength;

        if (output != null)
        {
            Array.Copy(output, 0, sendData, 3, output.Length);
        }

        mStream.Write(sendData, 0, sendData.Length);


    }

    /// <summary>
    /// Handles CONNECT. Its request and response both carry version, flags and a 16-bit maximum
    /// packet length after the length, so both have a 7-byte prefix.
    /// </summary>
    private void handleConnectRequest()
    {
        int responseCode = ObexHelper.OBEX_HTTP_OK;
        int length = 7;
        byte[] body = null;

        int packetLength = mStream.ReadByte();
        packetLength = (packetLength << 8) + mStream.ReadByte();
        mStream.ReadByte();//version
        mStream.ReadByte();//flags

        // The client's maximum becomes the limit for every later reply in this session. It is
        // capped at MAX_PACKET_SIZE_INT and is taken even when the packet is then rejected as too
        // large.
        mMaxPacketLength = mStream.ReadByte();
        mMaxPacketLength = (mMaxPacketLength << 8) + mStream.ReadByte();

        if (mMaxPacketLength > ObexHelper.MAX_PACKET_SIZE_INT)
        {
            mMaxPacketLength = ObexHelper.MAX_PACKET_SIZE_INT;
        }

        if (packetLength > ObexHelper.MAX_PACKET_SIZE_INT)
        {
            responseCode = ObexHelper.OBEX_HTTP_REQ_TOO_LARGE;
            length = 7;
        }
        else
        {
            //Read the rest off the connect packet now


            HeaderSet request = new HeaderSet();
            HeaderSet reply = new HeaderSet();

            // Headers start after the 7-byte prefix.
            if (packetLength > 7)
            {
                byte[] headerBytes = new byte[packetLength - 7];
                readFully(headerBytes);
                ObexHelper.updateHeaderSet(request, headerBytes);
            }

            //Check if a valid connection Id was given in the header
            if (mListener.getConnectionId() != -1
                    && (request.mConnectionID != null))
            {
                mListener.setConnectionId(ObexHelper.convertToLong(request.mConnectionID));
            }
            else
            {
                mListener.setConnectionId(1);
            }

            //Check if the user is authenticating with the server
            if (request.mAuthResp != null)
            {
                if (!handleAuthResp(request.mAuthResp))
                {
                    responseCode = ObexHelper.OBEX_HTTP_UNAUTHORIZED;
                    mListener.onAuthenticationFailure(
                            ObexHelper.getTagValue(1,
                            request.mAuthResp));
                }
                request.mAuthResp = null;
            }

            if (responseCode != ObexHelper.OBEX_HTTP_UNAUTHORIZED)
            {
                if (request.mAuthChall != null)
                {
                    handleAuthChall(request);
                    reply.mAuthResp = new byte[request.mAuthResp.Length];
                    Array.Copy(request.mAuthResp, 0, reply.mAuthResp, 0, reply.mAuthResp.Length);
                    request.mAuthChall = null;
                    request.mAuthResp = null;
                }

                try
                {
                    responseCode = mListener.onConnect(request, reply);
                    responseCode = validateResponseCode(responseCode);

                    if (reply.nonce != null)
                    {
                        mChallengeDigest = new byte[ObexHelper.NONCE_LENGTH];
                        Array.Copy(reply.nonce, 0, mChallengeDigest, 0, ObexHelper.NONCE_LENGTH);
                    }
                    else
                    {
                        mChallengeDigest = null;
                    }

                    long id = mListener.getConnectionId();
                    if (id == -1)
                    {
                        reply.mConnectionID = null;
                    }
                    else
                    {
                        reply.mConnectionID = ObexHelper.convertToByteArray(id);
                    }

                    body = ObexHelper.createHeader(reply, false);

                    length += body.Length;

                    // Compared against the client's limit read at the top of this method.
                    if (length > mMaxPacketLength)
                    { // only the first packet may exceed mMaxPacketLength
                        length = 7;

                        body = null;

                        responseCode = ObexHelper.OBEX_HTTP_INTERNAL_ERROR;
                    }

                }
                catch (Exception ex)
                {

                    // Any failure in the listener or in building headers still yields a
                    // well-formed 7-byte connect response.
                    BRIVERIADebug.WriteLine(LogType.Error, TAG, ex.ToString());
                    length = 7;

                    body = null;

                    responseCode = ObexHelper.OBEX_HTTP_INTERNAL_ERROR;

                }

            }
        }

        // Only the last two bytes of the converted length are sent, as the 16-bit length field.
        byte[] lengthBuffer = ObexHelper.convertToByteArray(length);

        byte[] sendData = new byte[length];
        sendData[0] = (byte)responseCode;
        sendData[1] = lengthBuffer[2];
        sendData[2] = lengthBuffer[3];

        // Version byte, zero flags, then this server's own maximum packet size, big-endian.
        sendData[3] = 0x10;
        sendData[4] = 0;
        sendData[5] = (byte)(ObexHelper.MAX_PACKET_SIZE_INT >> 8);
        sendData[6] = (byte)ObexHelper.MAX_PACKET_SIZE_INT;

        if (body != null)
        {
            Array.Copy(body, 0, sendData, 7, body.Length);
        }
        mStream.Write(sendData, 0, sendData.Length);
    }

    /// <summary>
    /// Closes the streams for this session
    /// </summary>
    public void close()
    {
        // Lock it to prevent NPE if mListener and mTransport are set to null after mListener.onClose() returns and
        // before mTransport.close() is called
        lock (mCloseLock)
        {
            if (mListener != null)
            {
                mListener.onClose();
            }

            try
            {
                // mClosed is set only when both closes succeed. The fields below are nulled either
                // way.
                mStream.Close();
                mTransport.close();
                mClosed = true;
            }
            catch (Exception)
            {
            }

            mTransport = null;
            mStream = null;
            mListener = null;

        }
    }


    /// <summary>
    /// Read may return fewer bytes than asked, so this loops until the buffer is full. A count of 0
    /// or less means the stream ended mid-packet and throws EndOfStreamException.
    /// </summary>
    private void readFully(byte[] buffer)
    {
        int received = 0;
        while (received < buffer.Length)
        {
            int count = mStream.Read(buffer, received, buffer.Length - received);
            if (count <= 0)
            {
                throw new EndOfStreamException();
            }
            received += count;
        }
    }

    /// <summary>
    /// Passes through codes inside the listed ranges. Any other value, including the -1 start
    /// value, becomes OBEX_HTTP_INTERNAL_ERROR.
    /// </summary>
    private int validateResponseCode(int code)
    {
        if ((code >= ObexHelper.OBEX_HTTP_OK)
                && (code <= ObexHelper.OBEX_HTTP_PARTIAL))
        {
            return code;
        }

        if ((code >= ObexHelper.OBEX_HTTP_MULT_CHOICE)
                && (code <= ObexHelper.OBEX_HTTP_USE_PROXY))
        {
            return code;
        }

        if ((code >= ObexHelper.OBEX_HTTP_BAD_REQUEST)
                && (code <= ObexHelper.OBEX_HTTP_UNSUPPORTED_TYPE))
        {
            return code;
        }

        if ((code >= ObexHelper.OBEX_HTTP_INTERNAL_ERROR)
                && (code <= ObexHelper.OBEX_HTTP_VERSION))
        {
            return code;
        }


        if ((code >= 0xE0)
                && (code <= 0xE1))
        {
            return code;
        }

        // invalid code
        return ObexHelper.OBEX_HTTP_INTERNAL_ERROR;
    }

}
