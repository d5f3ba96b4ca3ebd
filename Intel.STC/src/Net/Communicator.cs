/*
 * Runs peer sessions over STC. Start creates an initiator, and in the client role also a
 * responder. Each CommunicationStarted hands over a NetStream, which is stored under its session
 * id in _myStreams together with its own priority send queue. One receive thread and one send
 * thread then serve that stream. Send pushes an object onto the queues of the sessions a predicate
 * selects. The send thread frames byte arrays behind a five-byte header and writes them, and the
 * receive thread reads frames back and raises MessageReceived for each. When either thread ends,
 * it raises SessionDisconnect and calls Disconnect, which closes the stream, signals the queue and
 * removes the entry under the lock used for every access to _myStreams.
 */
using System;
using System.Text;
using Intel.STC.Api;
using Intel.STC.Utils;
using System.Collections.Generic;
using System.Threading;
using System.Net;
using System.Runtime.InteropServices;
using System.Linq;

namespace Intel.STC.Net
{
    public class Communicator
    {
        /// <summary>
        /// Raised in two cases: in the client role just before an incoming invite is accepted, and
        /// in the server role when Start begins the session named on the command line.
        /// </summary>
        public event EventHandler<RemoteSessionEventArgs> InviteReceived;
        public event EventHandler<RemoteSessionEventArgs> CommStarted;
        /// <summary>
        /// ActionType is Disconnect when no stream came with CommunicationStarted or the invitee's
        /// answer was unrecognised. It is RejectedInvite or Timedout when the answer was one of
        /// those.
        /// </summary>
        public event EventHandler<RemoteSessionEventArgs> CommFailed;
        /// <summary>
        /// Raised on the session's receive thread, with the header already removed from the
        /// payload.
        /// </summary>
        public event EventHandler<MessageReceivedEventArgs> MessageReceived;
        /// <summary>
        /// Both the receive thread and the send thread of a session raise this when they end, so
        /// one session can produce it twice.
        /// </summary>
        public event EventHandler<DisconnectEventArgs> SessionDisconnect;
        public event EventHandler<SuspendEventArgs> Suspend;

        /// <summary>
        /// In milliseconds. It is copied into the initiator only inside Start, so a change made
        /// after Start does not reach it.
        /// </summary>
        public uint InviteTimeout
        {
            get { return _inviteTimeout; }
            set { _inviteTimeout = value; }
        }

        // pilot control endpoint
        private STCInitiator _initiator = null;
        /// <summary>
        /// Created only in the client role and stays null in the server role.
        /// </summary>
        private STCResponder _responder = null;

        /// <summary>
        /// Holds live sessions keyed by session id. Every read and write of it happens under a lock
        /// on the dictionary itself.
        /// </summary>
        private readonly Dictionary<Guid, streamBundle> _myStreams = new Dictionary<Guid, streamBundle>();
        /// <summary>
        /// Set by Disconnect() and never cleared. Each receive loop checks it after every message
        /// it handles.
        /// </summary>
        private bool _bShutDown = false;

        /// <summary>
        /// Used as the Guid of the application id given to both the initiator and the responder.
        /// </summary>
        private readonly Guid _gadgetId = Guid.Empty;
        private uint _inviteTimeout = 60 * 1000;// 60 seconds

        #region Event and Message args

        public class DisconnectEventArgs : EventArgs
        {
            public Guid sessionId;
            public DisconnectEventArgs(Guid sessionId)
            {
                this.sessionId = sessionId;
            }
        }

        public class MessageReceivedEventArgs : EventArgs
        {
            public byte[] data;
            public STCSession session;
            public MessageReceivedEventArgs(byte[] data, STCSession session)
            {
                this.data = data;
                this.session = session;
            }
        }

        public class RemoteSessionEventArgs : EventArgs
        {
            public STCSession Session { get; private set; }

            public EntryActionType ActionType { get; set; }

            public RemoteSessionEventArgs(STCSession session)
            {
                this.Session = session;
            }
        }

        public class SuspendEventArgs : EventArgs
        {
            public Guid Id { get; private set; }

