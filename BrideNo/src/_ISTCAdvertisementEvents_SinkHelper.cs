/*
 * Acts as a COM event sink that forwards Updated and Removed calls to stored delegates; the event
 * provider creates one per subscribed handler, setting one delegate and the Advise cookie.
 */
#pragma warning disable 1591

namespace BrideNo
{
    using System.Runtime.InteropServices;

    [ClassInterface(ClassInterfaceType.None)]
    [TypeLibType(TypeLibTypeFlags.FHidden)]
    public sealed class _ISTCAdvertisementEvents_SinkHelper : _ISTCAdvertisementEvents
    {
        
        public _ISTCAdvertisementEvents_UpdatedEventHandler m_UpdatedDelegate;
        
        public _ISTCAdvertisementEvents_RemovedEventHandler m_RemovedDelegate;
        
        /// <summary>
        /// Cookie returned by Advise; the provider's remove methods pass it to Unadvise to detach
        /// this sink.
        /// </summary>
        public int m_dwCookie;
        
        public void Updated(uint advertisementId, string name, object data, object details)
        {
            // Each sink carries only one handler, so calls for the other event are silently
            // ignored.
            if ((this.m_UpdatedDelegate != null))
            {
                this.m_UpdatedDelegate(advertisementId, name, data, details);
                return;
            }
        }
        
        public void Removed(uint advertisementId)
        {
            if ((this.m_RemovedDelegate != null))
            {
                this.m_RemovedDelegate(advertisementId);
                return;
            }
        }
        
        internal _ISTCAdvertisementEvents_SinkHelper()
        {
            this.m_dwCookie = 0;
            this.m_UpdatedDelegate = null;
            this.m_RemovedDelegate = null;
        }
    }
}
#pragma warning restore 1591
