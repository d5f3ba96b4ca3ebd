/*
 * Base handler for OBEX server requests whose hooks are all virtual: connect answers OK, and
 * set-path, delete, abort, put and get answer NOT_IMPLEMENTED. The disconnect,
 * authentication-failure, status and close hooks do nothing. The class also holds one connection
 * ID, which starts at -1.
 */
using System;

public class ServerRequestHandler
{
    protected ServerRequestHandler()
    {
        // The constructor is protected, so only a subclass can build this handler.
        mConnectionId = -1L;
    }
    public void setConnectionId(long connectionId)
    {
        // The accepted range is -1 to 4294967295, the largest unsigned 32-bit value; -2 or
        // 4294967296 throw and leave the stored ID unchanged.
        if (connectionId < -1L || connectionId > 4294967295L)
        {
            throw new ArgumentException("Illegal Connection ID");
        }
        mConnectionId = connectionId;
    }
    public long getConnectionId()
    {
        return mConnectionId;
    }
    public virtual int onConnect(HeaderSet request, HeaderSet reply)
    {
        return ResponseCodes.OBEX_HTTP_OK;
    }
    public virtual void onDisconnect(HeaderSet request, HeaderSet reply)
    {
    }
    public virtual int onSetPath(HeaderSet request, HeaderSet reply, bool backup, bool create)
    {
        return ResponseCodes.OBEX_HTTP_NOT_IMPLEMENTED;
    }
    public virtual int onDelete(HeaderSet request, HeaderSet reply)
    {
        return ResponseCodes.OBEX_HTTP_NOT_IMPLEMENTED;
    }
    public virtual int onAbort(HeaderSet request, HeaderSet reply)
    {
        return ResponseCodes.OBEX_HTTP_NOT_IMPLEMENTED;
    }

    public virtual int onPut(Operation operation)
    {
        return ResponseCodes.OBEX_HTTP_NOT_IMPLEMENTED;
    }
    public virtual int onGet(Operation operation)
    {
        return ResponseCodes.OBEX_HTTP_NOT_IMPLEMENTED;
    }
    public virtual void onAuthenticationFailure(byte[] userName)
    {
    }
    public virtual void updateStatus(string message)
    {
    }

    public virtual void onClose()
    {

    }

    private long mConnectionId;
};