            public Boolean IsSuspended { get; private set; }

            public SuspendEventArgs(Guid guid, Boolean isSuspended)
            {
                Id = guid;
                IsSuspended = isSuspended;
            }
        }

        /// <summary>
        /// Reports four priority levels and passes each priority through unchanged, so callers use
        /// 0 through 3.
        /// </summary>
        public class IntPriorityConverter : IPriorityConverter<int>
        {
            int IPriorityConverter<int>.Convert(int priority)
            {
                return priority;
            }
            int IPriorityConverter<int>.PriorityCount
            {
                get { return 4; }
            }

        }
        #endregion

        #region streamBundle
        /// <summary>
        /// Holds one session's state. Because it is a struct, each thread gets its own copy, but
        /// the session, stream and queue inside it are shared references.
        /// </summary>
        private struct streamBundle
        {
            public STCSession _session;
            public NetStream _stream;
            public ThreadPriorityQueue<object, int> _sendQue;
        }
        #endregion

        public Communicator(Guid gadgetId)
        {
            _gadgetId = gadgetId;
        }

        /// <summary>
        /// Stops listening for invites and drops the initiator. Open streams are not touched here;
        /// only Disconnect closes them.
        /// </summary>
        public void UnregisterGadget()
        {
            if (_responder != null)
            {
                _responder.Stop();
                _responder = null;
            }
            if (_initiator != null)
            {
                _initiator.Dispose();
                _initiator = null;
            }
        }

        /// <summary>
        /// Shared handler for CommunicationStarted from both the initiator and the responder. A
        /// null stream means the session failed and is reported through CommFailed.
        /// </summary>
        private void OnCommStarted(object sender, CommunicationStartedEventArgs args)
        {
            NetStream stream = args.Stream;
            STCSession session = args.RemoteSession;
            if (stream != null)
            {
                streamBundle sb;
                sb._stream = stream;
                stream.StreamSuspend += OnStreamSuspend;
                sb._sendQue = new ThreadPriorityQueue<object, int>(new IntPriorityConverter());
                sb._session = session;
                // The entry is added before the threads start so that their closing Disconnect
                // call can find it. Add throws if the session id is already present.
                lock (_myStreams)
                {
                    _myStreams.Add(session.Id, sb);
                }
                StartThreads(sb);
                if (CommStarted != null)
                {
                    CommStarted(this, new RemoteSessionEventArgs(session));
                }
            }
            else
            {
                if (CommFailed != null)
                {
                    CommFailed(this, new RemoteSessionEventArgs(session) { ActionType = EntryActionType.Disconnect });
                }
            }
        }

        private void OnStreamSuspend(object sender, StreamSuspendEventArgs args)
        {
            Boolean isSuspended = args.IsSuspended;
            KeyValuePair<Guid, streamBundle> foundPair;
            lock (_myStreams)
            {
                // FirstOrDefault yields a default pair keyed Guid.Empty when no stored stream is
                // the sender, and the check below treats that as not found.
                foundPair = _myStreams.FirstOrDefault(u => u.Value._stream == sender as NetStream);
            }
            if (foundPair.Key != Guid.Empty)
                if (Suspend != null)
                    Suspend(this, new SuspendEventArgs(foundPair.Key, isSuspended));
        }

        /// <summary>
        /// Notifies subscribers and then accepts every invite; nothing here lets a handler decline.
        /// The stream for the accepted session arrives later through OnCommStarted.
        /// </summary>
        private void inviteReceived(object sender, STCResponder.InviteReceivedEventArgs args)
        {
            if (InviteReceived != null)
                InviteReceived(this, new RemoteSessionEventArgs(args.Session));

            _responder.RespondToInvite(args.InviteHandle, true);
        }

