/*
 * Turns .NET event subscriptions into COM connection-point advises for the BrideNo event
 * interfaces. Each provider holds the COM object as an IConnectionPointContainer. Adding a handler
 * wraps it in a new sink helper, advises that sink and stores the returned cookie on it; removing
 * a handler finds the matching sink, unadvises it with that cookie and drops it from the list. In
 * EventProviderBase the connection point and the sink list are created together on the first add
 * and cleared together when the list empties. Disposal and finalization go through
 * EventProviderCleanup.Release, and Add, Remove and every teardown lock the provider instance.
 */
namespace BrideNo
{
    using System;
    using System.Collections;
    using System.Threading;
    using System.Runtime.InteropServices;
    using System.Runtime.InteropServices.ComTypes;

    /// <summary>
    /// The teardown every event provider runs when it is disposed or finalized: each sink still in
    /// the list is unadvised and the connection point is released. Errors are ignored, since this
    /// also runs on the finalizer thread, possibly after the server has gone.
    /// </summary>
    internal static class EventProviderCleanup
    {
        /// <summary>
        /// The fields come in by ref so that the caller's own connection point and list end up
        /// null; a later call then finds a null connection point and only reassigns null. cookieOf
        /// reads each cookie back from an untyped ArrayList entry, because the list stores plain
        /// objects.
        /// </summary>
        internal static void Release(ref IConnectionPoint connectionPoint, ref ArrayList sinkHelpers, Converter<object, int> cookieOf)
        {
            try
            {
                // In EventProviderBase a null connection point means no handler is currently
                // added, so there is nothing to unadvise.
                if (connectionPoint != null)
                {
                    foreach (object sinkHelper in sinkHelpers)
                    {
                        // Each sink is unadvised with the cookie Advise returned for it, so the
                        // server drops exactly that connection.
                        connectionPoint.Unadvise(cookieOf(sinkHelper));
                    }
                    // Drops the runtime wrapper's reference to the connection point now instead of
                    // leaving it for garbage collection.
                    Marshal.ReleaseComObject(connectionPoint);
                }
            }
            catch (Exception)
            {
            }
            // Runs even when the try block threw, so the caller never keeps a connection point or
            // a list after teardown.
            connectionPoint = null;
            sinkHelpers = null;
        }
    }

    /// <summary>
    /// Connection-point plumbing of the providers that have no generated part: as in the others,
    /// every added handler gets its own sink helper with its own Advise cookie, the connection
    /// point is looked up on the first add and released when the last handler is removed.
    /// </summary>
    internal abstract class EventProviderBase<TSink> : IDisposable where TSink : class
    {
        /// <summary>
        /// The COM object whose events are wanted. The constructor's cast queries it for
        /// IConnectionPointContainer and throws InvalidCastException if the object lacks that
        /// interface.
        /// </summary>
        private IConnectionPointContainer m_ConnectionPointContainer;
        /// <summary>
        /// Left non-readonly because FindConnectionPoint takes the IID by ref, and a readonly field
        /// can be passed by ref only inside a constructor.
        /// </summary>
        private Guid m_SourceIID;
        /// <summary>
        /// Null until the first Add and again after the last Remove or after cleanup. While set, it
        /// holds one sink helper per added handler, in the order they were added, and it is set and
        /// cleared together with m_ConnectionPoint.
        /// </summary>
        private ArrayList m_aEventSinkHelpers;
        /// <summary>
        /// Looked up once, on the first Add, then reused for every later Advise and Unadvise until
        /// the list empties.
        /// </summary>
        private IConnectionPoint m_ConnectionPoint;

        /// <summary>
        /// Does no COM work beyond the cast, so a provider that never gets a handler never looks up
        /// a connection point or advises.
        /// </summary>
        protected EventProviderBase(object container, Guid sourceIID)
        {
            m_ConnectionPointContainer = (IConnectionPointContainer)container;
            m_SourceIID = sourceIID;
        }

        /// <summary>
        /// Each sink helper type keeps its cookie in its own field, so the subclass supplies this
        /// read. Remove and cleanup need the value to unadvise.
        /// </summary>
        protected abstract int GetCookie(TSink sinkHelper);

        /// <summary>
        /// Called right after Advise and before the sink is listed, so every listed sink carries
        /// its cookie.
        /// </summary>
        protected abstract void SetCookie(TSink sinkHelper, int cookie);

