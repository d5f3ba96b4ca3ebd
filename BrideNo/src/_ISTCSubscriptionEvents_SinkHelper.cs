/*
 * Forwards SubscriptionUpdate events from the _ISTCSubscriptionEvents interface to one public
 * delegate, and does nothing while that delegate is null.
 */
namespace BrideNo
{
    using System.Runtime.InteropServices;

    [ClassInterface(ClassInterfaceType.None), TypeLibType(TypeLibTypeFlags.FHidden)]
    public sealed class _ISTCSubscriptionEvents_SinkHelper : _ISTCSubscriptionEvents
    {
        public _ISTCSubscriptionEvents_SubscriptionUpdateEventHandler m_SubscriptionUpdateDelegate;
        /// <summary>
        /// Set to 0 by the constructor and not otherwise used in this class.
        /// </summary>
        public int m_dwCookie;

        internal _ISTCSubscriptionEvents_SinkHelper()
        {
            this.m_dwCookie = 0;
            this.m_SubscriptionUpdateDelegate = null;
        }

        public void SubscriptionUpdate(string nodeID, string data)
        {
            // Null here means no subscriber, so the update is dropped.
            if (this.m_SubscriptionUpdateDelegate != null)
            {
                this.m_SubscriptionUpdateDelegate(nodeID, data);
            }
        }
    }
}