        private void inviteeResponded(object sender, STCInitiator.InviteeRespondedEventArgs args)
        {
            STCSession session = args.RemoteSession;

            if (session == null)
                return;

            // ACCEPTED needs no action here, because the stream arrives through OnCommStarted.
            // Every other answer becomes a CommFailed event.
            if (args.Response == InviteResponse.ACCEPTED)
            {
                //do nothing, the comm_started should take care of this part
            }
            else if (args.Response == InviteResponse.REJECTED)
            {
                if (CommFailed != null)
                    CommFailed(this, new RemoteSessionEventArgs(session) { ActionType = EntryActionType.RejectedInvite});
            }
            else if (args.Response == InviteResponse.TIMEDOUT)
            {
                if (CommFailed != null)
                    CommFailed(this, new RemoteSessionEventArgs(session) { ActionType = EntryActionType.Timedout});
            }
            else
            {
                if (CommFailed != null)
                    CommFailed(this, new RemoteSessionEventArgs(session) { ActionType = EntryActionType.Disconnect});
            }
        }

        /*
         * Here we create the comm objects. This will open a channel for the pilot gadget
         * to communicate with the remote gadget.
         */
        public void Start(CommandLineParams clp)
        {
            // The application id has empty strings for its first two parts and the gadget id as
            // its Guid. The initiator is built in either role, and Invite relies on it.
            STCApplicationId appid = new STCApplicationId("", "", _gadgetId);
            _initiator = new STCInitiator(appid);

            _initiator.InviteTimeout = _inviteTimeout;
            _initiator.InviteeResponded += inviteeResponded;
            _initiator.CommunicationStarted += OnCommStarted;

            // The role comes from CommandLineParams.DetermineRole, not from clp. In the server
            // role, clp supplies only the session id.
            STCAppRole role = CommandLineParams.DetermineRole();

            if (role == STCAppRole.SERVER)
            {
                // In the server role, the session named on the command line is started and
                // InviteReceived is raised locally, mirroring what the client role reports for an
                // incoming invite.
                STCSession session = STCSession.GetBySessionId(clp.SessionId);
                _initiator.Start(session, null);

                if (InviteReceived != null)
                    InviteReceived(this, new RemoteSessionEventArgs(session));
            }
            else if (role == STCAppRole.CLIENT)
            {
                // In the client role the responder waits for invites. inviteReceived accepts them
                // and OnCommStarted receives the resulting stream.
                _responder = new STCResponder(appid, false);
                _responder.InviteReceived += inviteReceived;
                _responder.CommunicationStarted += OnCommStarted;
                _responder.Start();
            }
        }
        
        /// <summary>
        /// Requires Start to have run first, since _initiator is created there.
        /// </summary>
        public void Invite(STCSession session)
        {
            _initiator.Start(session, null);
        }

        /// <summary>
        /// Adds message being sent specifically to the sessions selected by the predicate. this way messages can be isolated to 
        /// single session.
        /// </summary>
        /// <param name="data"></param>
        /// <param name="priority"></param>
        /// <param name="predicate"></param>
        public void Send(object data, int priority, Func<Guid, bool> predicate)
        {
            // The whole method runs under the dictionary lock, so no session is added or removed
            // while the queues are being filled.
            lock (_myStreams)
            {
                // When no session matches, a reference-counted item gets one AddRef and one
                // Release straight away, the same pair a queued item gets from the send thread,
                // and is then dropped.
                if (data is ISendComplete && !_myStreams.Keys.Any(predicate))
                {
                    ISendComplete sc = (ISendComplete)data;
                    sc.AddRef();
                    sc.Release();
                    return;
                }

                List<Guid> badguids = new List<Guid>();

                foreach (KeyValuePair<Guid, streamBundle> kvpair in _myStreams)
                {
                    if (predicate(kvpair.Key))
                    {
                        // Each matching session takes one reference, which its send thread
                        // releases when it pops the item. Example: three matching sessions mean
                        // three AddRef calls now and three Release calls later.
                        if (data is ISendComplete)
                        {
                            ISendComplete sc = (ISendComplete)data;
                            sc.AddRef();
                        }

                        // The same object reference goes onto every matching queue.
                        kvpair.Value._sendQue.push(data, priority);
                    }
                }

                foreach (Guid s in badguids)
                {
                    if (SessionDisconnect != null)
                    {
                        SessionDisconnect(this, new DisconnectEventArgs(s));
                    }

                    Disconnect(s);
                }
            }
        }

