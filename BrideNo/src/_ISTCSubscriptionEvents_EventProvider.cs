/*
 * Exposes a single subscription event, SubscriptionUpdate, through the source object's COM
 * connection point. Init runs on the first add_ and also after a teardown, finding the connection
 * point and creating the helper list. Each add_ advises a new sink helper and keeps its cookie and
 * handler, and remove_ unadvises the matching helper by that cookie, releasing the connection
 * point once the last helper is gone.
 */
namespace BrideNo {
    using System;
    using System.Runtime.InteropServices;
    using System.Runtime.InteropServices.ComTypes;
    using System.Collections;
    
    
    [ComVisible(false)]
    internal sealed partial class _ISTCSubscriptionEvents_EventProvider : _ISTCSubscriptionEvents_Event, IDisposable {
        
        // Private class members
        private IConnectionPointContainer m_ConnectionPointContainer;
        /// <summary>
        /// Holds one sink helper per subscription, and is null before the first add_ and after the
        /// last removal.
        /// </summary>
        private ArrayList m_aEventSinkHelpers;
        private IConnectionPoint m_ConnectionPoint;
        
        // Private helper functions
        private void Init() {
            IConnectionPoint tmpConnectionPoint = null;
            // Identifies the outgoing interface whose connection point is requested.
            Guid tmpIID = new Guid(new byte[] {127, 146, 13, 236, 133, 71, 198, 64, 183, 126, 194, 210, 209, 154, 138, 240});
            m_ConnectionPointContainer.FindConnectionPoint(ref tmpIID, out tmpConnectionPoint);
            m_ConnectionPoint = tmpConnectionPoint;
            m_aEventSinkHelpers = new System.Collections.ArrayList();
        }
        
        /// <summary>
        /// Locks this, runs Init when m_ConnectionPoint is null, and then advises a fresh helper.
        /// </summary>
        public void add_SubscriptionUpdate(_ISTCSubscriptionEvents_SubscriptionUpdateEventHandler theDelegate) {
            // Critical section.
            System.Threading.Monitor.Enter(this);
            try {
                if ((m_ConnectionPoint == null)) {
                    this.Init();
                }
                _ISTCSubscriptionEvents_SinkHelper tmpSinkHelper = new _ISTCSubscriptionEvents_SinkHelper();
                int tmpCookie;
                m_ConnectionPoint.Advise(tmpSinkHelper, out tmpCookie);
                tmpSinkHelper.m_dwCookie = tmpCookie;
                // The field starts null, so Combine stores theDelegate as given.
                tmpSinkHelper.m_SubscriptionUpdateDelegate = ((_ISTCSubscriptionEvents_SubscriptionUpdateEventHandler)(System.Delegate.Combine(tmpSinkHelper.m_SubscriptionUpdateDelegate, theDelegate)));
                m_aEventSinkHelpers.Add(tmpSinkHelper);
            }
            finally {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Only the first helper whose SubscriptionUpdate delegate equals theDelegate is removed.
        /// </summary>
        public void remove_SubscriptionUpdate(_ISTCSubscriptionEvents_SubscriptionUpdateEventHandler theDelegate) {
            // Critical section.
            System.Threading.Monitor.Enter(this);
            try {
                if ((m_aEventSinkHelpers != null)) {
                    int helperCount = m_aEventSinkHelpers.Count;
                    int index = 0;
                    if ((0 < helperCount)) {
                        do {
                            _ISTCSubscriptionEvents_SinkHelper tmpSinkHelper = ((_ISTCSubscriptionEvents_SinkHelper)(m_aEventSinkHelpers[index]));
                            if (((tmpSinkHelper.m_SubscriptionUpdateDelegate != null) 
                                        && tmpSinkHelper.m_SubscriptionUpdateDelegate.Equals(theDelegate))) {
                                // Removing from the list before Unadvise keeps the list consistent
                                // if Unadvise throws.
                                m_aEventSinkHelpers.RemoveAt(index);
                                m_ConnectionPoint.Unadvise(tmpSinkHelper.m_dwCookie);
                                // The count was taken before removal, so 1 means no subscriptions
                                // are left and a later add_ will run Init again.
                                if ((helperCount == 1)) {
                                    System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
                                    m_ConnectionPoint = null;
                                    m_aEventSinkHelpers = null;
                                }
                                break;
                            }
                            index = (index + 1);
                        }
                        while ((index < helperCount));
                    }
                }
            }
            finally {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        // Constructor
        public _ISTCSubscriptionEvents_EventProvider(object container) {
            // The cast fails here for an object that does not support connection points.
            m_ConnectionPointContainer = ((IConnectionPointContainer)(container));
        }
        
        public void Dispose() {
            // Calls a nonpublic Finalize found through reflection, then suppresses finalization so
            // it does not run a second time.
            typeof(_ISTCSubscriptionEvents_EventProvider).GetMethod("Finalize", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(this, null);
            System.GC.SuppressFinalize(this);
        }
    }
}
