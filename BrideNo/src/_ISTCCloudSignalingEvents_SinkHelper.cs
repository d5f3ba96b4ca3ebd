/*
 * Forwards the signaling source's IncomingSignalEvent callback to m_IncomingSignalEventDelegate,
 * with source and payload unchanged. When no delegate is set, the call does nothing.
 */
namespace BrideNo
{
    [System.Runtime.InteropServices.ClassInterfaceAttribute(System.Runtime.InteropServices.ClassInterfaceType.None)]
    [System.Runtime.InteropServices.TypeLibType(System.Runtime.InteropServices.TypeLibTypeFlags.FHidden)]
    public sealed class _ISTCCloudSignalingEvents_SinkHelper : BrideNo._ISTCCloudSignalingEvents
    {
        public BrideNo._ISTCCloudSignalingEvents_IncomingSignalEventEventHandler m_IncomingSignalEventDelegate;
        public int m_dwCookie;
        public void IncomingSignalEvent(string source, string payload)
        {
            if (m_IncomingSignalEventDelegate != null)
            {
                m_IncomingSignalEventDelegate(source, payload);
                return;
            }
        }

        /// <summary>
        /// The constructor is internal, so only code in this assembly can create a sink, and each
        /// sink starts with cookie 0 and no delegate.
        /// </summary>
        internal _ISTCCloudSignalingEvents_SinkHelper()
        {
            m_dwCookie = 0;
            m_IncomingSignalEventDelegate = null;
        }
    }
}