        /// <summary>
        /// Disconnects every session and sets _bShutDown so that receive loops stop after their
        /// current message. The keys are copied under the lock first because Disconnect(Guid)
        /// removes entries.
        /// </summary>
        public void Disconnect()
        {
            _bShutDown = true;

            List<Guid> keys;
            lock (_myStreams)
            {
                keys = _myStreams.Keys.ToList();
            }
            foreach (Guid key in keys)
            {
                Disconnect(key);
            }
        }

        /// <summary>
        /// A second call for the same id finds no entry and does nothing, so both threads of a
        /// session can call it.
        /// </summary>
        public void Disconnect(Guid streamId)
        {
            lock (_myStreams)
            {
                streamBundle sb;
                if (_myStreams.TryGetValue(streamId, out sb))
                {
                    // The receive thread ends on an ObjectDisposedException or SocketException
                    // from its read. The send thread ends when popOrWait returns null. Closing the
                    // stream and signalling the queue are the steps that act on each of them.
                    sb._stream.Close();
                    sb._stream.Dispose();
                    sb._sendQue.signal();

                    _myStreams.Remove(streamId);
                }
            }
        }

        /// <summary>
        /// This continuously reads data from the stream, reconstructs messages and
        /// delivers them to the callback.
        /// </summary>
        /// <param name="obj"></param>
        private void ReceiveThread(object obj)
        {
            // Each frame is a five-byte header followed by the payload. The header holds a version
            // byte and then the total length, header included, as a big-endian int.
            streamBundle sb = (streamBundle)obj;
            bool bExitNow = false;

            do
            {
                try
                {
                    if (null != sb._stream)
                    {
                        int bread = 0;

                        header_t hdr = new header_t();
                        bread = sb._stream.Read<header_t>(ref hdr);

                        // A frame is accepted only when the whole header arrived, the version is 1
                        // and the length covers at least the header. Example: a length field of
                        // 105 leaves a 100-byte payload.
                        if (bread == Marshal.SizeOf(typeof(header_t)) && hdr.version == 1
                            && IPAddress.NetworkToHostOrder(hdr.nLength) >= Marshal.SizeOf(typeof(header_t)))
                        {
                            int nLength = IPAddress.NetworkToHostOrder(hdr.nLength) - Marshal.SizeOf(typeof(header_t));
                            // The buffers grow with the bytes that arrive, not with the length the peer declares.
                            byte[] chunk = new byte[Math.Min(nLength, 64 * 1024)];
                            System.IO.MemoryStream bytes = new System.IO.MemoryStream();

                            do
                            {
                                try
                                {
                                    // Reads at most the bytes still owed, in chunks of up to 64
                                    // KiB. Example: a 150000-byte payload takes at least three
                                    // reads, of up to 65536, 65536 and 18928 bytes.
                                    bread = sb._stream.Read(chunk, Math.Min(nLength, chunk.Length));
                                }
                                catch
                                {
                                    bread = 0;
                                }
                                // A zero read, or any exception from this read, ends the whole
                                // session, not just this frame.
                                if (bread == 0)
                                {
                                    System.Console.WriteLine("Short read -- WTF");
                                    bExitNow = true;
                                    break;
                                }
                                else if (bread <= nLength)
                                {
                                    bytes.Write(chunk, 0, bread);
                                    nLength -= bread;
                                }
                            } while (nLength > 0 && !bExitNow);

                            // A message is delivered only after all of its bytes have arrived.
                            if (!bExitNow)
                            {
                                if (MessageReceived != null)
                                    MessageReceived(this, new MessageReceivedEventArgs(bytes.ToArray(), sb._session));
                            }
                        }
                        else
                        {
                            // A bad header ends the session instead of skipping ahead.
                            System.Console.WriteLine("Invalid Header");
                            bExitNow = true;
                        }
                    }
                }
                catch (System.Net.Sockets.SocketException)
                {
                    bExitNow = true;
                    break;
                }
                catch (ObjectDisposedException)
                {
                    // Leaves the loop without setting bExitNow; the disconnect steps below still
                    // run.
                    break;
                }

            } while (false == bExitNow && !_bShutDown);

            // However the loop ended, the session is reported and then removed.
            if (SessionDisconnect != null)
            {
                SessionDisconnect(this, new DisconnectEventArgs(sb._session.Id));
            }

            Disconnect(sb._session.Id);
        }

