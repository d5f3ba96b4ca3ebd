/*
 * Implements _ISTCStreamEvents with one public delegate field per callback: read ready, write
 * ready, closed and state change.
 */
using System.Runtime.InteropServices;
namespace BrideNo
{
    /// <summary>
    /// Hidden from type library browsers, and with no class interface generated, so COM clients see
    /// only the implemented event interface.
    /// </summary>
    [TypeLibType(TypeLibTypeFlags.FHidden)]
    [ClassInterface(ClassInterfaceType.None)]
    public sealed class _ISTCStreamEvents_SinkHelper : _ISTCStreamEvents
    {
        public _ISTCStreamEvents_ReadReadyEventHandler m_ReadReadyDelegate = null;
        public _ISTCStreamEvents_WriteReadyEventHandler m_WriteReadyDelegate = null;
        public _ISTCStreamEvents_ClosedEventHandler m_ClosedDelegate = null;
        public _ISTCStreamEvents_StateChangeEventHandler m_StateChangeDelegate = null;

        public int m_dwCookie = 0;

        internal _ISTCStreamEvents_SinkHelper()
        {
        }

        /// <summary>
        /// Carries no arguments.
        /// </summary>
        public void ReadReady()
        {
            if (m_ReadReadyDelegate != null)
            {
                m_ReadReadyDelegate();
            }
        }

        public void WriteReady()
        {
            if (m_WriteReadyDelegate != null)
            {
                m_WriteReadyDelegate();
            }
        }

        /// <summary>
        /// The close reason is forwarded unchanged.
        /// </summary>
        public void Closed(CloseReason_t reason)
        {
            if (m_ClosedDelegate != null)
            {
                m_ClosedDelegate(reason);
            }
        }

        /// <summary>
        /// Like the other three callbacks, this returns silently when its delegate field is null.
        /// </summary>
        public void StateChange(StreamState_t state)
        {
            if (m_StateChangeDelegate != null)
            {
                m_StateChangeDelegate(state);
            }
        }
    };
}
