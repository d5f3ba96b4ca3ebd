/*
 * Forwards each QualityException callback, with its exception kind and data, to
 * m_QualityExceptionDelegate. With no delegate set, the callback is ignored.
 */
namespace BrideNo
{
    using System.Runtime.InteropServices;

    [TypeLibType(TypeLibTypeFlags.FHidden), ClassInterface(ClassInterfaceType.None)]
    public sealed class _ISTCStreamQoSEvents_SinkHelper : _ISTCStreamQoSEvents
    {
        public _ISTCStreamQoSEvents_QualityExceptionEventHandler m_QualityExceptionDelegate;
        public int m_dwCookie;

        public void QualityException(StreamQoSException_t exception, object data)
        {
            if (this.m_QualityExceptionDelegate != null)
            {
                // If the handler throws, the exception passes out to the caller of
                // QualityException.
                this.m_QualityExceptionDelegate(exception, data);
            }
        }

        internal _ISTCStreamQoSEvents_SinkHelper()
        {
            this.m_dwCookie = 0;
            this.m_QualityExceptionDelegate = null;
        }
    }
}
