/*
 * Routes handlers for the QualityException event to a COM connection point by giving each handler
 * its own advised sink. Init looks up the connection point and creates the sink list on the first
 * add. Both are locked on the instance and are set back to null when the last sink is removed, so
 * a later add looks the point up again.
 */
namespace BrideNo {
    using System;
    using System.Runtime.InteropServices.ComTypes;
    using System.Collections;
    
    internal sealed partial class _ISTCStreamQoSEvents_EventProvider : _ISTCStreamQoSEvents_Event, IDisposable {
        
        /// <summary>
        /// Kept from construction so Init can repeat the lookup after a full release.
        /// </summary>
        private System.Runtime.InteropServices.ComTypes.IConnectionPointContainer m_ConnectionPointContainer;
        
        /// <summary>
        /// Null whenever no handler is subscribed, which remove checks before scanning.
        /// </summary>
        private System.Collections.ArrayList m_aEventSinkHelpers;
        
        private System.Runtime.InteropServices.ComTypes.IConnectionPoint m_ConnectionPoint;
        
        private void Init() {
            IConnectionPoint pConnectionPoint = null;
            // Interface ID passed to FindConnectionPoint to select the event interface.
            System.Guid tmpGuid = new System.Guid(new byte[] {239, 138, 113, 70, 24, 245, 86, 73, 173, 158, 228, 200, 158, 171, 9, 141});
            this.m_ConnectionPointContainer.FindConnectionPoint(ref tmpGuid, out pConnectionPoint);
            this.m_ConnectionPoint = pConnectionPoint;
            this.m_aEventSinkHelpers = new System.Collections.ArrayList();
        }
        
        public void add_QualityException(_ISTCStreamQoSEvents_QualityExceptionEventHandler newEvent) {
            System.Threading.Monitor.Enter(this);
            try {
                // Runs the lookup only when no connection point is held.
                if ((this.m_ConnectionPoint == null)) {
                    this.Init();
                }
                _ISTCStreamQoSEvents_SinkHelper newSink = new _ISTCStreamQoSEvents_SinkHelper();
                int tmpCookie = 0;
                // The cookie is kept on the sink, because Unadvise needs the value Advise
                // returned.
                this.m_ConnectionPoint.Advise(newSink, out tmpCookie);
                newSink.m_dwCookie = tmpCookie;
                newSink.m_QualityExceptionDelegate = newEvent;
                this.m_aEventSinkHelpers.Add(newSink);
            }
            finally {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        public void remove_QualityException(_ISTCStreamQoSEvents_QualityExceptionEventHandler oldEvent) {
            System.Threading.Monitor.Enter(this);
            try {
                // Returns at once when nothing has been added or everything has already been
                // removed.
                if ((this.m_aEventSinkHelpers != null)) {
                    int count = this.m_aEventSinkHelpers.Count;
                    int index = 0;
                    if ((0 < count)) {
                        do {
                            _ISTCStreamQoSEvents_SinkHelper sinkHelper = ((_ISTCStreamQoSEvents_SinkHelper)(this.m_aEventSinkHelpers[index]));
                            // The first sink whose delegate equals the handler is removed, and any
                            // later duplicates stay advised.
                            if (((sinkHelper.m_QualityExceptionDelegate != null) 
                                        && sinkHelper.m_QualityExceptionDelegate.Equals(oldEvent))) {
                                this.m_aEventSinkHelpers.RemoveAt(index);
                                this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                                // Worked example: two handlers give count 2, so removing one stops
                                // here and the other keeps receiving. Removing the second reads
                                // count 1 and falls through to release.
                                if ((1 < count)) {
                                    break;
                                }
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                this.m_ConnectionPoint = null;
                                // With both fields null, the next add calls Init again.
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
        
        public _ISTCStreamQoSEvents_EventProvider(object container) {
            this.m_ConnectionPointContainer = ((System.Runtime.InteropServices.ComTypes.IConnectionPointContainer)(container));
        }
        
        public void Dispose() {
            // Invokes Finalize by reflection, then tells the collector not to finalize this
            // instance.
            typeof(_ISTCStreamQoSEvents_EventProvider).GetMethod("Finalize", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(this, null);
            System.GC.SuppressFinalize(this);
        }
    }
}
