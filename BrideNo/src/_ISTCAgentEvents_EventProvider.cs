/*
 * Routes .NET handlers for the AgentLoggingUpdate event to a COM connection point. Each added
 * handler gets its own sink, advised on the connection point, and removing the handler unadvises
 * that sink. Init finds the connection point on the first add. Both m_ConnectionPoint and
 * m_aEventSinkHelpers are locked on the instance, and both are reset to null when the last sink
 * goes.
 */
namespace BrideNo {
    using System;
    using System.Runtime.InteropServices.ComTypes;
    using System.Collections;
    
    internal sealed partial class _ISTCAgentEvents_EventProvider : _ISTCAgentEvents_Event, IDisposable {
        
        /// <summary>
        /// Set only by the constructor and read only by Init, which asks it for the connection
        /// point.
        /// </summary>
        private System.Runtime.InteropServices.ComTypes.IConnectionPointContainer m_ConnectionPointContainer;
        
        /// <summary>
        /// Holds one sink per advised handler. It is null before the first add and after the last
        /// remove.
        /// </summary>
        private System.Collections.ArrayList m_aEventSinkHelpers;
        
        private System.Runtime.InteropServices.ComTypes.IConnectionPoint m_ConnectionPoint;
        
        private void Init() {
            IConnectionPoint pConnectionPoint = null;
            // Interface ID of the outgoing event interface whose connection point is requested.
            System.Guid tmpGuid = new System.Guid(new byte[] {225, 79, 104, 126, 206, 164, 10, 73, 157, 245, 157, 8, 180, 128, 151, 218});
            this.m_ConnectionPointContainer.FindConnectionPoint(ref tmpGuid, out pConnectionPoint);
            this.m_ConnectionPoint = pConnectionPoint;
            this.m_aEventSinkHelpers = new System.Collections.ArrayList();
        }
        
        public void add_AgentLoggingUpdate(_ISTCAgentEvents_AgentLoggingUpdateEventHandler newEvent) {
            System.Threading.Monitor.Enter(this);
            try {
                // A null connection point means no sinks are live, so the lookup and a new list
                // are needed first.
                if ((this.m_ConnectionPoint == null)) {
                    this.Init();
                }
                _ISTCAgentEvents_SinkHelper newSink = new _ISTCAgentEvents_SinkHelper();
                int tmpCookie = 0;
                // Advise returns the cookie that Unadvise needs later. If it throws, the sink
                // never joins the list and the finally still releases the lock.
                this.m_ConnectionPoint.Advise(newSink, out tmpCookie);
                newSink.m_dwCookie = tmpCookie;
                newSink.m_AgentLoggingUpdateDelegate = newEvent;
                this.m_aEventSinkHelpers.Add(newSink);
            }
            finally {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        public void remove_AgentLoggingUpdate(_ISTCAgentEvents_AgentLoggingUpdateEventHandler oldEvent) {
            System.Threading.Monitor.Enter(this);
            try {
                if ((this.m_aEventSinkHelpers != null)) {
                    int count = this.m_aEventSinkHelpers.Count;
                    int index = 0;
                    if ((0 < count)) {
                        do {
                            _ISTCAgentEvents_SinkHelper sinkHelper = ((_ISTCAgentEvents_SinkHelper)(this.m_aEventSinkHelpers[index]));
                            // Only the first matching sink is removed per call, so a handler added
                            // twice needs two removes. An unknown handler changes nothing.
                            if (((sinkHelper.m_AgentLoggingUpdateDelegate != null) 
                                        && sinkHelper.m_AgentLoggingUpdateDelegate.Equals(oldEvent))) {
                                this.m_aEventSinkHelpers.RemoveAt(index);
                                this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                                // count was read before RemoveAt, so with count 1 the list is now
                                // empty and the connection point is released.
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
        
        public _ISTCAgentEvents_EventProvider(object container) {
            this.m_ConnectionPointContainer = ((System.Runtime.InteropServices.ComTypes.IConnectionPointContainer)(container));
        }
        
        public void Dispose() {
            // Invokes the Finalize method found by reflection, then suppresses finalization so the
            // collector does not run it again.
            typeof(_ISTCAgentEvents_EventProvider).GetMethod("Finalize", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(this, null);
            System.GC.SuppressFinalize(this);
        }
    }
}
