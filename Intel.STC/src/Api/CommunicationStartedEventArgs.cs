using System;

using Intel.STC.Net;

namespace Intel.STC.Api
{
    /// <summary>
    /// An invitation has ended; Stream is the open channel to RemoteSession, or null when no
    /// channel was made.
    /// </summary>
    public class CommunicationStartedEventArgs : EventArgs
    {
        public NetStream Stream { get; private set; }

        public STCSession RemoteSession { get; private set; }

        public CommunicationStartedEventArgs(NetStream stream, STCSession remoteSession)
        {
            Stream = stream;
            RemoteSession = remoteSession;
        }
    }
}
