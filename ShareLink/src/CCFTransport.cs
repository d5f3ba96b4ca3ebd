/*
 * Adapts an already-open NetStream to the ObexTransport interface: create, listen, connect and
 * disconnect do nothing, openStream hands back that stream, and close closes it.
 */
using System;
using System.IO;
using Intel.STC.Net;
using ShareLink.Utility;

public class CCFTransport : ObexTransport
{
    private const string TAG = "CCFTransport";

    private NetStream mStream;

    public CCFTransport(NetStream s)
    {
        mStream = s;
    }

    public override void create()
    {
    }

    public override void listen()
    {
    }

    /// <summary>
    /// Failures while closing are logged as warnings and not rethrown.
    /// </summary>
    public override void close()
    {
        try
        {
            mStream.Close();
        }
        catch (Exception ex)
        {
            BRIVERIADebug.WriteLine(LogType.Warning, TAG, ex.ToString());
        }
    }

    public override void connect()
    {
    }

    public override void disconnect()
    {
    }

    public override Stream openStream()
    {
        return mStream;
    }
}
