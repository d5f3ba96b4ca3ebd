/*
 * Wraps a given TcpClient as an ObexTransport. openStream returns the client's network stream,
 * close closes the client and logs any exception as a warning, and create, listen, connect and
 * disconnect do nothing.
 */
using System;
using System.IO;
using System.Net.Sockets;
using ShareLink.Utility;

public class TCPTransport : ObexTransport
{
    private static String TAG = "TCPTransport";
    private TcpClient mClient;

    public TCPTransport(TcpClient client)
    {
        mClient = client;
    }

    /** {@inheritDoc} */

    public override void create()
    {
    }

    /** {@inheritDoc} */

    public override void listen()
    {
    }

    /** {@inheritDoc} */

    public override void close()
    {
        try
        {
            mClient.Close();
        }
        catch (Exception ex)
        {
            BRIVERIADebug.WriteLine(LogType.Warning, TAG, ex.ToString());
        }
    }

    /** {@inheritDoc} */

    public override void connect()
    {

    }

    /** {@inheritDoc} */

    public override void disconnect()
    {
    }

    public override Stream openStream()
    {
        return mClient.GetStream();
    }
}
