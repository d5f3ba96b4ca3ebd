/// <summary>
/// Abstract session that derived classes start with an event handler and a share count and later
/// stop; its message codes and timeout are private to this base.
/// </summary>
public abstract class BluetoothOppObexSession
{
    private int MSG_SHARE_COMPLETE;

    private int MSG_SESSION_COMPLETE = 1;

    private int MSG_SESSION_ERROR = 2;

    private int MSG_SHARE_INTERRUPTED = 3;

    private int MSG_CONNECT_TIMEOUT = 4;

    private int SESSION_TIMEOUT = 50000;

    protected BluetoothOppObexSession()
    {
    }

    public abstract void start(ShareLink.EventHandler sessionHandler, int numShares);

    public abstract void stop();
}
