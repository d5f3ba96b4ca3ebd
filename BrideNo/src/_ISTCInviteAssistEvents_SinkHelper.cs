/*
 * Receives the six callbacks of the _ISTCInviteAssistEvents interface and forwards each one, with
 * its arguments unchanged, to the delegate stored in the matching public field. Code in this
 * assembly creates the helper, since the constructor is internal, and then assigns delegates to
 * the fields. A callback whose field is null does nothing and returns normally.
 */
namespace BrideNo
{
    using System.Runtime.InteropServices;

    /// <summary>
    /// FHidden hides the type in the type library, and ClassInterfaceType.None stops a class
    /// interface being generated, so COM sees the object only through the interfaces it implements.
    /// </summary>
    [TypeLibType(TypeLibTypeFlags.FHidden)]
    [ClassInterface(ClassInterfaceType.None)]
    public sealed class _ISTCInviteAssistEvents_SinkHelper : _ISTCInviteAssistEvents
    {
        /// <summary>
        /// The delegate fields are public so callers can assign handlers directly; a null field
        /// means the matching callback is ignored.
        /// </summary>
        public _ISTCInviteAssistEvents_InviteReceivedEventHandler m_InviteReceivedDelegate;
        public _ISTCInviteAssistEvents_StartGadgetEventHandler m_StartGadgetDelegate;
        public _ISTCInviteAssistEvents_MACToSessionChangedEventHandler m_MACToSessionChangedDelegate;
        public _ISTCInviteAssistEvents_ConnectionCompleteEventHandler m_ConnectionCompleteDelegate;
        public _ISTCInviteAssistEvents_RequestUserModeConfigurationEventHandler m_RequestUserModeConfigurationDelegate;
        public _ISTCInviteAssistEvents_IsSingletonPresentEventHandler m_IsSingletonPresentDelegate;
        /// <summary>
        /// Set to zero at construction; nothing in this class reads or changes it.
        /// </summary>
        public int m_dwCookie;

        public void InviteReceived(string sessionId, string sender, uint flags)
        {
            // This null check turns an event with no handler into a no-op instead of a
            // NullReferenceException; the other callbacks follow the same pattern.
            if (this.m_InviteReceivedDelegate != null)
            {
                this.m_InviteReceivedDelegate(sessionId, sender, flags);
            }
        }

        public void StartGadget(string sessionId, string gadgetName, string arguments, uint flags)
        {
            if (this.m_StartGadgetDelegate != null)
            {
                this.m_StartGadgetDelegate(sessionId, gadgetName, arguments, flags);
            }
        }

        public void MACToSessionChanged(string macAddress, string[] sessions)
        {
            if (this.m_MACToSessionChangedDelegate != null)
            {
                // The sessions array reference is handed on as received, so the handler sees the
                // same array object.
                this.m_MACToSessionChangedDelegate(macAddress, sessions);
            }
        }

        public void ConnectionComplete(string sessionId, string localName, string remoteName, ExtendedConnectionResult_t result, object data, uint flags)
        {
            if (this.m_ConnectionCompleteDelegate != null)
            {
                this.m_ConnectionCompleteDelegate(sessionId, localName, remoteName, result, data, flags);
            }
        }

        public void RequestUserModeConfiguration(string sessionId, uint requestID)
        {
            if (this.m_RequestUserModeConfigurationDelegate != null)
            {
                this.m_RequestUserModeConfigurationDelegate(sessionId, requestID);
            }
        }

        public void IsSingletonPresent()
        {
            if (this.m_IsSingletonPresentDelegate != null)
            {
                this.m_IsSingletonPresentDelegate();
            }
        }

        /// <summary>
        /// Because every delegate starts null, each callback stays silent until a handler is
        /// assigned.
        /// </summary>
        internal _ISTCInviteAssistEvents_SinkHelper()
        {
            this.m_dwCookie = 0;
            this.m_InviteReceivedDelegate = null;
            this.m_StartGadgetDelegate = null;
            this.m_MACToSessionChangedDelegate = null;
            this.m_ConnectionCompleteDelegate = null;
            this.m_RequestUserModeConfigurationDelegate = null;
            this.m_IsSingletonPresentDelegate = null;
        }
    }
}
