/*
 * Connects .NET event subscriptions to a COM connection point for three invite events. The source
 * object is kept as a connection point container, and the connection point and helper list are
 * created lazily by Init on the first add_ call. Every add_ call advises a new sink helper, then
 * records its cookie and handler in a shared list. The matching remove_ call unadvises that helper
 * by cookie and, after the final helper is removed, releases the connection point so later
 * subscriptions start over.
 */
namespace BrideNo {
    using System;
    using System.Runtime.InteropServices;
    using System.Runtime.InteropServices.ComTypes;
    using System.Collections;
    
    
    [ComVisible(false)]
    internal sealed partial class _ISTCInvite2Events_EventProvider : _ISTCInvite2Events_Event, IDisposable {
        
        // Private class members
        private IConnectionPointContainer m_ConnectionPointContainer;
        /// <summary>
        /// Shared by all three events, with one sink helper per subscription. It is null whenever
        /// m_ConnectionPoint is null.
        /// </summary>
        private ArrayList m_aEventSinkHelpers;
        /// <summary>
        /// A null value tells the add_ methods to run Init first.
        /// </summary>
        private IConnectionPoint m_ConnectionPoint;
        
        // Private helper functions
        private void Init() {
            IConnectionPoint tmpConnectionPoint = null;
            // Identifies the outgoing interface that the connection point must serve.
            Guid tmpIID = new Guid(new byte[] {78, 128, 181, 147, 164, 38, 174, 75, 137, 47, 153, 113, 158, 6, 7, 229});
            // The container set in the constructor is still available here after a teardown, so
            // the lookup can run again.
            m_ConnectionPointContainer.FindConnectionPoint(ref tmpIID, out tmpConnectionPoint);
            m_ConnectionPoint = tmpConnectionPoint;
            m_aEventSinkHelpers = new System.Collections.ArrayList();
        }
        
