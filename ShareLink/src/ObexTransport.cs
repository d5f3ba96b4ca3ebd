/*
 * Declares an abstract transport that subclasses implement, covering setup, listening, connecting,
 * teardown and handing out a Stream for data.
 */
using System.IO;

public abstract class ObexTransport
{
    public abstract void create();
    public abstract void listen();
    public abstract void close();
    public abstract void connect();
    public abstract void disconnect();
    public abstract Stream openStream();
}
