/*
 * Routes .NET handlers for six events to a single COM connection point. The events are
 * InviteReceived, StartGadget, MACToSessionChanged, ConnectionComplete,
 * RequestUserModeConfiguration and IsSingletonPresent. Every add creates one sink, advises it and
 * sets only the delegate field for that event. All sinks share one list and one connection point,
 * found lazily by Init. A remove unadvises the first sink whose field for that event equals the
 * handler. The connection point is released only when that sink was the sole entry in the whole
 * list, whatever its event. All adds and removes lock on the instance, so they never interleave
 * with each other.
 */
namespace BrideNo {
    using System;
    using System.Runtime.InteropServices.ComTypes;
    using System.Collections;
    
    internal sealed partial class _ISTCInviteAssistEvents_EventProvider : _ISTCInviteAssistEvents_Event, IDisposable {
        
        /// <summary>
        /// Cast from the constructor's argument and kept only so Init can look up the connection
        /// point again after a full release.
        /// </summary>
        private System.Runtime.InteropServices.ComTypes.IConnectionPointContainer m_ConnectionPointContainer;
        
        /// <summary>
        /// Mixes sinks for all six events. A sink's other delegate fields stay null, so a remove
        /// for one event passes over sinks belonging to another.
        /// </summary>
        private System.Collections.ArrayList m_aEventSinkHelpers;
        
        /// <summary>
        /// Non-null exactly while at least one sink is advised. The add methods test it to decide
        /// whether Init must run.
        /// </summary>
        private System.Runtime.InteropServices.ComTypes.IConnectionPoint m_ConnectionPoint;
        
        /// <summary>
        /// Replaces both the connection point and the list, so it is only called when they are
        /// null.
        /// </summary>
        private void Init() {
            IConnectionPoint pConnectionPoint = null;
            // Interface ID of the event interface whose connection point the container is asked
            // for.
            System.Guid tmpGuid = new System.Guid(new byte[] {255, 191, 223, 236, 70, 92, 231, 75, 149, 99, 44, 223, 95, 78, 157, 74});
            this.m_ConnectionPointContainer.FindConnectionPoint(ref tmpGuid, out pConnectionPoint);
            this.m_ConnectionPoint = pConnectionPoint;
            this.m_aEventSinkHelpers = new System.Collections.ArrayList();
        }
        
