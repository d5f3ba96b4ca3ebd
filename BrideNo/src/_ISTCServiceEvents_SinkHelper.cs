/*
 * Implements _ISTCServiceEvents with two independent delegate fields, one per callback, so
 * StateChanged and Notify can be handled separately or left unhandled.
 */
using System.Runtime.InteropServices;
namespace BrideNo
{
    [TypeLibType(TypeLibTypeFlags.FHidden)]
    [ClassInterface(ClassInterfaceType.None)]
    public sealed class _ISTCServiceEvents_SinkHelper : _ISTCServiceEvents
    {
        public _ISTCServiceEvents_StateChangedEventHandler m_StateChangedDelegate = null;
        /// <summary>
        /// Each callback checks only its own field, so setting one delegate has no effect on the
        /// other callback.
        /// </summary>
        public _ISTCServiceEvents_NotifyEventHandler m_NotifyDelegate = null;

        public int m_dwCookie = 0;

        internal _ISTCServiceEvents_SinkHelper()
        {
        }

        public void StateChanged(ServiceState_t firstState, ServiceState_t secondState)
        {
            if (m_StateChangedDelegate != null)
            {
                m_StateChangedDelegate(firstState, secondState);
            }
        }

        public void Notify(EventType_t eventType, LevelType_t level, string source, string message)
        {
            if (m_NotifyDelegate != null)
            {
                m_NotifyDelegate(eventType, level, source, message);
            }
        }
    };
}
