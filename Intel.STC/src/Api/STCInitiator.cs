/*
 * Sends invitations for remote sessions to join this application and reports how each one ends.
 * Start builds an XML request naming the application and the session, passes it to the platform
 * invite object with the current timeout, and records the returned handle against the session in
 * _pending. The platform's completion callback takes that handle out of _pending, maps the
 * platform status to an InviteResponse, raises InviteeResponded and, for an acceptance,
 * CommunicationStarted. Dispose detaches the callback and releases the invite object.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

using Intel.STC.Net;
using BrideNo;

namespace Intel.STC.Api
{
    /// <summary>
    /// Invites remote sessions to the application. Each invitation ends with InviteeResponded;
    /// an accepted one then gives CommunicationStarted with the channel.
    /// </summary>
    public class STCInitiator : IDisposable
    {
        public class InviteeRespondedEventArgs : EventArgs
        {
            public STCSession RemoteSession { get; private set; }

            public InviteResponse Response { get; private set; }

            public InviteeRespondedEventArgs(STCSession remoteSession, InviteResponse response)
            {
                RemoteSession = remoteSession;
                Response = response;
            }
        }

        public event EventHandler<InviteeRespondedEventArgs> InviteeResponded;
        public event EventHandler<CommunicationStartedEventArgs> CommunicationStarted;

        private readonly STCApplicationId _appId;
        private STCInvite2 _invite;
        // Sessions invited, by invite handle, until their invitation completes.
        private readonly Dictionary<uint, STCSession> _pending = new Dictionary<uint, STCSession>();
        /// <summary>
        /// Defaults to 60 s (60 × 1000 ms). Start reads it at each call, so a change applies only
        /// to invitations started afterwards.
        /// </summary>
        private uint _inviteTimeout = 60 * 1000;

        public STCInitiator(STCApplicationId appId)
        {
            _appId = appId;
            _invite = new STCInvite2();
            // The handler is attached once here and serves every invitation this instance sends;
            // Dispose removes it.
            _invite.InviteComplete += OnInviteComplete;
        }

        /// <summary>
        /// Milliseconds an invitee has to answer.
        /// </summary>
        public uint InviteTimeout
        {
            get { return _inviteTimeout; }
            set { _inviteTimeout = value; }
        }

        /// <summary>
        /// Invites session to this application; oobData goes with the invitation.
        /// </summary>
        public void Start(STCSession session, byte[] oobData)
        {
            // The "B" format wraps each GUID in braces, as {xxxxxxxx-xxxx-xxxx-xxxx-xxxxxxxxxxxx}.
            // A null session throws here, before anything is sent.
            string request = String.Format("<invite application=\"{0}\"><session id=\"{1}\"/></invite>",
                _appId.ApplicationGuid.ToString("B"), session.Id.ToString("B"));
            // Held across the call so a completion cannot be handled before its handle is known.
            lock (_pending)
            {
                // The returned handle is the inviteId that OnInviteComplete later receives for
                // this invitation.
                uint handle = _invite.InviteUsers(request, oobData, CallbackAction_t.ForAnyInvitee, _inviteTimeout);
                _pending[handle] = session;
            }
        }

        /// <summary>
        /// Runs on whichever thread the platform calls back on, and the events are raised on that
        /// thread outside the lock.
        /// </summary>
        private void OnInviteComplete(uint inviteId, InviteStatus_t status, string userId, string deviceId, STCStream stream)
        {
            STCSession session;
            lock (_pending)
            {
                if (!_pending.TryGetValue(inviteId, out session))
                    return;
                // The entry is removed before the events are raised, so a second completion for
                // the same handle finds nothing and reports nothing.
                _pending.Remove(inviteId);
            }

            InviteResponse response = ToInviteResponse(status);
            if (InviteeResponded != null)
                InviteeResponded(this, new InviteeRespondedEventArgs(session, response));
            // The Stream can still be null for an accepted invite, because NetStream.Open returns
            // null when the platform stream is null or its socket cannot be opened.
            if (response == InviteResponse.ACCEPTED && CommunicationStarted != null)
                CommunicationStarted(this, new CommunicationStartedEventArgs(NetStream.Open(stream), session));
        }

        /// <summary>
        /// Several platform statuses fold into one answer: InviteRejectedTooManyInvites and
        /// RemoteIgnored both become REJECTED. Any status not listed becomes FAILED.
        /// </summary>
        internal static InviteResponse ToInviteResponse(InviteStatus_t status)
        {
            switch (status)
            {
                case InviteStatus_t.InviteAccepted:
                    return InviteResponse.ACCEPTED;
                case InviteStatus_t.InviteRejected:
                case InviteStatus_t.InviteRejectedTooManyInvites:
                case InviteStatus_t.RemoteIgnored:
                    return InviteResponse.REJECTED;
                case InviteStatus_t.InviteTimedOut:
                    return InviteResponse.TIMEDOUT;
                default:
                    return InviteResponse.FAILED;
            }
        }

        /// <summary>
        /// A second call does nothing because _invite is then null. Calling Start after Dispose
        /// throws on the null _invite.
        /// </summary>
        public void Dispose()
        {
            if (null != _invite)
            {
                _invite.InviteComplete -= OnInviteComplete;
                Marshal.ReleaseComObject(_invite);
                _invite = null;
            }
        }
    }
}
