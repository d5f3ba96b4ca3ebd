using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Runtime.InteropServices;

using BrideNo;

namespace Intel.STC.Net
{
    /// <summary>
    /// A channel to a remote session. The platform stream is put in socket mode and read and
    /// written through the local socket it opens for it. The Stream members throw
    /// NetStreamException; the counted Read/Write forms let SocketException through.
    /// </summary>
    public class NetStream : Stream
    {
        public event EventHandler<StreamSuspendEventArgs> StreamSuspend;

        private STCStream _stcStream;
        private readonly Socket _socket;
        private bool _bClosed = false;

        private NetStream(STCStream stream)
        {
            _stcStream = stream;
            _stcStream.StateChange += OnStateChange;
            _stcStream.SetOperationMode(StreamMode_t.SocketMode);
            ushort port = _stcStream.OpenSocket();
            _socket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
            _socket.Connect(IPAddress.Loopback, port);
        }

        /// <summary>
        /// Null when there is no platform stream or its socket cannot be opened.
        /// </summary>
        internal static NetStream Open(STCStream stream)
        {
            if (null == stream)
                return null;
            try
            {
                return new NetStream(stream);
            }
            catch (Exception)
            {
                return null;
            }
        }

        private void OnStateChange(StreamState_t state)
        {
            if (StreamSuspend != null && state != StreamState_t.CheckApplicationPresent)
                StreamSuspend(this, new StreamSuspendEventArgs(state == StreamState_t.TransportSuspended));
        }

        /// <summary>
        /// Reads one T as laid out in memory; returns the bytes read, less than its size when the
        /// stream ended first.
        /// </summary>
        public int Read<T>(ref T value) where T : struct
        {
            int size = Marshal.SizeOf(typeof(T));
            byte[] bytes = new byte[size];
            int total = 0;
            while (total < size)
            {
                int count = _socket.Receive(bytes, total, size - total, SocketFlags.None);
                if (0 == count)
                    return total;
                total += count;
            }
            GCHandle handle = GCHandle.Alloc(bytes, GCHandleType.Pinned);
            try
            {
                value = (T)Marshal.PtrToStructure(handle.AddrOfPinnedObject(), typeof(T));
            }
            finally
            {
                handle.Free();
            }
            return total;
        }

        /// <summary>
        /// Reads at most count bytes into the start of buffer; 0 when the stream has ended.
        /// </summary>
        public int Read(byte[] buffer, int count)
        {
            return _socket.Receive(buffer, 0, count, SocketFlags.None);
        }

        /// <summary>
        /// Writes the first count bytes of buffer.
        /// </summary>
        public void Write(byte[] buffer, int count)
        {
            int sent = 0;
            while (sent < count)
            {
                sent += _socket.Send(buffer, sent, count - sent, SocketFlags.None);
            }
        }

        public override int Read(byte[] buffer, int offset, int count)
        {
            try
            {
                return _socket.Receive(buffer, offset, count, SocketFlags.None);
            }
            catch (SocketException ex)
            {
                throw new NetStreamException(ex);
            }
        }

        public override void Write(byte[] buffer, int offset, int count)
        {
            try
            {
                int sent = 0;
                while (sent < count)
                {
                    sent += _socket.Send(buffer, offset + sent, count - sent, SocketFlags.None);
                }
            }
            catch (SocketException ex)
            {
                throw new NetStreamException(ex);
            }
        }

        public override bool CanRead
        {
            get { return !_bClosed; }
        }

        public override bool CanWrite
        {
            get { return !_bClosed; }
        }

        public override bool CanSeek
        {
            get { return false; }
        }

        public override bool CanTimeout
        {
            get { return true; }
        }

        /// <summary>
        /// Milliseconds a read waits; 0 or -1 waits for ever.
        /// </summary>
        public override int ReadTimeout
        {
            get { return _socket.ReceiveTimeout; }
            set { _socket.ReceiveTimeout = value; }
        }

        public override int WriteTimeout
        {
            get { return _socket.SendTimeout; }
            set { _socket.SendTimeout = value; }
        }

        public override void Flush()
        {
        }

        public override long Length
        {
            get { throw new NotSupportedException(); }
        }

        public override long Position
        {
            get { throw new NotSupportedException(); }
            set { throw new NotSupportedException(); }
        }

        public override long Seek(long offset, SeekOrigin origin)
        {
            throw new NotSupportedException();
        }

        public override void SetLength(long value)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Close and Dispose end here; the second call does nothing.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (!_bClosed)
            {
                _bClosed = true;
                _socket.Close();
                try
                {
                    _stcStream.StateChange -= OnStateChange;
                    _stcStream.Close(true);
                }
                catch (COMException) { }
                _stcStream = null;
            }
            base.Dispose(disposing);
        }
    }
}
