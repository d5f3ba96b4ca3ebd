/*
 * Connects .NET event subscriptions to a COM connection point for four authentication events. The
 * constructor keeps the source object as a connection point container. The first add_ call runs
 * Init, which finds the connection point for one outgoing interface and creates the helper list.
 * Each add_ call creates its own sink helper, registers it with Advise, and stores the returned
 * cookie, the delegate and the helper. Each remove_ call unregisters the first helper holding an
 * equal delegate for that event, and after the last helper of any event is gone, releases the
 * connection point so a later add_ starts over with Init.
 */
namespace BrideNo {
    using System;
    using System.Runtime.InteropServices;
    using System.Runtime.InteropServices.ComTypes;
    using System.Collections;
    
    
    [ComVisible(false)]
    internal sealed partial class _ISTCAuthenticationEvents_EventProvider : _ISTCAuthenticationEvents_Event, IDisposable {
        
        // Private class members
        private IConnectionPointContainer m_ConnectionPointContainer;
        /// <summary>
        /// Holds one sink helper per subscription, shared by all four events. It is set and cleared
        /// together with m_ConnectionPoint, and is null before the first add_ call and after the
        /// last helper is removed.
        /// </summary>
        private ArrayList m_aEventSinkHelpers;
        /// <summary>
        /// The add_ methods treat null here as the signal that Init must run before Advise can be
        /// called.
        /// </summary>
        private IConnectionPoint m_ConnectionPoint;
        
        // Private helper functions
        private void Init() {
            IConnectionPoint tmpConnectionPoint = null;
            // Identifies the outgoing event interface whose connection point the source object is
            // asked for.
            Guid tmpIID = new Guid(new byte[] {163, 184, 90, 40, 234, 183, 49, 75, 138, 247, 202, 83, 98, 13, 147, 95});
            // Only the constructor sets the container field and nothing clears it, so Init can run
            // again after a teardown in a remove_ method.
            m_ConnectionPointContainer.FindConnectionPoint(ref tmpIID, out tmpConnectionPoint);
            m_ConnectionPoint = tmpConnectionPoint;
            // A fresh empty list is needed because a teardown in remove_ sets the list to null.
            m_aEventSinkHelpers = new System.Collections.ArrayList();
        }
        