        /// <summary>
        /// Subscribes a handler to InviteRenegotiateRequested through its own new COM connection.
        /// </summary>
        public void add_InviteRenegotiateRequested(_ISTCInvite2Events_InviteRenegotiateRequestedEventHandler theDelegate) {
            // Critical section.
            System.Threading.Monitor.Enter(this);
            // Monitor on this guards the shared list and connection point against concurrent add_
            // and remove_ calls.
            try {
                if ((m_ConnectionPoint == null)) {
                    this.Init();
                }
                // One helper per call, so the same handler added twice is advised twice and needs
                // two removals.
                _ISTCInvite2Events_SinkHelper tmpSinkHelper = new _ISTCInvite2Events_SinkHelper();
                int tmpCookie;
                // The cookie returned here is the only way remove_ can later unadvise this one
                // connection.
                m_ConnectionPoint.Advise(tmpSinkHelper, out tmpCookie);
                tmpSinkHelper.m_dwCookie = tmpCookie;
                // Combining with a null field yields theDelegate unchanged.
                tmpSinkHelper.m_InviteRenegotiateRequestedDelegate = ((_ISTCInvite2Events_InviteRenegotiateRequestedEventHandler)(System.Delegate.Combine(tmpSinkHelper.m_InviteRenegotiateRequestedDelegate, theDelegate)));
                m_aEventSinkHelpers.Add(tmpSinkHelper);
            }
            finally {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Removes one InviteRenegotiateRequested subscription, matched by delegate equality.
        /// </summary>
        public void remove_InviteRenegotiateRequested(_ISTCInvite2Events_InviteRenegotiateRequestedEventHandler theDelegate) {
            // Critical section.
            System.Threading.Monitor.Enter(this);
            try {
                if ((m_aEventSinkHelpers != null)) {
                    // Captured before any removal, and the break after RemoveAt keeps the loop
                    // from indexing past the shortened list.
                    int helperCount = m_aEventSinkHelpers.Count;
                    int index = 0;
                    if ((0 < helperCount)) {
                        do {
                            _ISTCInvite2Events_SinkHelper tmpSinkHelper = ((_ISTCInvite2Events_SinkHelper)(m_aEventSinkHelpers[index]));
                            // Helpers with no handler for this event fail the null check and are
                            // passed over.
                            if (((tmpSinkHelper.m_InviteRenegotiateRequestedDelegate != null) 
                                        && tmpSinkHelper.m_InviteRenegotiateRequestedDelegate.Equals(theDelegate))) {
                                // List removal happens before Unadvise, so a throwing Unadvise
                                // still leaves the helper out of the list.
                                m_aEventSinkHelpers.RemoveAt(index);
                                m_ConnectionPoint.Unadvise(tmpSinkHelper.m_dwCookie);
                                // A value of 1 means the removed helper was the last one for any
                                // event. Example: with helpers for InviteStatusUpdate and
                                // InviteComplete, removing one sees 2 here and the connection
                                // point stays.
                                if ((helperCount == 1)) {
                                    System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
                                    m_ConnectionPoint = null;
                                    m_aEventSinkHelpers = null;
                                }
                                // Stops after the first match. A handler with no match is ignored
                                // without error.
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
        
        /// <summary>
        /// Same pattern as add_InviteRenegotiateRequested, storing into the InviteStatusUpdate
        /// field.
        /// </summary>
        public void add_InviteStatusUpdate(_ISTCInvite2Events_InviteStatusUpdateEventHandler theDelegate) {
            // Critical section.
            System.Threading.Monitor.Enter(this);
            try {
                if ((m_ConnectionPoint == null)) {
                    this.Init();
                }
                _ISTCInvite2Events_SinkHelper tmpSinkHelper = new _ISTCInvite2Events_SinkHelper();
                int tmpCookie;
                m_ConnectionPoint.Advise(tmpSinkHelper, out tmpCookie);
                tmpSinkHelper.m_dwCookie = tmpCookie;
                tmpSinkHelper.m_InviteStatusUpdateDelegate = ((_ISTCInvite2Events_InviteStatusUpdateEventHandler)(System.Delegate.Combine(tmpSinkHelper.m_InviteStatusUpdateDelegate, theDelegate)));
                m_aEventSinkHelpers.Add(tmpSinkHelper);
            }
            finally {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Searches only the InviteStatusUpdate field of each helper.
        /// </summary>
        public void remove_InviteStatusUpdate(_ISTCInvite2Events_InviteStatusUpdateEventHandler theDelegate) {
            // Critical section.
            System.Threading.Monitor.Enter(this);
            try {
                if ((m_aEventSinkHelpers != null)) {
                    int helperCount = m_aEventSinkHelpers.Count;
                    int index = 0;
                    if ((0 < helperCount)) {
                        do {
                            _ISTCInvite2Events_SinkHelper tmpSinkHelper = ((_ISTCInvite2Events_SinkHelper)(m_aEventSinkHelpers[index]));
                            if (((tmpSinkHelper.m_InviteStatusUpdateDelegate != null) 
                                        && tmpSinkHelper.m_InviteStatusUpdateDelegate.Equals(theDelegate))) {
                                m_aEventSinkHelpers.RemoveAt(index);
                                m_ConnectionPoint.Unadvise(tmpSinkHelper.m_dwCookie);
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
        
        /// <summary>
        /// InviteComplete handlers share the list, cookie scheme and teardown with the other two
        /// events.
        /// </summary>
        public void add_InviteComplete(_ISTCInvite2Events_InviteCompleteEventHandler theDelegate) {
            // Critical section.
            System.Threading.Monitor.Enter(this);
            try {
                if ((m_ConnectionPoint == null)) {
                    this.Init();
                }
                _ISTCInvite2Events_SinkHelper tmpSinkHelper = new _ISTCInvite2Events_SinkHelper();
                int tmpCookie;
                m_ConnectionPoint.Advise(tmpSinkHelper, out tmpCookie);
                tmpSinkHelper.m_dwCookie = tmpCookie;
                tmpSinkHelper.m_InviteCompleteDelegate = ((_ISTCInvite2Events_InviteCompleteEventHandler)(System.Delegate.Combine(tmpSinkHelper.m_InviteCompleteDelegate, theDelegate)));
                m_aEventSinkHelpers.Add(tmpSinkHelper);
            }
            finally {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Removing the last InviteComplete helper also ends the connection for the other events if
        /// none remain.
        /// </summary>
        public void remove_InviteComplete(_ISTCInvite2Events_InviteCompleteEventHandler theDelegate) {
            // Critical section.
            System.Threading.Monitor.Enter(this);
            try {
                if ((m_aEventSinkHelpers != null)) {
                    int helperCount = m_aEventSinkHelpers.Count;
                    int index = 0;
                    if ((0 < helperCount)) {
                        do {
                            _ISTCInvite2Events_SinkHelper tmpSinkHelper = ((_ISTCInvite2Events_SinkHelper)(m_aEventSinkHelpers[index]));
                            if (((tmpSinkHelper.m_InviteCompleteDelegate != null) 
                                        && tmpSinkHelper.m_InviteCompleteDelegate.Equals(theDelegate))) {
                                m_aEventSinkHelpers.RemoveAt(index);
                                m_ConnectionPoint.Unadvise(tmpSinkHelper.m_dwCookie);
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
        public _ISTCInvite2Events_EventProvider(object container) {
            // The cast fails here if the source object does not offer connection points.
            m_ConnectionPointContainer = ((IConnectionPointContainer)(container));
        }
        
        public void Dispose() {
            // Calls the nonpublic instance Finalize method found through reflection. Its
            // exceptions arrive wrapped in TargetInvocationException.
            typeof(_ISTCInvite2Events_EventProvider).GetMethod("Finalize", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(this, null);
            // Finalization is suppressed because Dispose has already called Finalize.
            System.GC.SuppressFinalize(this);
        }
    }
}
