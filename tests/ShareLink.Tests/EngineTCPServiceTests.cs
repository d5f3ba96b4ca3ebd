/*
 * Drives a real TCPService over loopback addresses to check whom it answers and accepts. The
 * fixture makes one service for the class. Its callback throws once when FailNext is set, and
 * otherwise queues the accepted client with its trust entry so tests can wait for it. Discovery is
 * tested by sending a UDP query and waiting for a reply. The TCP test starts the service, learns
 * its port from the broadcast info, and connects from different loopback addresses, trusted or
 * not, with visibility off and on.
 */
using System;
using System.Collections.Concurrent;
using System.Net;
using System.Net.Sockets;
using System.Text;
using ShareLink.Database;
using ShareLink.TCP;
using ShareLink.TrustList;
using ShareLink.Utility;
using Xunit;

namespace ShareLink.Tests
{
    /// <summary>
    /// One service for the class: it binds the discovery port, which the query sender's reply
    /// comes back to. The query thread is never started.
    /// </summary>
    public class EngineTCPServiceFixture
    {
        /// <summary>
        /// Filled by the service's callback; TryTake with a timeout lets a test wait for a hand-off
        /// or prove there was none.
        /// </summary>
        public readonly BlockingCollection<Tuple<TcpClient, TrustListSQLiteItem>> Connections = new BlockingCollection<Tuple<TcpClient, TrustListSQLiteItem>>();
        public readonly TCPService Service;
        /// <summary>
        /// Volatile because the test sets it and the callback reads it.
        /// </summary>
        public volatile bool FailNext;

        public EngineTCPServiceFixture()
        {
            EngineTestEnv.LayDeviceID();
            // The table is set up before the service, whose checks consult the trust list.
            TrustListSQLiteTable.Init(new SQLiteHelper(1));
            Service = new TCPService((client, item) =>
            {
                if (FailNext)
                {
                    // Reset before throwing, so only one connection fails.
                    FailNext = false;
                    throw new InvalidOperationException();
                }
                Connections.Add(Tuple.Create(client, item));
            });
        }
    }

    [Collection("Engine")]
    public class EngineTCPServiceTests : IClassFixture<EngineTCPServiceFixture>
    {
        private readonly EngineTCPServiceFixture Fixture;

        public EngineTCPServiceTests(EngineTCPServiceFixture fixture)
        {
            Fixture = fixture;
        }

        /// <summary>
        /// Inserts a trusted row and returns it for later checks.
        /// </summary>
        private static TrustListSQLiteItem Trust(string name, string uid, string sid)
        {
            TrustListSQLiteItem item = new TrustListSQLiteItem(name, uid, sid);
            item.SetTrustState(TrustState.Already_Trust);
            TrustListSQLiteTable.Insert(item);
            return item;
        }

        /// <summary>
        /// Sends a query from 127.0.0.2 to 127.0.0.1 and returns the reply, which comes back to
        /// port 13001 of 127.0.0.2, or null. Sockets on the discovery port share it, and the
        /// kernel picks one by the sender's port, so the query goes out from a few ports in case
        /// another service in this process has the port too.
        /// </summary>
        private static string Query(string uid, int wait)
        {
            // The port is 0; the UserID is what the service looks up in the trust list.
            TCPServiceInfo info = new TCPServiceInfo("peer-session", "Peer", 0);
            info.UserID = uid;
            // The query is the two-letter prefix followed by the peer info as JSON.
            byte[] query = Encoding.UTF8.GetBytes("QM" + JsonConvertor.SerializeToString(info));
            using (UdpClient peer = new UdpClient())
            {
                // ReuseAddress lets this socket bind port 13001 alongside the service's socket.
                peer.Client.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, true);
                peer.Client.Bind(new IPEndPoint(IPAddress.Parse("127.0.0.2"), 13001));
                peer.Client.ReceiveTimeout = wait;
                // Up to 8 tries, each from a new ephemeral sender port and each waiting wait ms,
                // so a missing reply takes about 8 × wait.
                for (int i = 0; i < 8; i++)
                {
                    using (UdpClient sender = new UdpClient(new IPEndPoint(IPAddress.Parse("127.0.0.2"), 0)))
                    {
                        sender.Send(query, query.Length, new IPEndPoint(IPAddress.Loopback, 13001));
                    }
                    try
                    {
                        IPEndPoint from = new IPEndPoint(IPAddress.Any, 0);
                        // A receive timeout throws a SocketException, which is caught so the loop
                        // tries again.
                        return Encoding.UTF8.GetString(peer.Receive(ref from));
                    }
                    catch (SocketException)
                    {
                    }
                }
                return null;
            }
        }

