/*
 * Receives authentication events through the _ISTCAuthenticationEvents interface and forwards each
 * call, with its arguments as received, to the delegate held in the matching public field. All
 * four handler fields start null. A call whose field is still null returns without doing anything,
 * so events are dropped until a handler is assigned. Apart from the handlers, the class holds only
 * an integer cookie field.
 */
namespace BrideNo
{
    using System.Runtime.InteropServices;

    /// <summary>
    /// ClassInterfaceType.None exposes only the implemented event interface to COM, and FHidden
    /// keeps the type out of type library browsers.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None), TypeLibType(TypeLibTypeFlags.FHidden)]
    public sealed class _ISTCAuthenticationEvents_SinkHelper : _ISTCAuthenticationEvents
    {
        public _ISTCAuthenticationEvents_PairingRequestedEventHandler m_PairingRequestedDelegate;
        public _ISTCAuthenticationEvents_PairingRequestCompleteEventHandler m_PairingRequestCompleteDelegate;
        public _ISTCAuthenticationEvents_ExAuthenticationStateNotifyEventHandler m_ExAuthenticationStateNotifyDelegate;
        public _ISTCAuthenticationEvents_IsSingletonPresentEventHandler m_IsSingletonPresentDelegate;
        /// <summary>
        /// Set to 0 by the constructor; nothing in this class reads it.
        /// </summary>
        public int m_dwCookie;

        /// <summary>
        /// Internal, so only code in this assembly can create a sink.
        /// </summary>
        internal _ISTCAuthenticationEvents_SinkHelper()
        {
            this.m_dwCookie = 0;
            this.m_PairingRequestedDelegate = null;
            this.m_PairingRequestCompleteDelegate = null;
            this.m_ExAuthenticationStateNotifyDelegate = null;
            this.m_IsSingletonPresentDelegate = null;
        }

        public void PairingRequested(uint pairingHandle, string remoteSessionGUID, string remoteUserName, PairingRequestType_t[] requestTypes, string requestMessage, int timeoutMS, string localeID, object extendedData)
        {
            // Checking for null first means an unset handler silently ignores the pairing request
            // instead of throwing.
            if (this.m_PairingRequestedDelegate != null)
            {
                this.m_PairingRequestedDelegate(pairingHandle, remoteSessionGUID, remoteUserName, requestTypes, requestMessage, timeoutMS, localeID, extendedData);
            }
        }

        public void PairingRequestComplete(uint pairingHandle, string remoteSessionGUID, string remoteUserName, PairingResult_t result, object extendedData)
        {
            // The same guard applies to every event method here: no assigned handler, no effect.
            if (this.m_PairingRequestCompleteDelegate != null)
            {
                this.m_PairingRequestCompleteDelegate(pairingHandle, remoteSessionGUID, remoteUserName, result, extendedData);
            }
        }

        public void ExAuthenticationStateNotify(ExAuthenticationState_t state, string stateXML, object extendedData)
        {
            if (this.m_ExAuthenticationStateNotifyDelegate != null)
            {
                this.m_ExAuthenticationStateNotifyDelegate(state, stateXML, extendedData);
            }
        }

        public void IsSingletonPresent()
        {
            if (this.m_IsSingletonPresentDelegate != null)
            {
                this.m_IsSingletonPresentDelegate();
            }
        }
    }
}