        /// <summary>
        /// Subscribes one handler to PairingRequested. Each call makes a separate COM connection
        /// rather than merging into an existing helper.
        /// </summary>
        public void add_PairingRequested(_ISTCAuthenticationEvents_PairingRequestedEventHandler theDelegate) {
            // Critical section.
            System.Threading.Monitor.Enter(this);
            // Locking on this serializes every add_ and remove_ call, because they all change the
            // same list and connection point.
            try {
                // Setup is lazy: the first subscription, or the first one after a full teardown,
                // looks up the connection point.
                if ((m_ConnectionPoint == null)) {
                    this.Init();
                }
                // Each subscription gets its own helper and cookie. Subscribing the same handler
                // twice makes two helpers, and each remove_ call takes out only one of them.
                _ISTCAuthenticationEvents_SinkHelper tmpSinkHelper = new _ISTCAuthenticationEvents_SinkHelper();
                int tmpCookie;
                // The source takes the helper as its sink and returns a cookie that identifies
                // this connection to Unadvise.
                m_ConnectionPoint.Advise(tmpSinkHelper, out tmpCookie);
                tmpSinkHelper.m_dwCookie = tmpCookie;
                // The helper was just created, so its field is still null and Delegate.Combine
                // returns theDelegate itself.
                tmpSinkHelper.m_PairingRequestedDelegate = ((_ISTCAuthenticationEvents_PairingRequestedEventHandler)(System.Delegate.Combine(tmpSinkHelper.m_PairingRequestedDelegate, theDelegate)));
                // The helper is added only after Advise returns, so if Advise throws, the list
                // gains no entry.
                m_aEventSinkHelpers.Add(tmpSinkHelper);
            }
            finally {
                // Releasing the lock in finally means an exception from Init or Advise does not
                // leave the object locked.
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Unsubscribes a handler from PairingRequested by finding the helper that holds an equal
        /// delegate.
        /// </summary>
        public void remove_PairingRequested(_ISTCAuthenticationEvents_PairingRequestedEventHandler theDelegate) {
            // Critical section.
            System.Threading.Monitor.Enter(this);
            try {
                // Null means there are no subscriptions yet, or all of them were torn down, so the
                // call does nothing.
                if ((m_aEventSinkHelpers != null)) {
                    // The count is read once before the loop. The break after RemoveAt stops the
                    // loop from indexing past the shortened list.
                    int helperCount = m_aEventSinkHelpers.Count;
                    int index = 0;
                    if ((0 < helperCount)) {
                        do {
                            _ISTCAuthenticationEvents_SinkHelper tmpSinkHelper = ((_ISTCAuthenticationEvents_SinkHelper)(m_aEventSinkHelpers[index]));
                            // A helper with a null field for this event is skipped.
                            // Delegate.Equals compares target and method, so a new delegate built
                            // from the same method on the same object also matches.
                            if (((tmpSinkHelper.m_PairingRequestedDelegate != null) 
                                        && tmpSinkHelper.m_PairingRequestedDelegate.Equals(theDelegate))) {
                                // The helper leaves the list before Unadvise runs, so it is gone
                                // from the list even if Unadvise throws.
                                m_aEventSinkHelpers.RemoveAt(index);
                                m_ConnectionPoint.Unadvise(tmpSinkHelper.m_dwCookie);
                                // helperCount was read before RemoveAt, so 1 means the list is now
                                // empty for all four events. Only then is the connection point
                                // released and both fields nulled. Example: with one helper for
                                // PairingRequested and one for IsSingletonPresent, removing either
                                // sees 2 here and keeps the connection point.
                                if ((helperCount == 1)) {
                                    System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
                                    m_ConnectionPoint = null;
                                    m_aEventSinkHelpers = null;
                                }
                                // Only the first match is removed. If nothing matches, the loop
                                // ends and the method returns with no change.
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
        /// Uses the same steps as add_PairingRequested, but stores the handler in the
        /// PairingRequestComplete field, which is the field remove_PairingRequestComplete searches.
        /// </summary>
        public void add_PairingRequestComplete(_ISTCAuthenticationEvents_PairingRequestCompleteEventHandler theDelegate) {
            // Critical section.
            System.Threading.Monitor.Enter(this);
            try {
                if ((m_ConnectionPoint == null)) {
                    this.Init();
                }
                _ISTCAuthenticationEvents_SinkHelper tmpSinkHelper = new _ISTCAuthenticationEvents_SinkHelper();
                int tmpCookie;
                m_ConnectionPoint.Advise(tmpSinkHelper, out tmpCookie);
                tmpSinkHelper.m_dwCookie = tmpCookie;
                tmpSinkHelper.m_PairingRequestCompleteDelegate = ((_ISTCAuthenticationEvents_PairingRequestCompleteEventHandler)(System.Delegate.Combine(tmpSinkHelper.m_PairingRequestCompleteDelegate, theDelegate)));
                m_aEventSinkHelpers.Add(tmpSinkHelper);
            }
            finally {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// The teardown check here counts helpers from every event, not only PairingRequestComplete
        /// ones.
        /// </summary>
        public void remove_PairingRequestComplete(_ISTCAuthenticationEvents_PairingRequestCompleteEventHandler theDelegate) {
            // Critical section.
            System.Threading.Monitor.Enter(this);
            try {
                if ((m_aEventSinkHelpers != null)) {
                    int helperCount = m_aEventSinkHelpers.Count;
                    int index = 0;
                    if ((0 < helperCount)) {
                        do {
                            _ISTCAuthenticationEvents_SinkHelper tmpSinkHelper = ((_ISTCAuthenticationEvents_SinkHelper)(m_aEventSinkHelpers[index]));
                            if (((tmpSinkHelper.m_PairingRequestCompleteDelegate != null) 
                                        && tmpSinkHelper.m_PairingRequestCompleteDelegate.Equals(theDelegate))) {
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
        /// Subscriptions to ExAuthenticationStateNotify share the list and cookie scheme with the
        /// other events.
        /// </summary>
        public void add_ExAuthenticationStateNotify(_ISTCAuthenticationEvents_ExAuthenticationStateNotifyEventHandler theDelegate) {
            // Critical section.
            System.Threading.Monitor.Enter(this);
            try {
                if ((m_ConnectionPoint == null)) {
                    this.Init();
                }
                _ISTCAuthenticationEvents_SinkHelper tmpSinkHelper = new _ISTCAuthenticationEvents_SinkHelper();
                int tmpCookie;
                m_ConnectionPoint.Advise(tmpSinkHelper, out tmpCookie);
                tmpSinkHelper.m_dwCookie = tmpCookie;
                tmpSinkHelper.m_ExAuthenticationStateNotifyDelegate = ((_ISTCAuthenticationEvents_ExAuthenticationStateNotifyEventHandler)(System.Delegate.Combine(tmpSinkHelper.m_ExAuthenticationStateNotifyDelegate, theDelegate)));
                m_aEventSinkHelpers.Add(tmpSinkHelper);
            }
            finally {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Matches on the ExAuthenticationStateNotify field, so a handler subscribed to a different
        /// event is never removed here.
        /// </summary>
        public void remove_ExAuthenticationStateNotify(_ISTCAuthenticationEvents_ExAuthenticationStateNotifyEventHandler theDelegate) {
            // Critical section.
            System.Threading.Monitor.Enter(this);
            try {
                if ((m_aEventSinkHelpers != null)) {
                    int helperCount = m_aEventSinkHelpers.Count;
                    int index = 0;
                    if ((0 < helperCount)) {
                        do {
                            _ISTCAuthenticationEvents_SinkHelper tmpSinkHelper = ((_ISTCAuthenticationEvents_SinkHelper)(m_aEventSinkHelpers[index]));
                            if (((tmpSinkHelper.m_ExAuthenticationStateNotifyDelegate != null) 
                                        && tmpSinkHelper.m_ExAuthenticationStateNotifyDelegate.Equals(theDelegate))) {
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
        /// The IsSingletonPresent subscription follows the same create, Advise, store order as the
        /// other add_ methods.
        /// </summary>
        public void add_IsSingletonPresent(_ISTCAuthenticationEvents_IsSingletonPresentEventHandler theDelegate) {
            // Critical section.
            System.Threading.Monitor.Enter(this);
            try {
                if ((m_ConnectionPoint == null)) {
                    this.Init();
                }
                _ISTCAuthenticationEvents_SinkHelper tmpSinkHelper = new _ISTCAuthenticationEvents_SinkHelper();
                int tmpCookie;
                m_ConnectionPoint.Advise(tmpSinkHelper, out tmpCookie);
                tmpSinkHelper.m_dwCookie = tmpCookie;
                tmpSinkHelper.m_IsSingletonPresentDelegate = ((_ISTCAuthenticationEvents_IsSingletonPresentEventHandler)(System.Delegate.Combine(tmpSinkHelper.m_IsSingletonPresentDelegate, theDelegate)));
                m_aEventSinkHelpers.Add(tmpSinkHelper);
            }
            finally {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// A successful removal here can release the connection point even though subscriptions
        /// were made through other events.
        /// </summary>
        public void remove_IsSingletonPresent(_ISTCAuthenticationEvents_IsSingletonPresentEventHandler theDelegate) {
            // Critical section.
            System.Threading.Monitor.Enter(this);
            try {
                if ((m_aEventSinkHelpers != null)) {
                    int helperCount = m_aEventSinkHelpers.Count;
                    int index = 0;
                    if ((0 < helperCount)) {
                        do {
                            _ISTCAuthenticationEvents_SinkHelper tmpSinkHelper = ((_ISTCAuthenticationEvents_SinkHelper)(m_aEventSinkHelpers[index]));
                            if (((tmpSinkHelper.m_IsSingletonPresentDelegate != null) 
                                        && tmpSinkHelper.m_IsSingletonPresentDelegate.Equals(theDelegate))) {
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
        public _ISTCAuthenticationEvents_EventProvider(object container) {
            // The cast throws when the source object is not a connection point container, so
            // construction fails before any add_ call can use this field.
            m_ConnectionPointContainer = ((IConnectionPointContainer)(container));
        }
        
        public void Dispose() {
            // Looks up a nonpublic instance Finalize method through reflection and calls it
            // directly. Any exception it throws reaches the caller wrapped in
            // TargetInvocationException.
            typeof(_ISTCAuthenticationEvents_EventProvider).GetMethod("Finalize", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(this, null);
            // Stops the runtime from finalizing this object again after Dispose has already called
            // Finalize.
            System.GC.SuppressFinalize(this);
        }
    }
}
