/*
 * Receives agent logging callbacks through the _ISTCAgentEvents interface and forwards each
 * message to a delegate held in a public field, which the caller must assign.
 */
using System.Runtime.InteropServices;
namespace BrideNo
{
    [TypeLibType(TypeLibTypeFlags.FHidden)]
    [ClassInterface(ClassInterfaceType.None)]
    public sealed class _ISTCAgentEvents_SinkHelper : _ISTCAgentEvents
    {
        public _ISTCAgentEvents_AgentLoggingUpdateEventHandler m_AgentLoggingUpdateDelegate = null;

        public int m_dwCookie = 0;

        internal _ISTCAgentEvents_SinkHelper()
        {
        }

        public void AgentLoggingUpdate(string message)
        {
            // With no handler assigned, the message is dropped without error.
            if (m_AgentLoggingUpdateDelegate != null)
            {
                m_AgentLoggingUpdateDelegate(message);
            }
        }
    };
}
