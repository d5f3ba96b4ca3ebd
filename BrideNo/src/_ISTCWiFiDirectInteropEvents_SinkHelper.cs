/*
 * Receives the Wi-Fi Direct interop's two COM callbacks and forwards each one to its delegate
 * field when that field is set; otherwise the callback does nothing. The handle and status
 * arguments are passed through unchanged for the handler to interpret.
 */
namespace BrideNo
{
    [System.Runtime.InteropServices.ClassInterfaceAttribute(System.Runtime.InteropServices.ClassInterfaceType.None)]
    [System.Runtime.InteropServices.TypeLibType(System.Runtime.InteropServices.TypeLibTypeFlags.FHidden)]
    public sealed class _ISTCWiFiDirectInteropEvents_SinkHelper : BrideNo._ISTCWiFiDirectInteropEvents
    {
        public BrideNo._ISTCWiFiDirectInteropEvents_ConnectionRetentionChangedEventHandler m_ConnectionRetentionChangedDelegate;
        public BrideNo._ISTCWiFiDirectInteropEvents_QueryConnectionProcessingCompleteEventHandler m_QueryConnectionProcessingCompleteDelegate;
        /// <summary>
        /// This is a slot for the sink's connection cookie; the class itself only sets it to 0.
        /// </summary>
        public int m_dwCookie;
        public void ConnectionRetentionChanged(uint requestHandle, BrideNo.ConnectionRetentionStatus_t status)
        {
            if (m_ConnectionRetentionChangedDelegate != null)
            {
                m_ConnectionRetentionChangedDelegate(requestHandle, status);
                return;
            }
        }

        public void QueryConnectionProcessingComplete(uint queryHandle, BrideNo.ConnectionProcessingResult_t result)
        {
            if (m_QueryConnectionProcessingCompleteDelegate != null)
            {
                m_QueryConnectionProcessingCompleteDelegate(queryHandle, result);
                return;
            }
        }

        /// <summary>
        /// The constructor is internal, so sinks are created only within this assembly, and every
        /// field starts out empty.
        /// </summary>
        internal _ISTCWiFiDirectInteropEvents_SinkHelper()
        {
            m_dwCookie = 0;
            m_ConnectionRetentionChangedDelegate = null;
            m_QueryConnectionProcessingCompleteDelegate = null;
        }
    }
}
