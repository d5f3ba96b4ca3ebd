/*
 * Routes handlers for three events to one COM connection point: PropertyUpdated, EntityUpdated and
 * ConsoleOutput. Each add advises a new sink with only that event's delegate set and appends it to
 * a list shared by all three events. Each remove unadvises the first sink matching both the event
 * and the handler. The connection point is found lazily by Init and released when the sole
 * remaining sink is removed. Adds and removes all lock on the instance and share the same two
 * fields.
 */
namespace BrideNo {
    using System;
    using System.Runtime.InteropServices.ComTypes;
    using System.Collections;
    
    internal sealed partial class _IServiceMonitorEvents_EventProvider : _IServiceMonitorEvents_Event, IDisposable {
        
        /// <summary>
        /// Cast in the constructor and read only by Init.
        /// </summary>
        private System.Runtime.InteropServices.ComTypes.IConnectionPointContainer m_ConnectionPointContainer;
        
        /// <summary>
        /// Holds sinks for all three events together, so its Count drives the release decision
        /// across events.
        /// </summary>
        private System.Collections.ArrayList m_aEventSinkHelpers;
        
        /// <summary>
        /// Null before the first add and after the last remove, and the add methods test it to
        /// trigger Init.
        /// </summary>
        private System.Runtime.InteropServices.ComTypes.IConnectionPoint m_ConnectionPoint;
        
        private void Init() {
            IConnectionPoint pConnectionPoint = null;
            // Interface ID of the event interface whose connection point is requested from the
            // container.
            System.Guid tmpGuid = new System.Guid(new byte[] {251, 195, 21, 15, 7, 211, 114, 75, 133, 133, 251, 74, 218, 27, 64, 39});
            this.m_ConnectionPointContainer.FindConnectionPoint(ref tmpGuid, out pConnectionPoint);
            this.m_ConnectionPoint = pConnectionPoint;
            this.m_aEventSinkHelpers = new System.Collections.ArrayList();
        }
        
