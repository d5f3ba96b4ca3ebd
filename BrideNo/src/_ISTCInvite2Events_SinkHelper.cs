/*
 * Receives an invite's three COM callbacks (renegotiation requested, status update and completion)
 * and forwards each one to the matching delegate, passing the arguments through unchanged. A
 * callback whose delegate is null has no effect.
 */
#pragma warning disable 1591

namespace BrideNo
{
    using System.Runtime.InteropServices;

    /// <summary>
    /// FHidden hides the type in type-library browsing, and ClassInterface None exposes it to COM
    /// only through _ISTCInvite2Events.
    /// </summary>
    [TypeLibType(TypeLibTypeFlags.FHidden)]
    [ClassInterface(ClassInterfaceType.None)]
    public sealed class _ISTCInvite2Events_SinkHelper : _ISTCInvite2Events
    {
        
        public _ISTCInvite2Events_InviteRenegotiateRequestedEventHandler m_InviteRenegotiateRequestedDelegate;
        
        public _ISTCInvite2Events_InviteStatusUpdateEventHandler m_InviteStatusUpdateDelegate;
        
        public _ISTCInvite2Events_InviteCompleteEventHandler m_InviteCompleteDelegate;
        
        public int m_dwCookie;
        
        public void InviteRenegotiateRequested(uint inviteId, uint requestHandle, string message)
        {
            if ((this.m_InviteRenegotiateRequestedDelegate != null))
            {
                this.m_InviteRenegotiateRequestedDelegate(inviteId, requestHandle, message);
                return;
            }
        }
        
        public void InviteStatusUpdate(uint inviteId, InviteStatus_t status, string message)
        {
            if ((this.m_InviteStatusUpdateDelegate != null))
            {
                this.m_InviteStatusUpdateDelegate(inviteId, status, message);
                return;
            }
        }
        
        /// <summary>
        /// The stream is passed on as received; this sink neither keeps it nor releases it.
        /// </summary>
        public void InviteComplete(uint inviteId, InviteStatus_t status, string userId, string deviceId, STCStream stream)
        {
            if ((this.m_InviteCompleteDelegate != null))
            {
                this.m_InviteCompleteDelegate(inviteId, status, userId, deviceId, stream);
                return;
            }
        }
        
        /// <summary>
        /// Cookie 0 and null delegates mean a fresh sink forwards nothing until a delegate is
        /// assigned. The constructor is internal, so sinks can only be made inside this assembly.
        /// </summary>
        internal _ISTCInvite2Events_SinkHelper()
        {
            this.m_dwCookie = 0;
            this.m_InviteRenegotiateRequestedDelegate = null;
            this.m_InviteStatusUpdateDelegate = null;
            this.m_InviteCompleteDelegate = null;
        }
    }
}
#pragma warning restore 1591
