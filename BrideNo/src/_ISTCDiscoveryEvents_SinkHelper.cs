/*
 * Implements _ISTCDiscoveryEvents so that each SessionUpdate call hands its session and data
 * strings, unchanged, to the delegate stored in m_SessionUpdateDelegate.
 */
using System.Runtime.InteropServices;
namespace BrideNo
{
    [TypeLibType(TypeLibTypeFlags.FHidden)]
    [ClassInterface(ClassInterfaceType.None)]
    public sealed class _ISTCDiscoveryEvents_SinkHelper : _ISTCDiscoveryEvents
    {
        public _ISTCDiscoveryEvents_SessionUpdateEventHandler m_SessionUpdateDelegate = null;

        public int m_dwCookie = 0;

        internal _ISTCDiscoveryEvents_SinkHelper()
        {
        }

        public void SessionUpdate(string session, string data)
        {
            // A null field means the update is ignored rather than raising an exception.
            if (m_SessionUpdateDelegate != null)
            {
                m_SessionUpdateDelegate(session, data);
            }
        }
    };
}