        /// <summary>
        /// Both threads share the same bundle. They are background threads, so they do not keep the
        /// process alive.
        /// </summary>
        private void StartThreads(streamBundle sb)
        {
            ParameterizedThreadStart ts = new ParameterizedThreadStart(ReceiveThread);
            Thread t = new Thread(ts) { IsBackground = true, Name = "Receive" };

            t.Start(sb);

            ts = new ParameterizedThreadStart(SendThread);
            t = new Thread(ts) { IsBackground = true, Name = "Send" };
            t.Start(sb);
        }

        /// <summary>
        /// Pack = 1 makes the header five bytes with no padding, so Marshal.SizeOf gives 5 on both
        /// the sending and the receiving side.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        private struct header_t
        {
            public byte version;
            public int nLength;
        }

        /// <summary>
        /// This is a thread that runs and sends entries to the peer
        /// </summary>
        /// <param name="param"></param>
        private void SendThread(object param)
        {
            // Writes queued byte arrays in framed form until the queue yields null or a write
            // fails.
            streamBundle sb = (streamBundle)param;
            bool bExitNow = false;
            bool bErrored = false;
            object o;


            while (bExitNow == false && bErrored == false)
            {
                // Blocks with no timeout. A null item is the stop signal.
                o = sb._sendQue.popOrWait(-1);
                if (o == null)
                {
                    bExitNow = true;
                    continue;
                }

                // Reference-counted items are released without any bytes being written, and items
                // that are neither these nor byte arrays are skipped.
                if (o is ISendComplete)
                {
                    // we didnt actually send this since we have had no 'takers'
                    ISendComplete sc = (ISendComplete)o;
                    sc.Release();
                }
                else if (o is byte[])
                {
                    byte[] bytes = (byte[])o;

                    header_t hdr = new header_t();
                    hdr.version = 1;
                    // The length field counts header plus payload and is stored in network byte
                    // order. Example: a 100-byte array gives 105.
                    int size = bytes.Length + Marshal.SizeOf(typeof(header_t));
                    hdr.nLength = IPAddress.HostToNetworkOrder(size);

                    // Marshal the header struct into a byte array.
                    int nHeaderSize = Marshal.SizeOf(hdr);
                    byte[] headerBytes = new byte[nHeaderSize];
                    // The header is marshalled through unmanaged memory to get its packed
                    // five-byte layout, and that memory is freed straight after the copy.
                    IntPtr ptr = Marshal.AllocHGlobal(nHeaderSize);
                    Marshal.StructureToPtr(hdr, ptr, true);
                    Marshal.Copy(ptr, headerBytes, 0, nHeaderSize);
                    Marshal.FreeHGlobal(ptr);

                    try
                    {
                        sb._stream.Write(headerBytes, Marshal.SizeOf(hdr));
                        int nTotalBytes = bytes.GetLength(0);
                        sb._stream.Write(bytes, nTotalBytes);
                    }
                    catch
                    {
                        //toss errors, they get sent through to the Disconnect side from the recv
                        bErrored = true;
                    }
                }
            }

            // After a failed write, the queue is emptied and each reference-counted item is
            // released, which balances the AddRef it got in Send. The loop keeps waiting until
            // popOrWait returns null.
            if (bErrored == true)
            {
                //clear out queue
                o = null;
                while ((o = sb._sendQue.popOrWait(-1)) != null)
                {
                    if (o is ISendComplete)
                    {
                        ISendComplete sc = (ISendComplete)o;
                        sc.Release();
                    }
                }
            }

            // Reports and removes the session just as the receive thread does; the receive thread
            // may already have done both.
            if (SessionDisconnect != null)
            {
                SessionDisconnect(this, new DisconnectEventArgs(sb._session.Id));
            }

            Disconnect(sb._session.Id);
        }
    }
}
