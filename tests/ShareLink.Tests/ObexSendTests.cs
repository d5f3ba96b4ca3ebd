/*
 * Drives a whole send over loopback TCP and checks what arrives. Each test points http_proxy at a
 * LoopbackProxy, builds a file list with FileListGenerator and waits for it, then gives it to a
 * manager whose peer is a ServerSession backed by RecordingHandler. The handler keeps the COUNT
 * from connect and each put's name, type, length and body. The tests compare these, the history
 * rows and the callback messages against the tree they wrote on disk. Each test then takes a fixed
 * number of reports from the proxy.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using ShareLink.Database;
using ShareLink.History;
using ShareLink.TCP;
using ShareLink.Transfer;
using Xunit;

namespace ShareLink.Tests
{
    /// <summary>
    /// The send job: TCPManager connects over loopback and StartSending puts the list, the files
    /// and the folders to a ServerSession whose handler records them.
    /// </summary>
    [Collection("Engine")]
    public class ObexSendTests
    {
        /// <summary>
        /// One received put as the handler saw it: the header values, and the bytes read from its
        /// input stream.
        /// </summary>
        private class Put
        {
            public string Name;
            public string Type;
            public long Length;
            public byte[] Body;
        }

        /// <summary>
        /// Server side of the session; it answers the connect with ConnectCode and keeps every put
        /// in arrival order.
        /// </summary>
        private class RecordingHandler : ServerRequestHandler
        {
            public long Count;
            public int ConnectCode = ResponseCodes.OBEX_HTTP_OK;
            public List<Put> Puts = new List<Put>();
            public bool Disconnected;

            public override int onConnect(HeaderSet request, HeaderSet reply)
            {
                // The cast unboxes a long, so a connect with no COUNT header would throw here
                // rather than record zero.
                Count = (long)request.getHeader(HeaderSet.COUNT);
                return ConnectCode;
            }

            public override int onPut(Operation op)
            {
                HeaderSet header = op.getReceivedHeader();
                MemoryStream body = new MemoryStream();
                // The whole body is read before recording, so Body holds exactly what the sender
                // streamed for this put.
                op.openInputStream().CopyTo(body);
                Puts.Add(new Put
                {
                    Name = (string)header.getHeader(HeaderSet.NAME),
                    Type = (string)header.getHeader(HeaderSet.TYPE),
                    Length = (long)header.getHeader(HeaderSet.LENGTH),
                    Body = body.ToArray()
                });
                // Accepting every put lets the sender walk the whole tree.
                return ResponseCodes.OBEX_HTTP_OK;
            }

            public override void onDisconnect(HeaderSet request, HeaderSet reply)
            {
                // Checked after StopTransfering to show that the sender ended the session with a
                // disconnect.
                Disconnected = true;
            }
        }

        /// <summary>
        /// Sends over a TCP connection made by the test.
        /// </summary>
        private class LoopbackManager : TransferManager
        {
            /// <summary>
            /// Wraps a TcpClient the test has already connected, so a send can start without
            /// Invite.
            /// </summary>
            public LoopbackManager(TcpClient client)
            {
                mTransport = new TCPTransport(client);
            }
        }

        [Fact]
        public void StartSendingPutsTheListFilesAndFoldersOverTcp()
        {
            EngineTestEnv.LayDeviceID();
            LoopbackProxy proxy = new LoopbackProxy();
            // Analytics reports go through the http_proxy variable to this LoopbackProxy, which
            // answers each with 200 OK.
            proxy.Status = "200 OK";
            Environment.SetEnvironmentVariable("http_proxy", "http://127.0.0.1:" + ((IPEndPoint)proxy.Listener.LocalEndpoint).Port + "/");
            // A fresh, cleared history table means only this send's rows are queried at the end.
            HistorySQLiteTable.Init(new SQLiteHelper(1));
            HistorySQLiteTable.Clear();
            // The history rows are checked against this remote name.
            TransferStateMachine.RemoteName = "Peer";

            // a.txt spans two packets; dir holds b.bin and inner, which holds an empty c.txt
            string root = Path.Combine(Path.GetTempPath(), "send-" + Guid.NewGuid());
            Directory.CreateDirectory(Path.Combine(root, "dir", "inner"));
            byte[] a = new byte[70000];
            // Seed 1 gives the same content on every run.
            new Random(1).NextBytes(a);
            File.WriteAllBytes(Path.Combine(root, "a.txt"), a);
            byte[] b = Encoding.ASCII.GetBytes("0123456789");
            File.WriteAllBytes(Path.Combine(root, "dir", "b.bin"), b);
            File.WriteAllBytes(Path.Combine(root, "dir", "inner", "c.txt"), new byte[0]);

            ManualResetEvent listReady = new ManualResetEvent(false);
            FileListGenerator files = new FileListGenerator("sid", "Me", "uid", new List<SendItem> {
                new SendItem(Path.Combine(root, "a.txt")), new SendItem(Path.Combine(root, "dir")) }, listReady);
            // FileListGenerator sets listReady once the list is built; the test waits up to ten
            // seconds before using it.
            Assert.True(listReady.WaitOne(10000));

            // Held without address reuse, the discovery port stays closed to the manager's listener,
            // which would outlive the test and take later tests' queries
            Socket discovery = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp);
            discovery.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, false);
            // If the port is already held elsewhere, Bind fails and the test goes on without it.
            try
            {
                discovery.Bind(new IPEndPoint(IPAddress.Any, 13001));
            }
            catch (SocketException)
            {
            }
            // Port 0 lets the system pick a free port, which the peer record below carries.
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            List<Message> messages = new List<Message>();
            ManualResetEvent accepted = new ManualResetEvent(false);
            TCPManager manager = new TCPManager();
            // Closed only after the TCPManager is made, so the port stays held for the whole of
            // its construction.
            discovery.Close();
            // The callback may run on other threads, so messages is locked both here and where it
            // is read below.
            manager.OnTransferCallBack += (Message msg) =>
            {
                lock (messages)
                {
                    messages.Add(msg);
                }
                // Accepted releases the wait below, which gates the start of sending.
                if (msg.Type == MessageType.Accepted)
                {
                    accepted.Set();
                }
            };
            TCPServiceInfo peer = new TCPServiceInfo("sid", "Peer", ((IPEndPoint)listener.LocalEndpoint).Port);
            peer.IP = IPAddress.Loopback;
            // Invite makes the manager connect. AcceptTcpClient blocks until it does, and the
            // server session then runs on that socket.
            manager.Invite(peer);
            RecordingHandler handler = new RecordingHandler();
            new ServerSession(new TCPTransport(listener.AcceptTcpClient()), handler, null);
            // Only the one connection is needed, so the listener stops once it is in.
            listener.Stop();
            Assert.True(accepted.WaitOne(10000));

            // The checks below read the handler straight after these calls, so they rely on the
            // puts and the disconnect being done by then.
            manager.StartSending(files);
            manager.StopTransfering();

            // The list first, then each file and folder, a ".." closing each folder
            Assert.Equal(files.GetFileList().Count + 1, handler.Count);
            string folder = ConstantValue.MIME_FOLDER;
            // Traced: the list, a.txt, dir opens, inner opens inside it, c.txt, ".." closes inner,
            // b.bin, then ".." closes dir; inner comes before b.bin.
            Assert.Equal(new[] {
                "SendingFileList.json " + ConstantValue.MIME_FILELIST,
                "a.txt text/plain", "dir " + folder, "inner " + folder, "c.txt text/plain", ".. " + folder,
                "b.bin application/octet-stream", ".. " + folder },
                handler.Puts.Select(p => p.Name + " " + p.Type));
            // The list put's body is the generator's JSON, UTF-8 encoded.
            Assert.Equal(Encoding.UTF8.GetBytes(files.GetJson()), handler.Puts[0].Body);
            Assert.Equal(a, handler.Puts[1].Body);
            // A folder put carries the folder's name as its body, here inner at index 3.
            Assert.Equal(Encoding.UTF8.GetBytes("inner"), handler.Puts[3].Body);
            // c.txt was written empty, so its put has no bytes.
            Assert.Empty(handler.Puts[4].Body);
            Assert.Equal(b, handler.Puts[6].Body);
            // Every put's LENGTH header matches the bytes sent, including zero for c.txt.
            Assert.All(handler.Puts, p => Assert.Equal(p.Body.Length, p.Length));
            Assert.True(handler.Disconnected);

            // One history row for each top-level item, sent
            List<HistorySQLiteItem> history = HistorySQLiteTable.Query(10, 0).OrderBy(h => h.FileName).ToList();
            Assert.Equal(new[] { "a.txt", "dir" }, history.Select(h => h.FileName));
            Assert.All(history, h =>
            {
                Assert.Equal((byte)StatusType.Sucess, h.Status);
                Assert.Equal((byte)ModeType.Send, h.Mode);
                Assert.Equal("Peer", h.RemoteName);
            });

            // Progress counts the files' bytes, then Finished comes last, and nothing cancels
            List<Message> sent;
            lock (messages)
            {
                sent = messages.Where(m => m.Type != MessageType.Accepted).ToList();
            }
            // Traced: 70000 bytes of a.txt plus 10 of b.bin gives 70010, with c.txt adding
            // nothing.
            Assert.Equal(a.Length + b.Length, sent.Where(m => m.Type == MessageType.UpdateProgress).Sum(m => (double)m.Data));
            Assert.Equal(MessageType.Finished, sent.Last().Type);
            // Every message before the last is progress, so no Cancel or other type appears.
            Assert.All(sent.Take(sent.Count - 1), m => Assert.Equal(MessageType.UpdateProgress, m.Type));

            // The analytics reports have gone out before the next test takes the proxy
            string report;
            for (int i = 0; i < 5; i++)
            {
                // Five reports must arrive, each within twenty seconds.
                Assert.True(proxy.Requests.TryTake(out report, 20000));
            }
        }

        [Fact]
        public void ARefusedConnectSendsNothingAndCancels()
        {
            // Same proxy and history setup as the full send, without clearing the table.
            EngineTestEnv.LayDeviceID();
            LoopbackProxy proxy = new LoopbackProxy();
            proxy.Status = "200 OK";
            Environment.SetEnvironmentVariable("http_proxy", "http://127.0.0.1:" + ((IPEndPoint)proxy.Listener.LocalEndpoint).Port + "/");
            HistorySQLiteTable.Init(new SQLiteHelper(1));
            string file = Path.Combine(Path.GetTempPath(), "refused-" + Guid.NewGuid() + ".txt");
            File.WriteAllText(file, "0123456789");
            ManualResetEvent listReady = new ManualResetEvent(false);
            FileListGenerator files = new FileListGenerator("sid", "Me", "uid", new List<SendItem> { new SendItem(file) }, listReady);
            Assert.True(listReady.WaitOne(10000));

            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            TcpClient client = new TcpClient();
            // The test connects the client itself and hands it to LoopbackManager, so neither
            // Invite nor discovery takes part.
            client.Connect(IPAddress.Loopback, ((IPEndPoint)listener.LocalEndpoint).Port);
            RecordingHandler handler = new RecordingHandler();
            // The server refuses the connect.
            handler.ConnectCode = ResponseCodes.OBEX_HTTP_FORBIDDEN;
            new ServerSession(new TCPTransport(listener.AcceptTcpClient()), handler, null);
            listener.Stop();
            LoopbackManager manager = new LoopbackManager(client);
            List<MessageType> messages = new List<MessageType>();
            manager.OnTransferCallBack += (Message msg) => messages.Add(msg.Type);

            manager.StartSending(files);
            manager.StopTransfering();

            // With the connect refused, no put reaches the handler, and the manager reports Cancel
            // instead of Finished.
            Assert.Empty(handler.Puts);
            Assert.Contains(MessageType.Cancel, messages);
            Assert.DoesNotContain(MessageType.Finished, messages);

            // The size, status and type reports have gone out before the next test takes the proxy
            string report;
            // Three reports are expected here, against five for the full send.
            for (int i = 0; i < 3; i++)
            {
                Assert.True(proxy.Requests.TryTake(out report, 20000));
            }
        }
    }
}
