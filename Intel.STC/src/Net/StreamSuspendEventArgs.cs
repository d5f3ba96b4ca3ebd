/*
 * Carries a stream's suspended or resumed state, which Communicator turns into a per-session
 * Suspend event.
 */
using System;

namespace Intel.STC.Net
{
    public class StreamSuspendEventArgs : EventArgs
    {
        public Boolean IsSuspended { get; private set; }

        public StreamSuspendEventArgs(Boolean isSuspended)
        {
            IsSuspended = isSuspended;
        }
    }
}
