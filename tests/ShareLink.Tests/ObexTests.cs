/*
 * Checks the OBEX session layer on its own: header encoding, splitting a body over packets,
 * refused and aborted puts, and disconnect. Each test calls Connect, which pairs a ServerSession
 * over a plain TCPTransport with a ClientSession over a RecordingTransport, and sends a connect
 * carrying COUNT. The server writes into the instance's RecordingHandler, and each client write is
 * logged as first byte and length. Tests can therefore check both what arrived and how it was
 * framed. xUnit makes a new instance for each test, so each test starts with an empty handler.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Xunit;

namespace ShareLink.Tests
{
    /// <summary>
    /// The OBEX layer's rules, a ClientSession talking to a ServerSession over loopback TCP.
    /// </summary>
    public class ObexTests
    {
        /// <summary>
        /// Records what reaches the server; onPut reads the body to its end unless told to refuse.
        /// </summary>
        private class RecordingHandler : ServerRequestHandler
        {
            /// <summary>
            /// -1 means read the body; any other value is returned as the put's response without
            /// reading.
            /// </summary>
            public int Refuse = -1;
            public List<HeaderSet> Puts = new List<HeaderSet>();
            public List<byte[]> Bodies = new List<byte[]>();
            /// <summary>
            /// The result of one more Read after the body ended, to show the stream keeps reporting
            /// its end.
            /// </summary>
            public List<int> ReadsAfterEnd = new List<int>();
            /// <summary>
            /// Messages of IOExceptions thrown while reading, such as the one an abort causes.
            /// </summary>
            public List<string> Errors = new List<string>();
            public bool Disconnected;
            /// <summary>
            /// Set by onClose, so a test can wait for the server session to end instead of polling
            /// a flag.
            /// </summary>
            public ManualResetEvent Closed = new ManualResetEvent(false);

            public override int onPut(Operation op)
            {
                // Headers are kept before the refuse check, so refused puts are recorded too.
                Puts.Add(op.getReceivedHeader());
                if (Refuse != -1)
                {
                    return Refuse;
                }
                MemoryStream body = new MemoryStream();
                // Reads in chunks of the operation's maximum packet size.
                byte[] buffer = new byte[op.getMaxPacketSize()];
                try
                {
                    Stream input = op.openInputStream();
                    int n;
                    while ((n = input.Read(buffer, 0, buffer.Length)) != 0)
                    {
                        body.Write(buffer, 0, n);
                    }
                    ReadsAfterEnd.Add(input.Read(buffer, 0, buffer.Length));
                }
                catch (IOException e)
                {
                    Errors.Add(e.Message);
                    return ResponseCodes.OBEX_HTTP_INTERNAL_ERROR;
                }
                // Only bodies read to their end are kept; refused and aborted puts leave none.
                Bodies.Add(body.ToArray());
                return ResponseCodes.OBEX_HTTP_OK;
            }

            public override void onDisconnect(HeaderSet request, HeaderSet reply)
            {
                Disconnected = true;
            }

            public override void onClose()
            {
                Closed.Set();
            }
        }

        /// <summary>
        /// A TCP transport that also records the first byte and length of each packet written.
        /// </summary>
        private class RecordingTransport : TCPTransport
        {
            /// <summary>
            /// Each entry is {first byte, count} of one Write; the first byte is the opcode when a
            /// Write carries one whole packet.
            /// </summary>
            public List<int[]> Packets = new List<int[]>();
            private Stream mStream;

            public RecordingTransport(TcpClient client) : base(client)
            {
                // The stream is wrapped once and openStream returns that same wrapper, so every
                // write by the session lands in Packets.
                mStream = new RecordingStream(client.GetStream(), Packets);
            }

            public override Stream openStream()
            {
                return mStream;
            }
        }

        private class RecordingStream : Stream
        {
            private Stream mInner;
            private List<int[]> mPackets;

            public RecordingStream(Stream inner, List<int[]> packets)
            {
                mInner = inner;
                mPackets = packets;
            }

            public override void Write(byte[] buffer, int offset, int count)
            {
                // buffer[offset] is the first byte of this write, not of the whole buffer.
                mPackets.Add(new int[] { buffer[offset], count });
                mInner.Write(buffer, offset, count);
            }

            public override int Read(byte[] buffer, int offset, int count) { return mInner.Read(buffer, offset, count); }
            public override bool CanRead { get { return true; } }
            public override bool CanSeek { get { return false; } }
            public override bool CanWrite { get { return true; } }
            public override long Length { get { throw new NotSupportedException(); } }
            public override long Position { get { throw new NotSupportedException(); } set { throw new NotSupportedException(); } }
            /// <summary>
            /// Nothing is buffered here, since Write passes straight to the inner stream.
            /// </summary>
            public override void Flush() { }
            public override long Seek(long offset, SeekOrigin origin) { throw new NotSupportedException(); }
            public override void SetLength(long value) { throw new NotSupportedException(); }
            /// <summary>
            /// Disposing the wrapper also disposes the network stream.
            /// </summary>
            protected override void Dispose(bool disposing) { mInner.Dispose(); }
        }

        private RecordingHandler Handler = new RecordingHandler();

        /// <summary>
        /// Starts a ServerSession on a loopback socket and returns a connected ClientSession.
        /// </summary>
        private ClientSession Connect(out RecordingTransport transport)
        {
            // Port 0 lets the system pick a free port.
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            TcpClient client = new TcpClient();
            client.Connect(IPAddress.Loopback, ((IPEndPoint)listener.LocalEndpoint).Port);
            // The server side uses a plain transport; only the client's writes are recorded.
            new ServerSession(new TCPTransport(listener.AcceptTcpClient()), Handler, null);
            listener.Stop();
            transport = new RecordingTransport(client);
            ClientSession session = new ClientSession(transport);
            HeaderSet count = new HeaderSet();
            count.setHeader(HeaderSet.COUNT, 1L);
            // The session is connected before it is returned, so each test starts at put.
            session.connect(count);
            return session;
        }

        private static byte[] Bytes(int length)
        {
            byte[] data = new byte[length];
            // Seeding with the length means the same length gives the same bytes on every run.
            new Random(length).NextBytes(data);
            return data;
        }

        private static HeaderSet Named(string name)
        {
            HeaderSet header = new HeaderSet();
            header.setHeader(HeaderSet.NAME, name);
            header.setHeader(HeaderSet.TYPE, "text/plain");
            return header;
        }

        [Fact]
        public void HeadersEncodeToTheWireAndDecodeBack()
        {
            HeaderSet header = new HeaderSet();
            header.setHeader(HeaderSet.NAME, "ab");
            header.setHeader(HeaderSet.TARGET, new byte[] { 9, 8 });
            header.setHeader(HeaderSet.TYPE, "x/y");
            header.setHeader(0x97, 1);
            header.setHeader(HeaderSet.LENGTH, 0x01020304L);
            header.mConnectionID = ObexHelper.convertToByteArray(7);

            byte[] wire = ObexHelper.createHeader(header, false);

            // Traced: the connection ID goes first as 0xCB and four bytes of 7. NAME "ab" is
            // UTF-16 with a closing zero, 3 prefix bytes + 6 = 9. TARGET is 3 + 2 = 5, and TYPE
            // "x/y" plus a zero byte is 3 + 4 = 7. 0x97 and 0xC3 carry one and four bytes with no
            // length field.
            Assert.Equal(new byte[] {
                0xCB, 0, 0, 0, 7,
                0x01, 0, 9, 0, (byte)'a', 0, (byte)'b', 0, 0,
                0x46, 0, 5, 9, 8,
                0x42, 0, 7, (byte)'x', (byte)'/', (byte)'y', 0,
                0x97, 1,
                0xC3, 1, 2, 3, 4 }, wire);

            HeaderSet back = new HeaderSet();
            // updateHeaderSet returns the body it met; it is null here because these headers hold
            // no body.
            Assert.Null(ObexHelper.updateHeaderSet(back, wire));
            Assert.Equal("ab", back.getHeader(HeaderSet.NAME));
            Assert.Equal(new byte[] { 9, 8 }, back.getHeader(HeaderSet.TARGET));
            Assert.Equal("x/y", back.getHeader(HeaderSet.TYPE));
            // The one-byte header comes back as a byte, not the int that was set.
            Assert.Equal((byte)1, back.getHeader(0x97));
            Assert.Equal(0x01020304L, (long)back.getHeader(HeaderSet.LENGTH));
            Assert.Equal(7L, ObexHelper.convertToLong(back.mConnectionID));
            // A header never set comes back null.
            Assert.Null(back.getHeader(HeaderSet.COUNT));

            // An empty END_OF_BODY is a body, not the absence of one
            Assert.Equal(new byte[0], ObexHelper.updateHeaderSet(new HeaderSet(), new byte[] { 0x49, 0, 3 }));
        }

        [Fact]
        public void ABodyLargerThanOnePacketGoesInSeveralAndEndsWithZero()
        {
            RecordingTransport transport;
            ClientSession session = Connect(out transport);
            ClientOperation op = (ClientOperation)session.put(Named("big.bin"));
            int max = op.getMaxPacketSize();
            // Three packets of at most max + 6 bytes hold at most 3 * max + 18, less than 3 * max
            // + 100, hence the check for four or more below.
            byte[] data = Bytes(3 * max + 100);
            Stream output = op.openOutputStream();
            // Cleared after openOutputStream so only the packets from this write and the close are
            // checked.
            transport.Packets.Clear();

            output.Write(data, 0, data.Length);
            output.Close();

            Assert.Equal(ResponseCodes.OBEX_HTTP_OK, op.getResponseCode());
            Assert.Equal(data, Assert.Single(Handler.Bodies));
            Assert.Equal("big.bin", Handler.Puts[0].getHeader(HeaderSet.NAME));
            Assert.True(transport.Packets.Count >= 4);
            for (int i = 0; i < transport.Packets.Count; i++)
            {
                // Every packet but the last carries the PUT opcode; the last carries PUT_FINAL.
                Assert.Equal(i == transport.Packets.Count - 1 ? ObexHelper.OBEX_OPCODE_PUT_FINAL : ObexHelper.OBEX_OPCODE_PUT, transport.Packets[i][0]);
                Assert.True(transport.Packets[i][1] <= max + 6);
            }
            // After the body's end, a further Read still returns 0.
            Assert.Equal(new int[] { 0 }, Handler.ReadsAfterEnd.ToArray());
        }

        [Fact]
        public void ARefusedPutsCodeReachesTheSenderAndTheSessionGoesOn()
        {
            RecordingTransport transport;
            ClientSession session = Connect(out transport);
            Handler.Refuse = ResponseCodes.OBEX_HTTP_FORBIDDEN;
            ClientOperation op = (ClientOperation)session.put(Named("no.txt"));
            Stream output = op.openOutputStream();
            byte[] data = Bytes(op.getMaxPacketSize());

            output.Write(data, 0, data.Length);
            // The refusal is already known after one packet's worth of data.
            Assert.Equal(ResponseCodes.OBEX_HTTP_FORBIDDEN, op.getResponseCode());
            output.Write(data, 0, data.Length);
            output.Close();
            // Writing again and closing leave the refusal in place.
            Assert.Equal(ResponseCodes.OBEX_HTTP_FORBIDDEN, op.getResponseCode());
            op.close();

            Handler.Refuse = -1;
            op = (ClientOperation)session.put(Named("yes.txt"));
            op.openOutputStream().Close();
            Assert.Equal(ResponseCodes.OBEX_HTTP_OK, op.getResponseCode());
            // Only yes.txt's empty body is kept; the refused put recorded headers but no body.
            Assert.Equal(new byte[0], Assert.Single(Handler.Bodies));
        }

        [Fact]
        public void AbortEndsTheServersReadAndTheSessionGoesOn()
        {
            RecordingTransport transport;
            ClientSession session = Connect(out transport);
            ClientOperation op = (ClientOperation)session.put(Named("half.bin"));
            Stream output = op.openOutputStream();
            byte[] data = Bytes(1000);
            output.Write(data, 0, data.Length);
            // CONTINUE shows the server is still waiting for more of the body when the abort goes
            // out.
            Assert.Equal(ResponseCodes.OBEX_HTTP_CONTINUE, op.getResponseCode());

            op.abort();

            op = (ClientOperation)session.put(Named("next.txt"));
            output = op.openOutputStream();
            output.Write(data, 0, 10);
            output.Close();
            Assert.Equal(ResponseCodes.OBEX_HTTP_OK, op.getResponseCode());
            // Only next.txt's 10 bytes reach Bodies; half.bin's read ended in an IOException.
            Assert.Equal(10, Assert.Single(Handler.Bodies).Length);
            Assert.Equal(new[] { "Abort Received" }, Handler.Errors.ToArray());
        }

        [Fact]
        public void DisconnectIsAnsweredAndEndsTheServerSession()
        {
            RecordingTransport transport;
            ClientSession session = Connect(out transport);

            session.disconnect(null);

            // Checked with no wait, so onDisconnect has run by the time disconnect returns.
            Assert.True(Handler.Disconnected);
            Assert.True(Handler.Closed.WaitOne(5000));
            // -1 on the client's stream shows the server closed its end of the socket.
            Assert.Equal(-1, transport.openStream().ReadByte());
            session.close();
        }
    }
}
