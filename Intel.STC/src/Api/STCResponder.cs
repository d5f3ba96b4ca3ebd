/*
 * Registers this application with the platform under its GUID and handles the invitations other
 * sessions send to it. Start creates the gadget object, hooks its request and completion
 * callbacks, registers, and only then stores the gadget; Stop undoes those steps. An incoming
 * request is resolved to an STCSession, kept by invite handle in _invites, and announced through
 * InviteReceived; the application answers with RespondToInvite and that handle. On completion the
 * handle is dropped and CommunicationStarted carries a NetStream only for an accepted status.
 * _invites also serves as the lock for building CloudAuthorization lazily.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

using Intel.STC.Cloud;
using Intel.STC.Net;
using BrideNo;

namespace Intel.STC.Api
{
    /// <summary>
    /// Registers the application with the platform and answers invitations to it. Every
    /// invitation answered ends with CommunicationStarted, carrying the channel when one was made.
    /// </summary>
    public class STCResponder : IDisposable
    {
        public class InviteReceivedEventArgs : EventArgs
        {
            public STCSession Session { get; private set; }

            public uint InviteHandle { get; private set; }

            public InviteReceivedEventArgs(STCSession session, uint inviteHandle)
            {
                Session = session;
                InviteHandle = inviteHandle;
            }
        }

        public event EventHandler<InviteReceivedEventArgs> InviteReceived;
        public event EventHandler<CommunicationStartedEventArgs> CommunicationStarted;

        private readonly STCApplicationId _appId;
        private readonly bool _bAcceptMany;
        private STCGadget2 _gadget = null;
        private STCCloudAuthorization _cloudAuthorization = null;
        // Inviting sessions, by invite handle, until their invitation completes.
        private readonly Dictionary<uint, STCSession> _invites = new Dictionary<uint, STCSession>();

        /// <summary>
        /// acceptMany lets the application take several invitations at once instead of one.
        /// </summary>
        public STCResponder(STCApplicationId appId, bool acceptMany)
        {
            _appId = appId;
            _bAcceptMany = acceptMany;
        }

        /// <summary>
        /// Null until Start has registered the application, or when the platform gives no
        /// authorizer.
        /// </summary>
        public STCCloudAuthorization CloudAuthorization
        {
            get
            {
                // The lock makes concurrent readers share one authorizer. A constructor failure is
                // swallowed, so the getter returns null and tries again on the next read while
                // _gadget is set.
                lock (_invites)
                {
                    if (null == _cloudAuthorization && null != _gadget)
                    {
                        try
                        {
                            _cloudAuthorization = new STCCloudAuthorization(_gadget, _appId);
                        }
                        catch (Exception) { }
                    }
                    return _cloudAuthorization;
                }
            }
        }

        public void Start()
        {
            // A second Start while registered does nothing.
            if (null != _gadget)
                return;

            STCGadget2 gadget = new STCGadget2();
            // The handlers are attached before Register, so callbacks the platform raises once the
            // application is registered already have a receiver.
            gadget.HandleInvitationRequest += OnHandleInvitationRequest;
            gadget.InviteComplete += OnInviteComplete;
            string appGuid = _appId.ApplicationGuid.ToString("B");
            // The application GUID in "B" form is passed twice, and Type.Missing leaves the
            // optional COM argument unset. If Register throws, _gadget stays null, so the
            // responder counts as not started.
            gadget.Register(appGuid, appGuid, 1, 1, true, _bAcceptMany ? InviteRules_t.AcceptMany : InviteRules_t.AcceptOne, Type.Missing);
            _gadget = gadget;
        }

        public void Stop()
        {
            if (null == _gadget)
                return;

            // Only a COMException from Unregister is ignored, so detaching and releasing still
            // happen. Any other exception leaves the gadget in place.
            try
            {
                string appGuid = _appId.ApplicationGuid.ToString("B");
                _gadget.Unregister(appGuid, appGuid);
            }
            catch (COMException) { }
            _gadget.HandleInvitationRequest -= OnHandleInvitationRequest;
            _gadget.InviteComplete -= OnInviteComplete;
            Marshal.ReleaseComObject(_gadget);
            // Once _gadget is null, Start can register again. Entries still in _invites are kept.
            _gadget = null;
        }

        public void Dispose()
        {
            Stop();
        }

        /// <summary>
        /// inviteHandle is the InviteHandle from InviteReceivedEventArgs. Before Start or after
        /// Stop, _gadget is null and this call throws.
        /// </summary>
        public void RespondToInvite(uint inviteHandle, bool accept)
        {
            _gadget.RespondToInvite(inviteHandle, accept ? InviteResponse_t.AcceptInvitation : InviteResponse_t.RejectInvitation, Type.Missing);
        }

        /// <summary>
        /// The platform names the inviting session by its session id in userId.
        /// </summary>
        private void OnHandleInvitationRequest(uint inviteId, string userId, string deviceId, string applicationId, string applicationName, uint flags, string message, object data)
        {
            // A userId that is not a GUID throws FormatException here. GetBySessionId returns null
            // when the platform has no record of the session, so InviteReceived can carry a null
            // Session.
            STCSession session = STCSession.GetBySessionId(new Guid(userId));
            lock (_invites)
            {
                // The entry is recorded before InviteReceived is raised, so a handler that answers
                // at once finds its completion already expected. A repeated handle replaces the
                // earlier session.
                _invites[inviteId] = session;
            }
            if (InviteReceived != null)
                InviteReceived(this, new InviteReceivedEventArgs(session, inviteId));
        }

        private void OnInviteComplete(uint inviteId, InviteStatus_t status, string userId, string deviceId, STCStream stream)
        {
            STCSession session;
            lock (_invites)
            {
                // Handles this instance never received are ignored, and so is a second completion
                // for the same handle.
                if (!_invites.TryGetValue(inviteId, out session))
                    return;
                _invites.Remove(inviteId);
            }
            // Rejected, timed-out and failed statuses all give a null Stream. An accepted one can
            // also give null when NetStream.Open fails.
            if (CommunicationStarted != null)
                CommunicationStarted(this, new CommunicationStartedEventArgs(
                    (status == InviteStatus_t.InviteAccepted) ? NetStream.Open(stream) : null, session));
        }
    }
}
