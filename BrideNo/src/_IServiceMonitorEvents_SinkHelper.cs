/*
 * Forwards the service monitor's property, entity and console-output COM callbacks to three
 * delegate fields. Each field is checked for null first, so an event with no handler is dropped.
 * Arguments, including the ServiceEntity objects and the property value, pass through unchanged,
 * and the sink keeps none of them.
 */
namespace BrideNo
{
    using System.Runtime.InteropServices;

    [ClassInterface(ClassInterfaceType.None), TypeLibType(TypeLibTypeFlags.FHidden)]
    public sealed class _IServiceMonitorEvents_SinkHelper : _IServiceMonitorEvents
    {
        public _IServiceMonitorEvents_PropertyUpdatedEventHandler m_PropertyUpdatedDelegate;
        public _IServiceMonitorEvents_EntityUpdatedEventHandler m_EntityUpdatedDelegate;
        public _IServiceMonitorEvents_ConsoleOutputEventHandler m_ConsoleOutputDelegate;
        /// <summary>
        /// The field is public so that its creator can store the connection cookie; this class only
        /// zeroes it.
        /// </summary>
        public int m_dwCookie;

        public void PropertyUpdated(uint id, ServiceEntity entity, string propertyName, object value)
        {
            if (this.m_PropertyUpdatedDelegate != null)
            {
                this.m_PropertyUpdatedDelegate(id, entity, propertyName, value);
            }
        }

        public void EntityUpdated(uint id, ServiceEntity parent, ServiceEntity entity, ServiceAction_t action)
        {
            if (this.m_EntityUpdatedDelegate != null)
            {
                this.m_EntityUpdatedDelegate(id, parent, entity, action);
            }
        }

        /// <summary>
        /// The level is forwarded as received, with no range check here.
        /// </summary>
        public void ConsoleOutput(string source, int level, string text)
        {
            if (this.m_ConsoleOutputDelegate != null)
            {
                this.m_ConsoleOutputDelegate(source, level, text);
            }
        }

        internal _IServiceMonitorEvents_SinkHelper()
        {
            this.m_dwCookie = 0;
            this.m_PropertyUpdatedDelegate = null;
            this.m_EntityUpdatedDelegate = null;
            this.m_ConsoleOutputDelegate = null;
        }
    }
}