        public void add_InviteReceived(_ISTCInviteAssistEvents_InviteReceivedEventHandler newEvent) {
            System.Threading.Monitor.Enter(this);
            try {
                // First subscription to any of the six events triggers the lookup. Later adds of
                // any event reuse the same point.
                if ((this.m_ConnectionPoint == null)) {
                    this.Init();
                }
                _ISTCInviteAssistEvents_SinkHelper newSink = new _ISTCInviteAssistEvents_SinkHelper();
                int tmpCookie = 0;
                // Each handler gets its own advise and cookie, so the COM source calls every sink
                // separately.
                this.m_ConnectionPoint.Advise(newSink, out tmpCookie);
                newSink.m_dwCookie = tmpCookie;
                newSink.m_InviteReceivedDelegate = newEvent;
                // The sink is listed only after Advise succeeds, so every entry holds a valid
                // cookie.
                this.m_aEventSinkHelpers.Add(newSink);
            }
            finally {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// With no sinks at all the list is null and the call returns without doing anything.
        /// </summary>
        public void remove_InviteReceived(_ISTCInviteAssistEvents_InviteReceivedEventHandler oldEvent) {
            System.Threading.Monitor.Enter(this);
            try {
                if ((this.m_aEventSinkHelpers != null)) {
                    int count = this.m_aEventSinkHelpers.Count;
                    int index = 0;
                    if ((0 < count)) {
                        do {
                            _ISTCInviteAssistEvents_SinkHelper sinkHelper = ((_ISTCInviteAssistEvents_SinkHelper)(this.m_aEventSinkHelpers[index]));
                            // Equals on delegates compares target and method, so a new delegate
                            // built from the same method and object still matches.
                            if (((sinkHelper.m_InviteReceivedDelegate != null) 
                                        && sinkHelper.m_InviteReceivedDelegate.Equals(oldEvent))) {
                                // The entry is taken out of the list before Unadvise. If Unadvise
                                // throws, the sink is already gone from the list.
                                this.m_aEventSinkHelpers.RemoveAt(index);
                                this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                                // Worked example: InviteReceived handler A and StartGadget handler
                                // B give the list [sinkA, sinkB]. Removing A reads count 2, drops
                                // sinkA, unadvises it and stops here, keeping the point for B.
                                if ((1 < count)) {
                                    break;
                                }
                                // Continuing the example, removing B next reads count 1, so after
                                // its unadvise the connection point itself is released.
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                this.m_ConnectionPoint = null;
                                // Nulling both fields makes the next add of any event call Init
                                // again.
                                this.m_aEventSinkHelpers = null;
                                break;
                            }
                            index = (index + 1);
                        }
                        while ((index < count));
                    }
                }
            }
            finally {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Same pattern as add_InviteReceived, except the new sink's StartGadget field is the one
        /// set.
        /// </summary>
        public void add_StartGadget(_ISTCInviteAssistEvents_StartGadgetEventHandler newEvent) {
            System.Threading.Monitor.Enter(this);
            try {
                if ((this.m_ConnectionPoint == null)) {
                    this.Init();
                }
                _ISTCInviteAssistEvents_SinkHelper newSink = new _ISTCInviteAssistEvents_SinkHelper();
                int tmpCookie = 0;
                this.m_ConnectionPoint.Advise(newSink, out tmpCookie);
                newSink.m_dwCookie = tmpCookie;
                // This sink's other delegate fields stay null.
                newSink.m_StartGadgetDelegate = newEvent;
                this.m_aEventSinkHelpers.Add(newSink);
            }
            finally {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Scans in list order and stops at the first StartGadget match, so a duplicate handler
        /// leaves its later copies advised.
        /// </summary>
        public void remove_StartGadget(_ISTCInviteAssistEvents_StartGadgetEventHandler oldEvent) {
            System.Threading.Monitor.Enter(this);
            try {
                if ((this.m_aEventSinkHelpers != null)) {
                    int count = this.m_aEventSinkHelpers.Count;
                    int index = 0;
                    if ((0 < count)) {
                        do {
                            _ISTCInviteAssistEvents_SinkHelper sinkHelper = ((_ISTCInviteAssistEvents_SinkHelper)(this.m_aEventSinkHelpers[index]));
                            if (((sinkHelper.m_StartGadgetDelegate != null) 
                                        && sinkHelper.m_StartGadgetDelegate.Equals(oldEvent))) {
                                this.m_aEventSinkHelpers.RemoveAt(index);
                                this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                                // count includes sinks of every event, so StartGadget's last
                                // handler keeps the point alive while any other sink remains.
                                if ((1 < count)) {
                                    break;
                                }
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                this.m_ConnectionPoint = null;
                                this.m_aEventSinkHelpers = null;
                                break;
                            }
                            index = (index + 1);
                        }
                        while ((index < count));
                    }
                }
            }
            finally {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// First add of any event on a fresh or fully released provider runs Init. Otherwise the
        /// current connection point is reused.
        /// </summary>
        public void add_MACToSessionChanged(_ISTCInviteAssistEvents_MACToSessionChangedEventHandler newEvent) {
            System.Threading.Monitor.Enter(this);
            try {
                if ((this.m_ConnectionPoint == null)) {
                    this.Init();
                }
                _ISTCInviteAssistEvents_SinkHelper newSink = new _ISTCInviteAssistEvents_SinkHelper();
                int tmpCookie = 0;
                this.m_ConnectionPoint.Advise(newSink, out tmpCookie);
                newSink.m_dwCookie = tmpCookie;
                // Only the MACToSessionChanged field is filled, which is what the remove method
                // matches on.
                newSink.m_MACToSessionChangedDelegate = newEvent;
                this.m_aEventSinkHelpers.Add(newSink);
            }
            finally {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// The lock is held for the whole scan, so concurrent adds cannot shift indexes while the
        /// loop runs.
        /// </summary>
        public void remove_MACToSessionChanged(_ISTCInviteAssistEvents_MACToSessionChangedEventHandler oldEvent) {
            System.Threading.Monitor.Enter(this);
            try {
                if ((this.m_aEventSinkHelpers != null)) {
                    int count = this.m_aEventSinkHelpers.Count;
                    int index = 0;
                    if ((0 < count)) {
                        do {
                            _ISTCInviteAssistEvents_SinkHelper sinkHelper = ((_ISTCInviteAssistEvents_SinkHelper)(this.m_aEventSinkHelpers[index]));
                            if (((sinkHelper.m_MACToSessionChangedDelegate != null) 
                                        && sinkHelper.m_MACToSessionChangedDelegate.Equals(oldEvent))) {
                                this.m_aEventSinkHelpers.RemoveAt(index);
                                this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                                // The loop exits after one removal in every case, so count never
                                // has to track the shrinking list.
                                if ((1 < count)) {
                                    break;
                                }
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                this.m_ConnectionPoint = null;
                                this.m_aEventSinkHelpers = null;
                                break;
                            }
                            index = (index + 1);
                        }
                        while ((index < count));
                    }
                }
            }
            finally {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Each call advises a fresh sink even for a handler already present, so adding it twice
        /// leads to two separate calls per event.
        /// </summary>
        public void add_ConnectionComplete(_ISTCInviteAssistEvents_ConnectionCompleteEventHandler newEvent) {
            System.Threading.Monitor.Enter(this);
            try {
                if ((this.m_ConnectionPoint == null)) {
                    this.Init();
                }
                _ISTCInviteAssistEvents_SinkHelper newSink = new _ISTCInviteAssistEvents_SinkHelper();
                int tmpCookie = 0;
                // If Advise fails, the exception leaves the list unchanged and the finally
                // releases the lock.
                this.m_ConnectionPoint.Advise(newSink, out tmpCookie);
                newSink.m_dwCookie = tmpCookie;
                newSink.m_ConnectionCompleteDelegate = newEvent;
                this.m_aEventSinkHelpers.Add(newSink);
            }
            finally {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// If no sink carries this handler in its ConnectionComplete field, the loop runs to count
        /// and nothing changes.
        /// </summary>
        public void remove_ConnectionComplete(_ISTCInviteAssistEvents_ConnectionCompleteEventHandler oldEvent) {
            System.Threading.Monitor.Enter(this);
            try {
                if ((this.m_aEventSinkHelpers != null)) {
                    int count = this.m_aEventSinkHelpers.Count;
                    int index = 0;
                    if ((0 < count)) {
                        do {
                            _ISTCInviteAssistEvents_SinkHelper sinkHelper = ((_ISTCInviteAssistEvents_SinkHelper)(this.m_aEventSinkHelpers[index]));
                            if (((sinkHelper.m_ConnectionCompleteDelegate != null) 
                                        && sinkHelper.m_ConnectionCompleteDelegate.Equals(oldEvent))) {
                                this.m_aEventSinkHelpers.RemoveAt(index);
                                this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                                if ((1 < count)) {
                                    break;
                                }
                                // Reached only when the removed sink was the single entry, which
                                // is also the only case that releases the point.
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                this.m_ConnectionPoint = null;
                                this.m_aEventSinkHelpers = null;
                                break;
                            }
                            index = (index + 1);
                        }
                        while ((index < count));
                    }
                }
            }
            finally {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Lazily initialises on first use, the same as every other add here.
        /// </summary>
        public void add_RequestUserModeConfiguration(_ISTCInviteAssistEvents_RequestUserModeConfigurationEventHandler newEvent) {
            System.Threading.Monitor.Enter(this);
            try {
                if ((this.m_ConnectionPoint == null)) {
                    this.Init();
                }
                _ISTCInviteAssistEvents_SinkHelper newSink = new _ISTCInviteAssistEvents_SinkHelper();
                int tmpCookie = 0;
                this.m_ConnectionPoint.Advise(newSink, out tmpCookie);
                newSink.m_dwCookie = tmpCookie;
                // Stored after the cookie, so the sink knows both its advise registration and its
                // one handler before it is listed.
                newSink.m_RequestUserModeConfigurationDelegate = newEvent;
                this.m_aEventSinkHelpers.Add(newSink);
            }
            finally {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// A null handler never matches, because Equals on a stored delegate with null returns
        /// false.
        /// </summary>
        public void remove_RequestUserModeConfiguration(_ISTCInviteAssistEvents_RequestUserModeConfigurationEventHandler oldEvent) {
            System.Threading.Monitor.Enter(this);
            try {
                if ((this.m_aEventSinkHelpers != null)) {
                    int count = this.m_aEventSinkHelpers.Count;
                    int index = 0;
                    if ((0 < count)) {
                        do {
                            _ISTCInviteAssistEvents_SinkHelper sinkHelper = ((_ISTCInviteAssistEvents_SinkHelper)(this.m_aEventSinkHelpers[index]));
                            if (((sinkHelper.m_RequestUserModeConfigurationDelegate != null) 
                                        && sinkHelper.m_RequestUserModeConfigurationDelegate.Equals(oldEvent))) {
                                this.m_aEventSinkHelpers.RemoveAt(index);
                                this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                                // Breaking here keeps the connection point because other sinks, of
                                // this or any other event, still need it.
                                if ((1 < count)) {
                                    break;
                                }
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                this.m_ConnectionPoint = null;
                                this.m_aEventSinkHelpers = null;
                                break;
                            }
                            index = (index + 1);
                        }
                        while ((index < count));
                    }
                }
            }
            finally {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Last of the six add methods. It shares the same list, point and lock as the others.
        /// </summary>
        public void add_IsSingletonPresent(_ISTCInviteAssistEvents_IsSingletonPresentEventHandler newEvent) {
            System.Threading.Monitor.Enter(this);
            try {
                if ((this.m_ConnectionPoint == null)) {
                    this.Init();
                }
                _ISTCInviteAssistEvents_SinkHelper newSink = new _ISTCInviteAssistEvents_SinkHelper();
                int tmpCookie = 0;
                this.m_ConnectionPoint.Advise(newSink, out tmpCookie);
                newSink.m_dwCookie = tmpCookie;
                // Only IsSingletonPresent is set here, so removing by another event never picks
                // this sink.
                newSink.m_IsSingletonPresentDelegate = newEvent;
                this.m_aEventSinkHelpers.Add(newSink);
            }
            finally {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Matches on the IsSingletonPresent field only, and removes at most one sink per call.
        /// </summary>
        public void remove_IsSingletonPresent(_ISTCInviteAssistEvents_IsSingletonPresentEventHandler oldEvent) {
            System.Threading.Monitor.Enter(this);
            try {
                if ((this.m_aEventSinkHelpers != null)) {
                    int count = this.m_aEventSinkHelpers.Count;
                    int index = 0;
                    if ((0 < count)) {
                        do {
                            _ISTCInviteAssistEvents_SinkHelper sinkHelper = ((_ISTCInviteAssistEvents_SinkHelper)(this.m_aEventSinkHelpers[index]));
                            if (((sinkHelper.m_IsSingletonPresentDelegate != null) 
                                        && sinkHelper.m_IsSingletonPresentDelegate.Equals(oldEvent))) {
                                this.m_aEventSinkHelpers.RemoveAt(index);
                                this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                                if ((1 < count)) {
                                    break;
                                }
                                // If IsSingletonPresent held the last sink, releasing here ends
                                // every subscription on this provider until the next add.
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                this.m_ConnectionPoint = null;
                                this.m_aEventSinkHelpers = null;
                                break;
                            }
                            index = (index + 1);
                        }
                        while ((index < count));
                    }
                }
            }
            finally {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Throws InvalidCastException if the argument does not implement
        /// IConnectionPointContainer. Nothing is looked up until the first add.
        /// </summary>
        public _ISTCInviteAssistEvents_EventProvider(object container) {
            this.m_ConnectionPointContainer = ((System.Runtime.InteropServices.ComTypes.IConnectionPointContainer)(container));
        }
        
        public void Dispose() {
            // Calls Finalize through reflection and then suppresses finalization, so the collector
            // does not run it a second time.
            typeof(_ISTCInviteAssistEvents_EventProvider).GetMethod("Finalize", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(this, null);
            System.GC.SuppressFinalize(this);
        }
    }
}
