namespace BrideNo
{
    using System.Runtime.InteropServices;

    /// <summary>
    /// As in the other sink helpers, only the event interface is exposed to COM, and the type is
    /// hidden from type library browsers.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None), TypeLibType(TypeLibTypeFlags.FHidden)]
    public sealed class _ISTCGadgetEvents_SinkHelper : _ISTCGadgetEvents
    {
        public _ISTCGadgetEvents_HandleInvitationRequestEventHandler m_HandleInvitationRequestDelegate;
        public _ISTCGadgetEvents_InviteCompleteEventHandler m_InviteCompleteDelegate;
        public _ISTCGadgetEvents_InviteStatusChangeEventHandler m_InviteStatusChangeDelegate;
        public _ISTCGadgetEvents_CloudAuthorizationStatusEventEventHandler m_CloudAuthorizationStatusEventDelegate;
        /// <summary>
        /// Initialized to 0; this class never uses it again.
        /// </summary>
        public int m_dwCookie;

        internal _ISTCGadgetEvents_SinkHelper()
        {
            this.m_dwCookie = 0;
            this.m_HandleInvitationRequestDelegate = null;
            this.m_InviteCompleteDelegate = null;
            this.m_InviteStatusChangeDelegate = null;
            this.m_CloudAuthorizationStatusEventDelegate = null;
        }

        public void HandleInvitationRequest(uint inviteHandle, string remoteSessionGUID, string appGuid, string protocolGuid, string remoteUserName, uint protocolRev, string nonce)
        {
            if (this.m_HandleInvitationRequestDelegate != null)
            {
                this.m_HandleInvitationRequestDelegate(inviteHandle, remoteSessionGUID, appGuid, protocolGuid, remoteUserName, protocolRev, nonce);
            }
        }

        /// <summary>
        /// The stream object reaches the handler only when one is assigned; with no handler, this
        /// method does nothing with it.
        /// </summary>
        public void InviteComplete(uint inviteHandle, InviteStatus_t status, string remoteSessionGUID, STCStream stream)
        {
            if (this.m_InviteCompleteDelegate != null)
            {
                this.m_InviteCompleteDelegate(inviteHandle, status, remoteSessionGUID, stream);
            }
        }

        public void InviteStatusChange(uint inviteHandle, InviteStatus_t status)
        {
            if (this.m_InviteStatusChangeDelegate != null)
            {
                this.m_InviteStatusChangeDelegate(inviteHandle, status);
            }
        }

        public void CloudAuthorizationStatusEvent(string appTypeID, STCCloudAuthorizationReason_t reason)
        {
            if (this.m_CloudAuthorizationStatusEventDelegate != null)
            {
                this.m_CloudAuthorizationStatusEventDelegate(appTypeID, reason);
            }
        }
    }
}
