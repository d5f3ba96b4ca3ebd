/*
 * Tests the managed stream built over a platform stream. Opening switches the platform stream to
 * socket mode and connects to the port it reports, and from then on reads and writes go over that
 * TCP connection. A fake platform stream listens on a free loopback port, and each test accepts
 * the connection as the remote peer. Further tests cover read timeouts, suspend and resume notices
 * raised from state changes, and a communicator. The communicator reads frames made of a version
 * byte, a four-byte length and a payload.
 */
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading;
using BrideNo;
using Intel.STC.Net;
using Xunit;

namespace stcapi_clr.Tests
{
    public class NetStreamTests
    {
        /// <summary>
        /// A platform stream whose socket mode opens a port on loopback, as the platform does.
        /// </summary>
        private class LoopbackStream : STCStream
        {
            /// <summary>
            /// Port 0 lets the system choose a free port; OpenSocket starts listening and returns
            /// that port for the stream to connect to.
            /// </summary>
            public readonly TcpListener Listener = new TcpListener(IPAddress.Loopback, 0);
            /// <summary>
            /// Starts out asynchronous so the test can see Open switch it to socket mode through
            /// SetOperationMode.
            /// </summary>
            public StreamMode_t Mode = StreamMode_t.AsynchronousMode;
            public bool WasClosed;

            public uint SetOperationMode(StreamMode_t mode) { Mode = mode; return 0; }
            public ushort OpenSocket()
            {
                Listener.Start();
                return (ushort)((IPEndPoint)Listener.LocalEndpoint).Port;
            }
            public void Close(bool graceful) { WasClosed = true; }
            /// <summary>
            /// Lets tests fire the platform state event that the stream listens to.
            /// </summary>
            public void RaiseState(StreamState_t state) { StateChange(state); }

            /// <summary>
            /// Data never passes through these members, because the stream uses the socket;
            /// reaching one throws and fails the test.
            /// </summary>
            public object Read(uint size) { throw new NotSupportedException(); }
            public void Write(object buffer, out uint bytesWritten) { throw new NotSupportedException(); }
            public uint CloseSocket() { return 0; }
            public void GetStreamController(ref Guid riid, out object ppvOut) { throw new NotSupportedException(); }
            public object GetRemoteInstanceID() { return null; }
            public event _ISTCStreamEvents_ReadReadyEventHandler ReadReady;
            public event _ISTCStreamEvents_WriteReadyEventHandler WriteReady;
            public event _ISTCStreamEvents_ClosedEventHandler Closed;
            public event _ISTCStreamEvents_StateChangeEventHandler StateChange;
        }

        /// <summary>
        /// Pack = 1 leaves no padding, so the struct is exactly 5 bytes, a version byte then a
        /// 4-byte length, matching the first five bytes the peer sends.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        private struct Header
        {
            public byte version;
            public int length;
        }

        [Fact]
        public void ChannelCarriesBytesBothWaysThroughThePlatformSocket()
        {
            var platform = new LoopbackStream();
            NetStream stream = NetStream.Open(platform);
            Assert.NotNull(stream);
            Assert.Equal(StreamMode_t.SocketMode, platform.Mode);
            using (Socket peer = platform.Listener.AcceptSocket())
            {
                // The first five bytes fill Header (version 1, length 5 read from 5,0,0,0), and
                // the generic Read returns the 5 bytes it consumed; 9,8,7 remain for the plain
                // read.
                peer.Send(new byte[] { 1, 5, 0, 0, 0, 9, 8, 7 });
                var header = new Header();
                Assert.Equal(5, stream.Read<Header>(ref header));
                Assert.Equal(1, header.version);
                Assert.Equal(5, header.length);
                var rest = new byte[3];
                Assert.Equal(3, stream.Read(rest, 3));
                Assert.Equal(new byte[] { 9, 8, 7 }, rest);

                // The first write sends the first 2 bytes, 4 and 3, and the second sends 1 byte
                // from index 1, a 6, so the peer expects 4,3,6; the loop copes with TCP delivering
                // them in pieces.
                stream.Write(new byte[] { 4, 3, 2, 1 }, 2);
                stream.Write(new byte[] { 6, 6, 6 }, 1, 1);
                var got = new byte[3];
                int n = 0;
                while (n < 3)
                    n += peer.Receive(got, n, 3 - n, SocketFlags.None);
                Assert.Equal(new byte[] { 4, 3, 6 }, got);

                // Close reaches the platform stream's Close and shuts the socket, so the peer's
                // Receive returns 0 at end of stream.
                stream.Close();
                Assert.True(platform.WasClosed);
                Assert.Equal(0, peer.Receive(got));
            }
            platform.Listener.Stop();
        }