        /// <summary>
        /// Every call advises a new sink, even for a handler already added. Adding h twice leaves
        /// two listed sinks with two cookies, and it takes two removes of h to drop both.
        /// </summary>
        protected void Add(TSink sinkHelper)
        {
            // Locks on the provider itself, the same object Remove and Cleanup lock, so no other
            // thread can see the connection point set while the list is still null.
            Monitor.Enter(this);
            try
            {
                if (m_ConnectionPoint == null)
                {
                    // First subscriber only: the container is asked for the connection point of
                    // m_SourceIID. If that call throws, the exception reaches the subscriber and
                    // no list is made.
                    m_ConnectionPointContainer.FindConnectionPoint(ref m_SourceIID, out m_ConnectionPoint);
                    m_aEventSinkHelpers = new ArrayList();
                }
                int cookie;
                // If Advise throws, the sink is never listed, so nothing later tries to unadvise
                // it.
                m_ConnectionPoint.Advise(sinkHelper, out cookie);
                SetCookie(sinkHelper, cookie);
                // Listed only after a successful Advise, so every entry is paired with a live
                // cookie.
                m_aEventSinkHelpers.Add(sinkHelper);
            }
            finally
            {
                // Exiting in finally keeps a failed FindConnectionPoint or Advise from leaving the
                // provider locked.
                Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Removes the first sink whose handler, as read by handlerOf, equals the given one.
        /// </summary>
        protected void Remove(Func<TSink, Delegate> handlerOf, Delegate handler)
        {
            Monitor.Enter(this);
            try
            {
                // Before any Add, or after the last handler is gone, the list is null and removing
                // does nothing.
                if (m_aEventSinkHelpers != null)
                {
                    for (int index = 0; index < m_aEventSinkHelpers.Count; index++)
                    {
                        TSink sinkHelper = (TSink)m_aEventSinkHelpers[index];
                        // One sink helper type serves every event of the interface, so sinks made
                        // for other events have null in this field and are skipped. Delegate
                        // Equals compares target and method, so only a delegate equal to the one
                        // added matches.
                        if ((handlerOf(sinkHelper) != null) && handlerOf(sinkHelper).Equals(handler))
                        {
                            m_aEventSinkHelpers.RemoveAt(index);
                            m_ConnectionPoint.Unadvise(GetCookie(sinkHelper));
                            // With the last sink gone, the connection point is released and both
                            // fields are reset, so the next Add looks it up again. For example,
                            // after two adds and one remove the count is 1 and the point stays;
                            // the second remove brings the count to 0 and releases it.
                            if (m_aEventSinkHelpers.Count == 0)
                            {
                                Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                            }
                            // Stops at the first match, so one remove undoes exactly one add.
                            break;
                        }
                    }
                }
            }
            finally
            {
                Monitor.Exit(this);
            }
        }

        /// <summary>
        /// A second call does no COM work, because the first Release already set the connection
        /// point to null.
        /// </summary>
        public void Dispose()
        {
            Cleanup();
            // Keeps the finalizer from running the teardown again after Dispose has done it.
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Reached only when Dispose was never called. Cleanup then unadvises whatever sinks are
        /// still listed.
        /// </summary>
        ~EventProviderBase()
        {
            Cleanup();
        }

        private void Cleanup()
        {
            // Same lock as Add and Remove, so teardown cannot interleave with a change to the
            // subscriptions.
            lock (this)
            {
                // The lambda casts each untyped list entry back to TSink so the subclass's
                // GetCookie can read it.
                EventProviderCleanup.Release(ref m_ConnectionPoint, ref m_aEventSinkHelpers, sinkHelper => GetCookie((TSink)sinkHelper));
            }
        }
    }

    /// <summary>
    /// The add_/remove_ methods of the other part serve as the accessors of the event interface.
    /// </summary>
    internal sealed partial class _ISTCAdvertisementEvents_EventProvider
    {
        /// <summary>
        /// Explicit implementations, so these events are reachable only through a reference typed
        /// as _ISTCAdvertisementEvents_Event.
        /// </summary>
        event _ISTCAdvertisementEvents_UpdatedEventHandler _ISTCAdvertisementEvents_Event.Updated { add { add_Updated(value); } remove { remove_Updated(value); } }
        event _ISTCAdvertisementEvents_RemovedEventHandler _ISTCAdvertisementEvents_Event.Removed { add { add_Removed(value); } remove { remove_Removed(value); } }

        /// <summary>
        /// Same teardown as EventProviderBase.Cleanup, but the lambda reads m_dwCookie straight off
        /// each entry after casting it to this provider's sink helper type.
        /// </summary>
        ~_ISTCAdvertisementEvents_EventProvider()
        {
            lock (this)
            {
                EventProviderCleanup.Release(ref m_ConnectionPoint, ref m_aEventSinkHelpers, sinkHelper => ((_ISTCAdvertisementEvents_SinkHelper)sinkHelper).m_dwCookie);
            }
        }
    }

    /// <summary>
    /// The add_/remove_ methods of the other part serve as the accessors of the event interface.
    /// </summary>
    internal sealed partial class _ISTCAgentEvents_EventProvider
    {
        /// <summary>
        /// A single event, forwarded to the add_ and remove_ methods of the same name.
        /// </summary>
        event _ISTCAgentEvents_AgentLoggingUpdateEventHandler _ISTCAgentEvents_Event.AgentLoggingUpdate { add { add_AgentLoggingUpdate(value); } remove { remove_AgentLoggingUpdate(value); } }

        /// <summary>
        /// Under the instance lock, unadvises every listed agent sink by its m_dwCookie and nulls
        /// both fields.
        /// </summary>
        ~_ISTCAgentEvents_EventProvider()
        {
            lock (this)
            {
                EventProviderCleanup.Release(ref m_ConnectionPoint, ref m_aEventSinkHelpers, sinkHelper => ((_ISTCAgentEvents_SinkHelper)sinkHelper).m_dwCookie);
            }
        }
    }

    /// <summary>
    /// The add_/remove_ methods of the other part serve as the accessors of the event interface.
    /// </summary>
    internal sealed partial class _ISTCAuthenticationEvents_EventProvider
    {
        /// <summary>
        /// Four authentication events, each forwarding its add and remove by name.
        /// </summary>
        event _ISTCAuthenticationEvents_PairingRequestedEventHandler _ISTCAuthenticationEvents_Event.PairingRequested { add { add_PairingRequested(value); } remove { remove_PairingRequested(value); } }
        event _ISTCAuthenticationEvents_PairingRequestCompleteEventHandler _ISTCAuthenticationEvents_Event.PairingRequestComplete { add { add_PairingRequestComplete(value); } remove { remove_PairingRequestComplete(value); } }
        event _ISTCAuthenticationEvents_ExAuthenticationStateNotifyEventHandler _ISTCAuthenticationEvents_Event.ExAuthenticationStateNotify { add { add_ExAuthenticationStateNotify(value); } remove { remove_ExAuthenticationStateNotify(value); } }
        event _ISTCAuthenticationEvents_IsSingletonPresentEventHandler _ISTCAuthenticationEvents_Event.IsSingletonPresent { add { add_IsSingletonPresent(value); } remove { remove_IsSingletonPresent(value); } }

        /// <summary>
        /// The finalizer teardown is shared through Release; only the sink helper type in the cast
        /// differs.
        /// </summary>
        ~_ISTCAuthenticationEvents_EventProvider()
        {
            lock (this)
            {
                EventProviderCleanup.Release(ref m_ConnectionPoint, ref m_aEventSinkHelpers, sinkHelper => ((_ISTCAuthenticationEvents_SinkHelper)sinkHelper).m_dwCookie);
            }
        }
    }

    /// <summary>
    /// The add_/remove_ methods of the other part serve as the accessors of the event interface.
    /// </summary>
    internal sealed partial class _ISTCCloudAuthorizerEvents_EventProvider
    {
        /// <summary>
        /// The three cloud-authorizer events that STCCloudAuthorizerClass also declares, forwarded
        /// by name.
        /// </summary>
        event _ISTCCloudAuthorizerEvents_CloudURLUpdateEventHandler _ISTCCloudAuthorizerEvents_Event.CloudURLUpdate { add { add_CloudURLUpdate(value); } remove { remove_CloudURLUpdate(value); } }
        event _ISTCCloudAuthorizerEvents_AuthorizationUpdateEventHandler _ISTCCloudAuthorizerEvents_Event.AuthorizationUpdate { add { add_AuthorizationUpdate(value); } remove { remove_AuthorizationUpdate(value); } }
        event _ISTCCloudAuthorizerEvents_RegistrationStatusChangedEventHandler _ISTCCloudAuthorizerEvents_Event.RegistrationStatusChanged { add { add_RegistrationStatusChanged(value); } remove { remove_RegistrationStatusChanged(value); } }

        /// <summary>
        /// Release ignores any COM error raised here and still nulls the connection point and the
        /// list.
        /// </summary>
        ~_ISTCCloudAuthorizerEvents_EventProvider()
        {
            lock (this)
            {
                EventProviderCleanup.Release(ref m_ConnectionPoint, ref m_aEventSinkHelpers, sinkHelper => ((_ISTCCloudAuthorizerEvents_SinkHelper)sinkHelper).m_dwCookie);
            }
        }
    }

    /// <summary>
    /// Hidden from COM. It builds on EventProviderBase and supplies only the source IID, the cookie
    /// accessors and its event.
    /// </summary>
    [ComVisible(false)]
    internal sealed class _ISTCCloudSignalingEvents_EventProvider : EventProviderBase<_ISTCCloudSignalingEvents_SinkHelper>, _ISTCCloudSignalingEvents_Event
    {
        /// <summary>
        /// This IID is the one FindConnectionPoint asks the container for when the first handler is
        /// added.
        /// </summary>
        public _ISTCCloudSignalingEvents_EventProvider(object container) : base(container, typeof(_ISTCCloudSignalingEvents).GUID)
        {
        }

        /// <summary>
        /// The cookie lives in the sink helper's m_dwCookie, which SetCookie fills from Advise.
        /// </summary>
        protected override int GetCookie(_ISTCCloudSignalingEvents_SinkHelper sinkHelper)
        {
            return sinkHelper.m_dwCookie;
        }

        protected override void SetCookie(_ISTCCloudSignalingEvents_SinkHelper sinkHelper, int cookie)
        {
            sinkHelper.m_dwCookie = cookie;
        }

        public event _ISTCCloudSignalingEvents_IncomingSignalEventEventHandler IncomingSignalEvent
        {
            // Each add wraps the handler in a fresh sink helper with only this delegate field set;
            // remove matches on that same field.
            add { Add(new _ISTCCloudSignalingEvents_SinkHelper { m_IncomingSignalEventDelegate = value }); }
            remove { Remove(sinkHelper => sinkHelper.m_IncomingSignalEventDelegate, value); }
        }
    }

    [ComVisible(false)]
    internal sealed class _ISTCDiscoveryEvents_EventProvider : EventProviderBase<_ISTCDiscoveryEvents_SinkHelper>, _ISTCDiscoveryEvents_Event
    {
        /// <summary>
        /// The discovery events' IID selects which connection point of the container gets advised.
        /// </summary>
        public _ISTCDiscoveryEvents_EventProvider(object container) : base(container, typeof(_ISTCDiscoveryEvents).GUID)
        {
        }

        protected override int GetCookie(_ISTCDiscoveryEvents_SinkHelper sinkHelper)
        {
            return sinkHelper.m_dwCookie;
        }

        protected override void SetCookie(_ISTCDiscoveryEvents_SinkHelper sinkHelper, int cookie)
        {
            sinkHelper.m_dwCookie = cookie;
        }

        public event _ISTCDiscoveryEvents_SessionUpdateEventHandler SessionUpdate
        {
            // A new sink per added handler, so the same handler added twice is delivered through
            // two connections.
            add { Add(new _ISTCDiscoveryEvents_SinkHelper { m_SessionUpdateDelegate = value }); }
            remove { Remove(sinkHelper => sinkHelper.m_SessionUpdateDelegate, value); }
        }
    }

    /// <summary>
    /// The add_/remove_ methods of the other part serve as the accessors of the event interface.
    /// </summary>
    internal sealed partial class _ISTCGadget2Events_EventProvider
    {
        /// <summary>
        /// Three events, forwarded by name to this provider's own add_ and remove_ methods.
        /// </summary>
        event _ISTCGadget2Events_HandleInvitationRequestEventHandler _ISTCGadget2Events_Event.HandleInvitationRequest { add { add_HandleInvitationRequest(value); } remove { remove_HandleInvitationRequest(value); } }
        event _ISTCGadget2Events_InviteStatusUpdateEventHandler _ISTCGadget2Events_Event.InviteStatusUpdate { add { add_InviteStatusUpdate(value); } remove { remove_InviteStatusUpdate(value); } }
        event _ISTCGadget2Events_InviteCompleteEventHandler _ISTCGadget2Events_Event.InviteComplete { add { add_InviteComplete(value); } remove { remove_InviteComplete(value); } }

        /// <summary>
        /// Uses the _ISTCGadget2Events_SinkHelper cast to reach each entry's cookie.
        /// </summary>
        ~_ISTCGadget2Events_EventProvider()
        {
            lock (this)
            {
                EventProviderCleanup.Release(ref m_ConnectionPoint, ref m_aEventSinkHelpers, sinkHelper => ((_ISTCGadget2Events_SinkHelper)sinkHelper).m_dwCookie);
            }
        }
    }

    [ComVisible(false)]
    internal sealed class _ISTCGadgetEvents_EventProvider : EventProviderBase<_ISTCGadgetEvents_SinkHelper>, _ISTCGadgetEvents_Event
    {
        /// <summary>
        /// Connects to the container's connection point for _ISTCGadgetEvents on the first handler
        /// of any of the four events.
        /// </summary>
        public _ISTCGadgetEvents_EventProvider(object container) : base(container, typeof(_ISTCGadgetEvents).GUID)
        {
        }

        protected override int GetCookie(_ISTCGadgetEvents_SinkHelper sinkHelper)
        {
            return sinkHelper.m_dwCookie;
        }

        protected override void SetCookie(_ISTCGadgetEvents_SinkHelper sinkHelper, int cookie)
        {
            sinkHelper.m_dwCookie = cookie;
        }

        /// <summary>
        /// All four events share one sink helper type, and each sink carries just one of the four
        /// delegate fields. That is what lets Remove skip sinks that belong to the other events.
        /// </summary>
        public event _ISTCGadgetEvents_HandleInvitationRequestEventHandler HandleInvitationRequest
        {
            add { Add(new _ISTCGadgetEvents_SinkHelper { m_HandleInvitationRequestDelegate = value }); }
            remove { Remove(sinkHelper => sinkHelper.m_HandleInvitationRequestDelegate, value); }
        }

        /// <summary>
        /// Removing an InviteComplete handler leaves sinks for the other three events in the list,
        /// so the connection point stays until all are gone.
        /// </summary>
        public event _ISTCGadgetEvents_InviteCompleteEventHandler InviteComplete
        {
            add { Add(new _ISTCGadgetEvents_SinkHelper { m_InviteCompleteDelegate = value }); }
            remove { Remove(sinkHelper => sinkHelper.m_InviteCompleteDelegate, value); }
        }

        public event _ISTCGadgetEvents_InviteStatusChangeEventHandler InviteStatusChange
        {
            add { Add(new _ISTCGadgetEvents_SinkHelper { m_InviteStatusChangeDelegate = value }); }
            remove { Remove(sinkHelper => sinkHelper.m_InviteStatusChangeDelegate, value); }
        }

        public event _ISTCGadgetEvents_CloudAuthorizationStatusEventEventHandler CloudAuthorizationStatusEvent
        {
            add { Add(new _ISTCGadgetEvents_SinkHelper { m_CloudAuthorizationStatusEventDelegate = value }); }
            remove { Remove(sinkHelper => sinkHelper.m_CloudAuthorizationStatusEventDelegate, value); }
        }
    }

    /// <summary>
    /// The add_/remove_ methods of the other part serve as the accessors of the event interface.
    /// </summary>
    internal sealed partial class _ISTCInvite2Events_EventProvider
    {
        /// <summary>
        /// Three invite-2 events, forwarded by name.
        /// </summary>
        event _ISTCInvite2Events_InviteRenegotiateRequestedEventHandler _ISTCInvite2Events_Event.InviteRenegotiateRequested { add { add_InviteRenegotiateRequested(value); } remove { remove_InviteRenegotiateRequested(value); } }
        event _ISTCInvite2Events_InviteStatusUpdateEventHandler _ISTCInvite2Events_Event.InviteStatusUpdate { add { add_InviteStatusUpdate(value); } remove { remove_InviteStatusUpdate(value); } }
        event _ISTCInvite2Events_InviteCompleteEventHandler _ISTCInvite2Events_Event.InviteComplete { add { add_InviteComplete(value); } remove { remove_InviteComplete(value); } }

        /// <summary>
        /// Nulls the connection point and list even if unadvising one of the sinks fails.
        /// </summary>
        ~_ISTCInvite2Events_EventProvider()
        {
            lock (this)
            {
                EventProviderCleanup.Release(ref m_ConnectionPoint, ref m_aEventSinkHelpers, sinkHelper => ((_ISTCInvite2Events_SinkHelper)sinkHelper).m_dwCookie);
            }
        }
    }

    /// <summary>
    /// The add_/remove_ methods of the other part serve as the accessors of the event interface.
    /// </summary>
    internal sealed partial class _ISTCInviteAssistEvents_EventProvider
    {
        /// <summary>
        /// Six invite-assist events share this provider, each forwarding its add and remove by
        /// name.
        /// </summary>
        event _ISTCInviteAssistEvents_InviteReceivedEventHandler _ISTCInviteAssistEvents_Event.InviteReceived { add { add_InviteReceived(value); } remove { remove_InviteReceived(value); } }
        event _ISTCInviteAssistEvents_StartGadgetEventHandler _ISTCInviteAssistEvents_Event.StartGadget { add { add_StartGadget(value); } remove { remove_StartGadget(value); } }
        event _ISTCInviteAssistEvents_MACToSessionChangedEventHandler _ISTCInviteAssistEvents_Event.MACToSessionChanged { add { add_MACToSessionChanged(value); } remove { remove_MACToSessionChanged(value); } }
        event _ISTCInviteAssistEvents_ConnectionCompleteEventHandler _ISTCInviteAssistEvents_Event.ConnectionComplete { add { add_ConnectionComplete(value); } remove { remove_ConnectionComplete(value); } }
        event _ISTCInviteAssistEvents_RequestUserModeConfigurationEventHandler _ISTCInviteAssistEvents_Event.RequestUserModeConfiguration { add { add_RequestUserModeConfiguration(value); } remove { remove_RequestUserModeConfiguration(value); } }
        event _ISTCInviteAssistEvents_IsSingletonPresentEventHandler _ISTCInviteAssistEvents_Event.IsSingletonPresent { add { add_IsSingletonPresent(value); } remove { remove_IsSingletonPresent(value); } }

        /// <summary>
        /// Casts each entry to _ISTCInviteAssistEvents_SinkHelper to read its cookie.
        /// </summary>
        ~_ISTCInviteAssistEvents_EventProvider()
        {
            lock (this)
            {
                EventProviderCleanup.Release(ref m_ConnectionPoint, ref m_aEventSinkHelpers, sinkHelper => ((_ISTCInviteAssistEvents_SinkHelper)sinkHelper).m_dwCookie);
            }
        }
    }

    [ComVisible(false)]
    internal sealed class _ISTCInviteEvents_EventProvider : EventProviderBase<_ISTCInviteEvents_SinkHelper>, _ISTCInviteEvents_Event
    {
        /// <summary>
        /// Source IID of _ISTCInviteEvents, used when the first handler is added.
        /// </summary>
        public _ISTCInviteEvents_EventProvider(object container) : base(container, typeof(_ISTCInviteEvents).GUID)
        {
        }

        protected override int GetCookie(_ISTCInviteEvents_SinkHelper sinkHelper)
        {
            return sinkHelper.m_dwCookie;
        }

        protected override void SetCookie(_ISTCInviteEvents_SinkHelper sinkHelper, int cookie)
        {
            sinkHelper.m_dwCookie = cookie;
        }

        public event _ISTCInviteEvents_InviteCompleteEventHandler InviteComplete
        {
            // The only event here, so every listed sink has m_InviteCompleteDelegate set.
            add { Add(new _ISTCInviteEvents_SinkHelper { m_InviteCompleteDelegate = value }); }
            remove { Remove(sinkHelper => sinkHelper.m_InviteCompleteDelegate, value); }
        }
    }

    /// <summary>
    /// The add_/remove_ methods of the other part serve as the accessors of the event interface.
    /// </summary>
    internal sealed partial class _ISTCRegistrarEvents_EventProvider
    {
        /// <summary>
        /// ManifestReceived, the event STCRegistrarClass declares, forwarded by name.
        /// </summary>
        event _ISTCRegistrarEvents_ManifestReceivedEventHandler _ISTCRegistrarEvents_Event.ManifestReceived { add { add_ManifestReceived(value); } remove { remove_ManifestReceived(value); } }

        /// <summary>
        /// Same locked teardown as the other finalizers, for registrar sinks.
        /// </summary>
        ~_ISTCRegistrarEvents_EventProvider()
        {
            lock (this)
            {
                EventProviderCleanup.Release(ref m_ConnectionPoint, ref m_aEventSinkHelpers, sinkHelper => ((_ISTCRegistrarEvents_SinkHelper)sinkHelper).m_dwCookie);
            }
        }
    }

    [ComVisible(false)]
    internal sealed class _ISTCRosterEvents_EventProvider : EventProviderBase<_ISTCRosterEvents_SinkHelper>, _ISTCRosterEvents_Event
    {
        /// <summary>
        /// Connects to the _ISTCRosterEvents connection point of the given container.
        /// </summary>
        public _ISTCRosterEvents_EventProvider(object container) : base(container, typeof(_ISTCRosterEvents).GUID)
        {
        }

        protected override int GetCookie(_ISTCRosterEvents_SinkHelper sinkHelper)
        {
            return sinkHelper.m_dwCookie;
        }

        protected override void SetCookie(_ISTCRosterEvents_SinkHelper sinkHelper, int cookie)
        {
            sinkHelper.m_dwCookie = cookie;
        }

        public event _ISTCRosterEvents_ContactUpdateEventHandler ContactUpdate
        {
            // One sink and one cookie per added ContactUpdate handler.
            add { Add(new _ISTCRosterEvents_SinkHelper { m_ContactUpdateDelegate = value }); }
            remove { Remove(sinkHelper => sinkHelper.m_ContactUpdateDelegate, value); }
        }
    }

    [ComVisible(false)]
    internal sealed class _ISTCServiceEvents_EventProvider : EventProviderBase<_ISTCServiceEvents_SinkHelper>, _ISTCServiceEvents_Event
    {
        /// <summary>
        /// The first handler of either StateChanged or Notify triggers the connection point lookup.
        /// </summary>
        public _ISTCServiceEvents_EventProvider(object container) : base(container, typeof(_ISTCServiceEvents).GUID)
        {
        }

        protected override int GetCookie(_ISTCServiceEvents_SinkHelper sinkHelper)
        {
            return sinkHelper.m_dwCookie;
        }

        protected override void SetCookie(_ISTCServiceEvents_SinkHelper sinkHelper, int cookie)
        {
            sinkHelper.m_dwCookie = cookie;
        }

        public event _ISTCServiceEvents_StateChangedEventHandler StateChanged
        {
            // A StateChanged sink has a null m_NotifyDelegate, so a Notify removal passes over it.
            add { Add(new _ISTCServiceEvents_SinkHelper { m_StateChangedDelegate = value }); }
            remove { Remove(sinkHelper => sinkHelper.m_StateChangedDelegate, value); }
        }

        public event _ISTCServiceEvents_NotifyEventHandler Notify
        {
            // Removing the last Notify handler releases the connection point only if no
            // StateChanged sink remains.
            add { Add(new _ISTCServiceEvents_SinkHelper { m_NotifyDelegate = value }); }
            remove { Remove(sinkHelper => sinkHelper.m_NotifyDelegate, value); }
        }
    }

    [ComVisible(false)]
    internal sealed class _ISTCStreamEvents_EventProvider : EventProviderBase<_ISTCStreamEvents_SinkHelper>, _ISTCStreamEvents_Event
    {
        /// <summary>
        /// Source IID of _ISTCStreamEvents for the four stream events below.
        /// </summary>
        public _ISTCStreamEvents_EventProvider(object container) : base(container, typeof(_ISTCStreamEvents).GUID)
        {
        }

        protected override int GetCookie(_ISTCStreamEvents_SinkHelper sinkHelper)
        {
            return sinkHelper.m_dwCookie;
        }

        protected override void SetCookie(_ISTCStreamEvents_SinkHelper sinkHelper, int cookie)
        {
            sinkHelper.m_dwCookie = cookie;
        }

        public event _ISTCStreamEvents_ReadReadyEventHandler ReadReady
        {
            // Each handler gets its own sink, so one delegate added to both ReadReady and
            // WriteReady is advised twice and needs a remove for each.
            add { Add(new _ISTCStreamEvents_SinkHelper { m_ReadReadyDelegate = value }); }
            remove { Remove(sinkHelper => sinkHelper.m_ReadReadyDelegate, value); }
        }

        public event _ISTCStreamEvents_WriteReadyEventHandler WriteReady
        {
            add { Add(new _ISTCStreamEvents_SinkHelper { m_WriteReadyDelegate = value }); }
            remove { Remove(sinkHelper => sinkHelper.m_WriteReadyDelegate, value); }
        }

        public event _ISTCStreamEvents_ClosedEventHandler Closed
        {
            // Removing matches only sinks whose m_ClosedDelegate equals the given handler.
            add { Add(new _ISTCStreamEvents_SinkHelper { m_ClosedDelegate = value }); }
            remove { Remove(sinkHelper => sinkHelper.m_ClosedDelegate, value); }
        }

        public event _ISTCStreamEvents_StateChangeEventHandler StateChange
        {
            add { Add(new _ISTCStreamEvents_SinkHelper { m_StateChangeDelegate = value }); }
            remove { Remove(sinkHelper => sinkHelper.m_StateChangeDelegate, value); }
        }
    }

    /// <summary>
    /// The add_/remove_ methods of the other part serve as the accessors of the event interface.
    /// </summary>
    internal sealed partial class _ISTCStreamQoSEvents_EventProvider
    {
        /// <summary>
        /// The single QoS event, forwarded by name.
        /// </summary>
        event _ISTCStreamQoSEvents_QualityExceptionEventHandler _ISTCStreamQoSEvents_Event.QualityException { add { add_QualityException(value); } remove { remove_QualityException(value); } }

        /// <summary>
        /// Casts entries to _ISTCStreamQoSEvents_SinkHelper to read each cookie.
        /// </summary>
        ~_ISTCStreamQoSEvents_EventProvider()
        {
            lock (this)
            {
                EventProviderCleanup.Release(ref m_ConnectionPoint, ref m_aEventSinkHelpers, sinkHelper => ((_ISTCStreamQoSEvents_SinkHelper)sinkHelper).m_dwCookie);
            }
        }
    }

    /// <summary>
    /// The add_/remove_ methods of the other part serve as the accessors of the event interface.
    /// </summary>
    internal sealed partial class _ISTCSubscriptionEvents_EventProvider
    {
        /// <summary>
        /// SubscriptionUpdate, the event STCPublication exposes through
        /// _ISTCSubscriptionEvents_Event.
        /// </summary>
        event _ISTCSubscriptionEvents_SubscriptionUpdateEventHandler _ISTCSubscriptionEvents_Event.SubscriptionUpdate { add { add_SubscriptionUpdate(value); } remove { remove_SubscriptionUpdate(value); } }

        /// <summary>
        /// Unadvises every subscription sink still listed, then nulls both fields.
        /// </summary>
        ~_ISTCSubscriptionEvents_EventProvider()
        {
            lock (this)
            {
                EventProviderCleanup.Release(ref m_ConnectionPoint, ref m_aEventSinkHelpers, sinkHelper => ((_ISTCSubscriptionEvents_SinkHelper)sinkHelper).m_dwCookie);
            }
        }
    }

    [ComVisible(false)]
    internal sealed class _ISTCWiFiDirectInteropEvents_EventProvider : EventProviderBase<_ISTCWiFiDirectInteropEvents_SinkHelper>, _ISTCWiFiDirectInteropEvents_Event
    {
        /// <summary>
        /// Connects to the _ISTCWiFiDirectInteropEvents connection point on the first handler of
        /// either event.
        /// </summary>
        public _ISTCWiFiDirectInteropEvents_EventProvider(object container) : base(container, typeof(_ISTCWiFiDirectInteropEvents).GUID)
        {
        }

        protected override int GetCookie(_ISTCWiFiDirectInteropEvents_SinkHelper sinkHelper)
        {
            return sinkHelper.m_dwCookie;
        }

        protected override void SetCookie(_ISTCWiFiDirectInteropEvents_SinkHelper sinkHelper, int cookie)
        {
            sinkHelper.m_dwCookie = cookie;
        }

        public event _ISTCWiFiDirectInteropEvents_ConnectionRetentionChangedEventHandler ConnectionRetentionChanged
        {
            // Sets only the retention delegate, so this sink is skipped when a
            // QueryConnectionProcessingComplete handler is removed.
            add { Add(new _ISTCWiFiDirectInteropEvents_SinkHelper { m_ConnectionRetentionChangedDelegate = value }); }
            remove { Remove(sinkHelper => sinkHelper.m_ConnectionRetentionChangedDelegate, value); }
        }

        public event _ISTCWiFiDirectInteropEvents_QueryConnectionProcessingCompleteEventHandler QueryConnectionProcessingComplete
        {
            // Same pairing: one fresh sink per add, matched on this delegate field when removed.
            add { Add(new _ISTCWiFiDirectInteropEvents_SinkHelper { m_QueryConnectionProcessingCompleteDelegate = value }); }
            remove { Remove(sinkHelper => sinkHelper.m_QueryConnectionProcessingCompleteDelegate, value); }
        }
    }

    /// <summary>
    /// The add_/remove_ methods of the other part serve as the accessors of the event interface.
    /// </summary>
    internal sealed partial class _IServiceMonitorEvents_EventProvider
    {
        /// <summary>
        /// Three service-monitor events, each forwarding its add and remove by name.
        /// </summary>
        event _IServiceMonitorEvents_PropertyUpdatedEventHandler _IServiceMonitorEvents_Event.PropertyUpdated { add { add_PropertyUpdated(value); } remove { remove_PropertyUpdated(value); } }
        event _IServiceMonitorEvents_EntityUpdatedEventHandler _IServiceMonitorEvents_Event.EntityUpdated { add { add_EntityUpdated(value); } remove { remove_EntityUpdated(value); } }
        event _IServiceMonitorEvents_ConsoleOutputEventHandler _IServiceMonitorEvents_Event.ConsoleOutput { add { add_ConsoleOutput(value); } remove { remove_ConsoleOutput(value); } }

        /// <summary>
        /// Last provider teardown here: under the instance lock, unadvises by m_dwCookie, then
        /// releases the connection point.
        /// </summary>
        ~_IServiceMonitorEvents_EventProvider()
        {
            lock (this)
            {
                EventProviderCleanup.Release(ref m_ConnectionPoint, ref m_aEventSinkHelpers, sinkHelper => ((_IServiceMonitorEvents_SinkHelper)sinkHelper).m_dwCookie);
            }
        }
    }
}
