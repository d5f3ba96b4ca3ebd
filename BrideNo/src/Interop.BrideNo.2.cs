#pragma warning disable 1591

namespace BrideNo
{
    using System.Runtime.InteropServices;

    /// <summary>
    /// Each sink class implements one COM source interface and forwards every event to the delegate
    /// attached for it. When no delegate is attached, the event is dropped and nothing is returned
    /// to the caller.
    /// </summary>
    [TypeLibType(TypeLibTypeFlags.FHidden)]
    [ClassInterface(ClassInterfaceType.None)]
    public sealed class _ISTCCloudAuthorizerEvents_SinkHelper : _ISTCCloudAuthorizerEvents
    {
        
        public _ISTCCloudAuthorizerEvents_CloudURLUpdateEventHandler m_CloudURLUpdateDelegate;
        
        public _ISTCCloudAuthorizerEvents_AuthorizationUpdateEventHandler m_AuthorizationUpdateDelegate;
        
        public _ISTCCloudAuthorizerEvents_RegistrationStatusChangedEventHandler m_RegistrationStatusChangedDelegate;
        
        /// <summary>
        /// Holds the connection cookie for this sink and stays zero until a connection is made. It
        /// is a separate value for each sink instance, so keep each sink's cookie with the sink it
        /// belongs to.
        /// </summary>
        public int m_dwCookie;
        
        public void CloudURLUpdate(string url, object data, uint status)
        {
            // The delegate is read from the field twice, once for the test and once for the call.
            // A handler that is detached between those two reads can make the call fail with a
            // null reference.
            if ((this.m_CloudURLUpdateDelegate != null))
            {
                // Exceptions thrown by the handler are not caught here, so they pass straight back
                // to the component that raised the event.
                this.m_CloudURLUpdateDelegate(url, data, status);
                return;
            }
        }
        
        public void AuthorizationUpdate(string id, uint status)
        {
            if ((this.m_AuthorizationUpdateDelegate != null))
            {
                this.m_AuthorizationUpdateDelegate(id, status);
                return;
            }
        }
        
        public void RegistrationStatusChanged(string id, uint status)
        {
            if ((this.m_RegistrationStatusChangedDelegate != null))
            {
                this.m_RegistrationStatusChangedDelegate(id, status);
                return;
            }
        }
        
        /// <summary>
        /// The constructor is internal, so client code cannot create a sink directly. Every
        /// delegate starts null, which makes each event a no-op until a handler is attached.
        /// </summary>
        internal _ISTCCloudAuthorizerEvents_SinkHelper()
        {
            this.m_dwCookie = 0;
            this.m_CloudURLUpdateDelegate = null;
            this.m_AuthorizationUpdateDelegate = null;
            this.m_RegistrationStatusChangedDelegate = null;
        }
    }

    /// <summary>
    /// The delegate fields are public and are assigned directly, not through the event syntax.
    /// Assigning a field replaces any handler that was already there.
    /// </summary>
    [TypeLibType(TypeLibTypeFlags.FHidden)]
    [ClassInterface(ClassInterfaceType.None)]
    public sealed class _ISTCGadget2Events_SinkHelper : _ISTCGadget2Events
    {
        
        public _ISTCGadget2Events_HandleInvitationRequestEventHandler m_HandleInvitationRequestDelegate;
        
        public _ISTCGadget2Events_InviteStatusUpdateEventHandler m_InviteStatusUpdateDelegate;
        
        public _ISTCGadget2Events_InviteCompleteEventHandler m_InviteCompleteDelegate;
        
        public int m_dwCookie;
        
        /// <summary>
        /// The parameter order must match the delegate signature exactly, since each argument is
        /// passed on in place without conversion.
        /// </summary>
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
        
        /// <summary>
        /// The stream is handed to the handler as it arrives. The sink keeps no reference to it, so
        /// any clean-up of the stream is up to the handler.
        /// </summary>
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

    [ClassInterface(ClassInterfaceType.None)]
    [TypeLibType(TypeLibTypeFlags.FHidden)]
    public sealed class _ISTCAdvertisementEvents_SinkHelper : _ISTCAdvertisementEvents
    {
        
        public _ISTCAdvertisementEvents_UpdatedEventHandler m_UpdatedDelegate;
        
        public _ISTCAdvertisementEvents_RemovedEventHandler m_RemovedDelegate;
        
        public int m_dwCookie;
        
        /// <summary>
        /// Both data and details are passed through as object. Their runtime types depend on what
        /// the component sends, not on anything in this sink.
        /// </summary>
        public void Updated(uint advertisementId, string name, object data, object details)
        {
            if ((this.m_UpdatedDelegate != null))
            {
                this.m_UpdatedDelegate(advertisementId, name, data, details);
                return;
            }
        }
        
        public void Removed(uint advertisementId)
        {
            if ((this.m_RemovedDelegate != null))
            {
                this.m_RemovedDelegate(advertisementId);
                return;
            }
        }
        
        internal _ISTCAdvertisementEvents_SinkHelper()
        {
            this.m_dwCookie = 0;
            this.m_UpdatedDelegate = null;
            this.m_RemovedDelegate = null;
        }
    }

    [TypeLibType(TypeLibTypeFlags.FHidden)]
    [ClassInterface(ClassInterfaceType.None)]
    public sealed class _ISTCInvite2Events_SinkHelper : _ISTCInvite2Events
    {
        
        public _ISTCInvite2Events_InviteRenegotiateRequestedEventHandler m_InviteRenegotiateRequestedDelegate;
        
        public _ISTCInvite2Events_InviteStatusUpdateEventHandler m_InviteStatusUpdateDelegate;
        
        public _ISTCInvite2Events_InviteCompleteEventHandler m_InviteCompleteDelegate;
        
        public int m_dwCookie;
        
        public void InviteRenegotiateRequested(uint inviteId, uint reason, string message)
        {
            if ((this.m_InviteRenegotiateRequestedDelegate != null))
            {
                this.m_InviteRenegotiateRequestedDelegate(inviteId, reason, message);
                return;
            }
        }
        
        /// <summary>
        /// This overload has no data argument, unlike the gadget's InviteStatusUpdate. The two
        /// delegate types are therefore separate and cannot be swapped for one another.
        /// </summary>
        public void InviteStatusUpdate(uint inviteId, InviteStatus_t status, string message)
        {
            if ((this.m_InviteStatusUpdateDelegate != null))
            {
                this.m_InviteStatusUpdateDelegate(inviteId, status, message);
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