        [Fact]
        public void ReadPastTheTimeoutFailsAsAStreamError()
        {
            var platform = new LoopbackStream();
            NetStream stream = NetStream.Open(platform);
            using (Socket peer = platform.Listener.AcceptSocket())
            {
                // With a 200 ms timeout and a silent peer, ReadByte gives up and reports it as
                // NetStreamException.
                stream.ReadTimeout = 200;
                Assert.Throws<NetStreamException>(() => stream.ReadByte());
                stream.Close();
            }
            platform.Listener.Stop();
        }

        [Fact]
        public void PlatformSuspendAndResumeAreReported()
        {
            var platform = new LoopbackStream();
            NetStream stream = NetStream.Open(platform);
            var seen = new System.Collections.Generic.List<bool>();
            stream.StreamSuspend += (sender, e) => seen.Add(e.IsSuspended);

            // TransportSuspended reports true and TransportResumed reports false, while
            // CheckApplicationPresent raises no suspend notice.
            platform.RaiseState(StreamState_t.TransportSuspended);
            platform.RaiseState(StreamState_t.CheckApplicationPresent);
            platform.RaiseState(StreamState_t.TransportResumed);

            Assert.Equal(new[] { true, false }, seen);
            stream.Close();
            platform.Listener.Stop();
        }

        [Fact]
        public void CommunicatorDeliversAMessageAndDoesNotReserveALengthThatNeverArrives()
        {
            var platform = new LoopbackStream();
            NetStream stream = NetStream.Open(platform);
            // The session type has a non-public constructor taking a Guid, so reflection creates
            // one only to fill the started-event arguments.
            var session = (Intel.STC.Api.STCSession)Activator.CreateInstance(typeof(Intel.STC.Api.STCSession),
                BindingFlags.Instance | BindingFlags.NonPublic, null, new object[] { Guid.NewGuid() }, null);
            var communicator = new Communicator(Guid.NewGuid());
            var received = new BlockingCollection<byte[]>();
            var ended = new ManualResetEventSlim();
            long grown = -1;
            // Memory is sampled here and again on disconnect; CompareExchange records the growth
            // only for the first disconnect notice, so the event is set once.
            long before = GC.GetTotalMemory(false);
            communicator.MessageReceived += (sender, e) => received.Add(e.data);
            communicator.SessionDisconnect += (sender, e) =>
            {
                if (Interlocked.CompareExchange(ref grown, GC.GetTotalMemory(false) - before, -1) == -1)
                    ended.Set();
            };
            // Invoking the private started handler by hand gives the stream to the communicator,
            // which then reads frames from it.
            typeof(Communicator).GetMethod("OnCommStarted", BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(communicator, new object[] { null, new Intel.STC.Api.CommunicationStartedEventArgs(stream, session) });
            using (Socket peer = platform.Listener.AcceptSocket())
            {
                // The declared length 8 covers the 5 header bytes plus the 3 payload bytes, and
                // only the payload is delivered.
                peer.Send(new byte[] { 1, 0, 0, 0, 8, 9, 8, 7 });
                byte[] message;
                Assert.True(received.TryTake(out message, 10000));
                Assert.Equal(new byte[] { 9, 8, 7 }, message);

                // A header declaring 1 GB, then three bytes and the end of the stream.
                peer.Send(new byte[] { 1, 0x40, 0, 0, 5, 1, 2, 3 });
                peer.Shutdown(SocketShutdown.Send);
                Assert.True(ended.Wait(10000));
                // The frame claiming 1 GB must end the session without the heap growing by more
                // than 64 MB and without delivering any message.
                Assert.InRange(grown, long.MinValue, 64L * 1024 * 1024);
                Assert.Equal(0, received.Count);
            }
            communicator.Disconnect();
            platform.Listener.Stop();
        }

        [Fact]
        public void NoPlatformStreamGivesNoChannel()
        {
            // A null platform stream makes Open return null rather than throw.
            Assert.Null(NetStream.Open(null));
        }
    }
}
