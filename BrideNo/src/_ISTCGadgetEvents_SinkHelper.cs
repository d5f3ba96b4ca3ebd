namespace BrideNo
{
    using System.Runtime.InteropServices;

    /// <summary>
    /// One sink serves four invitation and cloud authorization events, each forwarded only when its
    /// own delegate is set.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None), TypeLibType(TypeLibTypeFlags.FHidden)]
    public sealed class _ISTCGadgetEvents_SinkHelper : _ISTCGadgetEvents
    {
        public _ISTCGadgetEvents_HandleInvitationRequestEventHandler m_HandleInvitationRequestDelegate;
        public _ISTCGadgetEvents_InviteCompleteEventHandler m_InviteCompleteDelegate;
        public _ISTCGadgetEvents_InviteStatusChangeEventHandler m_InviteStatusChangeDelegate;
        public _ISTCGadgetEvents_CloudAuthorizationStatusEventEventHandler m_CloudAuthorizationStatusEventDelegate;
        /// <summary>
        /// Zero until a connection stores its cookie; shared by all four delegates.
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

        public void HandleInvitationRequest(uint a, string b, string c, string d, string e, uint f, string g)
        {
            if (this.m_HandleInvitationRequestDelegate != null)
            {
                this.m_HandleInvitationRequestDelegate(a, b, c, d, e, f, g);
            }
        }

        /// <summary>
        /// The stream argument goes to the handler unchanged.
        /// </summary>
        public void InviteComplete(uint a, InviteStatus_t b, string c, STCStream d)
        {
            // A missing handler drops the completion, so its stream argument reaches no code.
            if (this.m_InviteCompleteDelegate != null)
            {
                this.m_InviteCompleteDelegate(a, b, c, d);
            }
        }

        /// <summary>
        /// Repeated status values are forwarded each time; nothing here filters duplicates.
        /// </summary>
        public void InviteStatusChange(uint a, InviteStatus_t b)
        {
            if (this.m_InviteStatusChangeDelegate != null)
            {
                this.m_InviteStatusChangeDelegate(a, b);
            }
        }

        public void CloudAuthorizationStatusEvent(string a, STCCloudAuthorizationReason_t b)
        {
            if (this.m_CloudAuthorizationStatusEventDelegate != null)
            {
                this.m_CloudAuthorizationStatusEventDelegate(a, b);
            }
        }
    }
}
