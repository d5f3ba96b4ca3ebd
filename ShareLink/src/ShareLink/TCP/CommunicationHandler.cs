using System.Net.Sockets;
using ShareLink.TrustList;

namespace ShareLink.TCP
{
    /// <summary>
    /// Called when a TCP connection is made or refused; client is null when connecting failed,
    /// item is the sender's trust list entry for incoming connections.
    /// </summary>
    public delegate void CommunicationHandler(TcpClient client, TrustListSQLiteItem item);
}