        [Fact]
        public void DiscoveryRepliesToTrustedPeerOrWhenVisible()
        {
            TrustListSQLiteTable.Clear();
            Fixture.Service.SetServiceIsVisible(false);
            // Empty trust list and not visible: a stranger gets no reply after about 8 × 200 ms.
            Assert.Null(Query("stranger", 200));

            Trust("Peer", "friend", "friend-session");
            // The reply is "RE" followed by this PC's info as JSON.
            string reply = Query("friend", 1000);
            Assert.StartsWith("RE", reply);
            TCPServiceInfo info = JsonConvertor.Deserialize<TCPServiceInfo>(reply.Substring(2));
            Assert.Equal(RegistryUtil.GetUserID(), info.UserID);
            Assert.Equal(RegistryUtil.getUserName(), info.Name);

            Fixture.Service.SetServiceIsVisible(true);
            Assert.StartsWith("RE", Query("stranger", 1000));
            // Reset so the next test starts hidden.
            Fixture.Service.SetServiceIsVisible(false);
        }

        private TcpClient Connect(string from, int port)
        {
            TcpClient client = new TcpClient(new IPEndPoint(IPAddress.Parse(from), 0));
            client.Connect(IPAddress.Loopback, port);
            return client;
        }

        [Fact]
        public void ServiceAcceptsTrustedPeerOrWhenVisibleElseCloses()
        {
            TrustListSQLiteTable.Clear();
            Fixture.Service.StartService();
            int port = 0;
            // Polls up to 100 × 50 ms until the broadcast info reports the port the service
            // listens on.
            for (int i = 0; i < 100 && port == 0; i++)
            {
                System.Threading.Thread.Sleep(50);
                port = JsonConvertor.Deserialize<TCPServiceInfo>(new System.IO.StreamReader(TCPService.GetServiceBroadcastInfo()).ReadToEnd()).Port;
            }
            Fixture.Service.SetServiceIsVisible(false);
            Tuple<TcpClient, TrustListSQLiteItem> accepted;

            // Not visible, peer not trusted: closed
            using (TcpClient client = Connect("127.0.0.4", port))
            {
                client.ReceiveTimeout = 5000;
                // A read that returns 0 bytes means the service closed the connection, and it must
                // do so within the 5 s timeout.
                Assert.Equal(0, client.GetStream().Read(new byte[1], 0, 1));
            }
            Assert.False(Fixture.Connections.TryTake(out accepted, 500));

            // Trusted peer, found by discovery at its address: handed on with its entry
            TrustListSQLiteItem trusted = Trust("Friend", "friend", "friend-session");
            Assert.True(TCPService.CheckIfInTrustList(IPAddress.Parse("127.0.0.3"), new TrustListSQLiteItem("Friend", "friend", null)));
            using (TcpClient client = Connect("127.0.0.3", port))
            {
                Assert.True(Fixture.Connections.TryTake(out accepted, 5000));
                Assert.Equal("Friend", accepted.Item2.DeviceName);
                Assert.True(accepted.Item2.Trusted);
                // The hand-off passed the client to the test, so the test closes it.
                accepted.Item1.Close();
            }

            // Visible: anyone is handed on; a client whose handling fails is closed and the
            // service goes on accepting
            Fixture.Service.SetServiceIsVisible(true);
            // The next hand-off throws, so the service closes that client; the connection after it
            // must still be accepted.
            Fixture.FailNext = true;
            using (TcpClient client = Connect("127.0.0.4", port))
            {
                client.ReceiveTimeout = 5000;
                Assert.Equal(0, client.GetStream().Read(new byte[1], 0, 1));
            }
            using (TcpClient client = Connect("127.0.0.4", port))
            {
                Assert.True(Fixture.Connections.TryTake(out accepted, 5000));
                Assert.NotNull(accepted.Item1);
                // A stranger accepted while the service is visible comes with a null trust entry.
                Assert.Null(accepted.Item2);
                accepted.Item1.Close();
            }
            Fixture.Service.SetServiceIsVisible(false);
            Fixture.Service.StopService();
        }
    }
}
