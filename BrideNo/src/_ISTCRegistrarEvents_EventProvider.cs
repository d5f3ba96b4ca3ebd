/*
 * Exposes a single registrar event, ManifestReceived, by connecting to the source object's COM
 * connection point. The first add_ runs Init to find the connection point and create the helper
 * list. Each subscription is advised through its own sink helper and cookie, and remove_ unadvises
 * the matching helper, releasing the connection point when no helpers remain.
 */
namespace BrideNo {
    using System;
    using System.Runtime.InteropServices;
    using System.Runtime.InteropServices.ComTypes;
    using System.Collections;
    
    
    [ComVisible(false)]
    internal sealed partial class _ISTCRegistrarEvents_EventProvider : _ISTCRegistrarEvents_Event, IDisposable {
        
        // Private class members
        private IConnectionPointContainer m_ConnectionPointContainer;
        /// <summary>
        /// Holds one sink helper per ManifestReceived subscription, and is null whenever there are
        /// none.
        /// </summary>
        private ArrayList m_aEventSinkHelpers;
        private IConnectionPoint m_ConnectionPoint;
        
        // Private helper functions
        private void Init() {
            IConnectionPoint tmpConnectionPoint = null;
            // Identifies the outgoing interface requested from the container.
            Guid tmpIID = new Guid(new byte[] {237, 199, 118, 86, 38, 114, 202, 71, 151, 145, 106, 53, 220, 80, 45, 160});
            m_ConnectionPointContainer.FindConnectionPoint(ref tmpIID, out tmpConnectionPoint);
            m_ConnectionPoint = tmpConnectionPoint;
            m_aEventSinkHelpers = new System.Collections.ArrayList();
        }
        
        /// <summary>
        /// Each call advises a new helper, so duplicate subscriptions create duplicate connections.
        /// </summary>
        public void add_ManifestReceived(_ISTCRegistrarEvents_ManifestReceivedEventHandler theDelegate) {
            // Critical section.
            System.Threading.Monitor.Enter(this);
            try {
                if ((m_ConnectionPoint == null)) {
                    this.Init();
                }
                _ISTCRegistrarEvents_SinkHelper tmpSinkHelper = new _ISTCRegistrarEvents_SinkHelper();
                int tmpCookie;
                // The returned cookie is stored so remove_ can unadvise this exact connection.
                m_ConnectionPoint.Advise(tmpSinkHelper, out tmpCookie);
                tmpSinkHelper.m_dwCookie = tmpCookie;
                tmpSinkHelper.m_ManifestReceivedDelegate = ((_ISTCRegistrarEvents_ManifestReceivedEventHandler)(System.Delegate.Combine(tmpSinkHelper.m_ManifestReceivedDelegate, theDelegate)));
                m_aEventSinkHelpers.Add(tmpSinkHelper);
            }
            finally {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Removes the first helper whose delegate equals theDelegate. If none matches, nothing
        /// changes.
        /// </summary>
        public void remove_ManifestReceived(_ISTCRegistrarEvents_ManifestReceivedEventHandler theDelegate) {
            // Critical section.
            System.Threading.Monitor.Enter(this);
            try {
                if ((m_aEventSinkHelpers != null)) {
                    int helperCount = m_aEventSinkHelpers.Count;
                    int index = 0;
                    if ((0 < helperCount)) {
                        do {
                            _ISTCRegistrarEvents_SinkHelper tmpSinkHelper = ((_ISTCRegistrarEvents_SinkHelper)(m_aEventSinkHelpers[index]));
                            if (((tmpSinkHelper.m_ManifestReceivedDelegate != null) 
                                        && tmpSinkHelper.m_ManifestReceivedDelegate.Equals(theDelegate))) {
                                m_aEventSinkHelpers.RemoveAt(index);
                                m_ConnectionPoint.Unadvise(tmpSinkHelper.m_dwCookie);
                                // helperCount was read before RemoveAt, so 1 means the list is now
                                // empty. The connection point is released and both fields nulled,
                                // which makes the next add_ run Init again.
                                if ((helperCount == 1)) {
                                    System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
                                    m_ConnectionPoint = null;
                                    m_aEventSinkHelpers = null;
                                }
                                // The break stops the loop from reading the list after it has
                                // shrunk.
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
        public _ISTCRegistrarEvents_EventProvider(object container) {
            // Construction fails here if the object is not a connection point container.
            m_ConnectionPointContainer = ((IConnectionPointContainer)(container));
        }
        
        public void Dispose() {
            // Runs a nonpublic Finalize found through reflection, with its exceptions wrapped in
            // TargetInvocationException, and then suppresses later finalization.
            typeof(_ISTCRegistrarEvents_EventProvider).GetMethod("Finalize", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(this, null);
            System.GC.SuppressFinalize(this);
        }
    }
}
