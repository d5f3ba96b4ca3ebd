/*
 * Receives the gadget's three COM invite callbacks and forwards each one, arguments unchanged, to
 * its delegate field when that field is set. In the Gadget2 event provider, each add_ method makes
 * a new sink, passes it to IConnectionPoint.Advise and stores the returned cookie in m_dwCookie.
 * It then fills just one delegate, so a given sink answers one event and ignores the other two.
 * The matching remove_ finds the sink by that delegate and hands m_dwCookie back to Unadvise.
 */
#pragma warning disable 1591

namespace BrideNo
{
    using System.Runtime.InteropServices;

    [TypeLibType(TypeLibTypeFlags.FHidden)]
    [ClassInterface(ClassInterfaceType.None)]
    public sealed class _ISTCGadget2Events_SinkHelper : _ISTCGadget2Events
    {
        
        public _ISTCGadget2Events_HandleInvitationRequestEventHandler m_HandleInvitationRequestDelegate;
        
        public _ISTCGadget2Events_InviteStatusUpdateEventHandler m_InviteStatusUpdateDelegate;
        
        public _ISTCGadget2Events_InviteCompleteEventHandler m_InviteCompleteDelegate;
        
        /// <summary>
        /// The provider gives this value to Unadvise to detach the sink, so it must stay exactly as
        /// Advise returned it.
        /// </summary>
        public int m_dwCookie;
        
        public void HandleInvitationRequest(uint inviteId, string userId, string deviceId, string applicationId, string applicationName, uint flags, string message, object data)
        {
            if ((this.m_HandleInvitationRequestDelegate != null))
            {
                this.m_HandleInvitationRequestDelegate(inviteId, userId, deviceId, applicationId, applicationName, flags, message, data);
                return;
            }
        }
        
        public void InviteStatusUpdate(uint inviteId, InviteStatus_t status, string message, object data)
        {
            if ((this.m_InviteStatusUpdateDelegate != null))
            {
                this.m_InviteStatusUpdateDelegate(inviteId, status, message, data);
                return;
            }
        }
        
        public void InviteComplete(uint inviteId, InviteStatus_t status, string userId, string deviceId, STCStream stream)
        {
            if ((this.m_InviteCompleteDelegate != null))
            {
                this.m_InviteCompleteDelegate(inviteId, status, userId, deviceId, stream);
                return;
            }
        }
        
        internal _ISTCGadget2Events_SinkHelper()
        {
            this.m_dwCookie = 0;
            this.m_HandleInvitationRequestDelegate = null;
            this.m_InviteStatusUpdateDelegate = null;
            this.m_InviteCompleteDelegate = null;
        }
    }
}
#pragma warning restore 1591
