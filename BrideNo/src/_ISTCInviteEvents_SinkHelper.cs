/*
 * Receives invite completion callbacks via _ISTCInviteEvents and relays all four arguments to
 * m_InviteCompleteDelegate when one has been assigned.
 */
using System.Runtime.InteropServices;
namespace BrideNo
{
    [TypeLibType(TypeLibTypeFlags.FHidden)]
    [ClassInterface(ClassInterfaceType.None)]
    public sealed class _ISTCInviteEvents_SinkHelper : _ISTCInviteEvents
    {
        public _ISTCInviteEvents_InviteCompleteEventHandler m_InviteCompleteDelegate = null;

        public int m_dwCookie = 0;

        internal _ISTCInviteEvents_SinkHelper()
        {
        }

        /// <summary>
        /// The stream object is passed through as received, so the handler gets the same STCStream
        /// reference the caller supplied.
        /// </summary>
        public void InviteComplete(uint inviteId, InviteStatus_t status, string remoteSessionGUID, STCStream stream)
        {
            if (m_InviteCompleteDelegate != null)
            {
                m_InviteCompleteDelegate(inviteId, status, remoteSessionGUID, stream);
            }
        }
    };
}