        /// <summary>
        /// A new sink is advised for every call, so each handler has a cookie of its own.
        /// </summary>
        public void add_PropertyUpdated(_IServiceMonitorEvents_PropertyUpdatedEventHandler newEvent) {
            System.Threading.Monitor.Enter(this);
            try {
                if ((this.m_ConnectionPoint == null)) {
                    this.Init();
                }
                _IServiceMonitorEvents_SinkHelper newSink = new _IServiceMonitorEvents_SinkHelper();
                int tmpCookie = 0;
                this.m_ConnectionPoint.Advise(newSink, out tmpCookie);
                newSink.m_dwCookie = tmpCookie;
                // Only the PropertyUpdated field is filled, and the remove for this event matches
                // on it alone.
                newSink.m_PropertyUpdatedDelegate = newEvent;
                this.m_aEventSinkHelpers.Add(newSink);
            }
            finally {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        public void remove_PropertyUpdated(_IServiceMonitorEvents_PropertyUpdatedEventHandler oldEvent) {
            System.Threading.Monitor.Enter(this);
            try {
                // Skips the scan entirely when no sink is registered.
                if ((this.m_aEventSinkHelpers != null)) {
                    int count = this.m_aEventSinkHelpers.Count;
                    int index = 0;
                    if ((0 < count)) {
                        do {
                            _IServiceMonitorEvents_SinkHelper sinkHelper = ((_IServiceMonitorEvents_SinkHelper)(this.m_aEventSinkHelpers[index]));
                            // Sinks added for EntityUpdated or ConsoleOutput have a null field
                            // here and are passed over.
                            if (((sinkHelper.m_PropertyUpdatedDelegate != null) 
                                        && sinkHelper.m_PropertyUpdatedDelegate.Equals(oldEvent))) {
                                this.m_aEventSinkHelpers.RemoveAt(index);
                                this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                                // Worked example: PropertyUpdated handler P plus ConsoleOutput
                                // handler C give count 2. Removing P unadvises it and stops,
                                // keeping the point for C.
                                if ((1 < count)) {
                                    break;
                                }
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                this.m_ConnectionPoint = null;
                                // Clearing both fields makes the next add of any of the three
                                // events call Init again.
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
        /// Shares the connection point already held, if any, with the other two events.
        /// </summary>
        public void add_EntityUpdated(_IServiceMonitorEvents_EntityUpdatedEventHandler newEvent) {
            System.Threading.Monitor.Enter(this);
            try {
                if ((this.m_ConnectionPoint == null)) {
                    this.Init();
                }
                _IServiceMonitorEvents_SinkHelper newSink = new _IServiceMonitorEvents_SinkHelper();
                int tmpCookie = 0;
                // If Advise throws, no sink is listed and the finally still exits the monitor.
                this.m_ConnectionPoint.Advise(newSink, out tmpCookie);
                newSink.m_dwCookie = tmpCookie;
                newSink.m_EntityUpdatedDelegate = newEvent;
                this.m_aEventSinkHelpers.Add(newSink);
            }
            finally {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Removes at most one EntityUpdated sink per call, so a handler added twice needs two
        /// calls.
        /// </summary>
        public void remove_EntityUpdated(_IServiceMonitorEvents_EntityUpdatedEventHandler oldEvent) {
            System.Threading.Monitor.Enter(this);
            try {
                if ((this.m_aEventSinkHelpers != null)) {
                    int count = this.m_aEventSinkHelpers.Count;
                    int index = 0;
                    if ((0 < count)) {
                        do {
                            _IServiceMonitorEvents_SinkHelper sinkHelper = ((_IServiceMonitorEvents_SinkHelper)(this.m_aEventSinkHelpers[index]));
                            if (((sinkHelper.m_EntityUpdatedDelegate != null) 
                                        && sinkHelper.m_EntityUpdatedDelegate.Equals(oldEvent))) {
                                this.m_aEventSinkHelpers.RemoveAt(index);
                                // The sink is taken out of the list before Unadvise is called.
                                this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                                if ((1 < count)) {
                                    break;
                                }
                                // Reached only when count was 1, that is, when the removed sink
                                // was the last of any event.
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
        /// Last of the three add methods, with the same lazy Init and per-handler advise.
        /// </summary>
        public void add_ConsoleOutput(_IServiceMonitorEvents_ConsoleOutputEventHandler newEvent) {
            System.Threading.Monitor.Enter(this);
            try {
                if ((this.m_ConnectionPoint == null)) {
                    this.Init();
                }
                _IServiceMonitorEvents_SinkHelper newSink = new _IServiceMonitorEvents_SinkHelper();
                int tmpCookie = 0;
                this.m_ConnectionPoint.Advise(newSink, out tmpCookie);
                newSink.m_dwCookie = tmpCookie;
                newSink.m_ConsoleOutputDelegate = newEvent;
                this.m_aEventSinkHelpers.Add(newSink);
            }
            finally {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// An unmatched handler, or a null one, leaves the list and connection point untouched.
        /// </summary>
        public void remove_ConsoleOutput(_IServiceMonitorEvents_ConsoleOutputEventHandler oldEvent) {
            System.Threading.Monitor.Enter(this);
            try {
                if ((this.m_aEventSinkHelpers != null)) {
                    int count = this.m_aEventSinkHelpers.Count;
                    int index = 0;
                    if ((0 < count)) {
                        do {
                            _IServiceMonitorEvents_SinkHelper sinkHelper = ((_IServiceMonitorEvents_SinkHelper)(this.m_aEventSinkHelpers[index]));
                            if (((sinkHelper.m_ConsoleOutputDelegate != null) 
                                        && sinkHelper.m_ConsoleOutputDelegate.Equals(oldEvent))) {
                                this.m_aEventSinkHelpers.RemoveAt(index);
                                // The cookie stored at add time identifies which advise the
                                // connection point should drop.
                                this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                                if ((1 < count)) {
                                    break;
                                }
                                // Releasing the connection point here ends all subscriptions until
                                // another add.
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
        
        public _IServiceMonitorEvents_EventProvider(object container) {
            // Throws InvalidCastException if the argument is not an IConnectionPointContainer.
            // Nothing is advised until the first add.
            this.m_ConnectionPointContainer = ((System.Runtime.InteropServices.ComTypes.IConnectionPointContainer)(container));
        }
        
        public void Dispose() {
            // Runs the reflected Finalize method, then suppresses finalization so it does not run
            // again later.
            typeof(_IServiceMonitorEvents_EventProvider).GetMethod("Finalize", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(this, null);
            System.GC.SuppressFinalize(this);
        }
    }
}
