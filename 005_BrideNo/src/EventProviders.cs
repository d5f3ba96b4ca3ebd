namespace BrideNo
{
    using System;
    using System.Collections;
    using System.Threading;
    using System.Runtime.InteropServices;
    using System.Runtime.InteropServices.ComTypes;

    /// <summary>
    /// The add_/remove_ methods of the other part serve as the accessors of the event interface.
    /// </summary>
    internal sealed partial class _ISTCAdvertisementEvents_EventProvider
    {
        event _ISTCAdvertisementEvents_UpdatedEventHandler _ISTCAdvertisementEvents_Event.Updated { add { add_Updated(value); } remove { remove_Updated(value); } }
        event _ISTCAdvertisementEvents_RemovedEventHandler _ISTCAdvertisementEvents_Event.Removed { add { add_Removed(value); } remove { remove_Removed(value); } }

        ~_ISTCAdvertisementEvents_EventProvider()
        {
            // Unadvises every sink still connected and lets the connection point go.
            Monitor.Enter(this);
            try
            {
                if (m_ConnectionPoint != null)
                {
                    foreach (_ISTCAdvertisementEvents_SinkHelper sinkHelper in m_aEventSinkHelpers)
                    {
                        m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                    }
                    Marshal.ReleaseComObject(m_ConnectionPoint);
                    m_ConnectionPoint = null;
                    m_aEventSinkHelpers = null;
                }
            }
            catch (Exception)
            {
            }
            finally
            {
                Monitor.Exit(this);
            }
        }
    }

    /// <summary>
    /// The add_/remove_ methods of the other part serve as the accessors of the event interface.
    /// </summary>
    internal sealed partial class _ISTCAgentEvents_EventProvider
    {
        event _ISTCAgentEvents_AgentLoggingUpdateEventHandler _ISTCAgentEvents_Event.AgentLoggingUpdate { add { add_AgentLoggingUpdate(value); } remove { remove_AgentLoggingUpdate(value); } }

        ~_ISTCAgentEvents_EventProvider()
        {
            // Unadvises every sink still connected and lets the connection point go.
            Monitor.Enter(this);
            try
            {
                if (m_ConnectionPoint != null)
                {
                    foreach (_ISTCAgentEvents_SinkHelper sinkHelper in m_aEventSinkHelpers)
                    {
                        m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                    }
                    Marshal.ReleaseComObject(m_ConnectionPoint);
                    m_ConnectionPoint = null;
                    m_aEventSinkHelpers = null;
                }
            }
            catch (Exception)
            {
            }
            finally
            {
                Monitor.Exit(this);
            }
        }
    }

    /// <summary>
    /// The add_/remove_ methods of the other part serve as the accessors of the event interface.
    /// </summary>
    internal sealed partial class _ISTCAuthenticationEvents_EventProvider
    {
        event _ISTCAuthenticationEvents_PairingRequestedEventHandler _ISTCAuthenticationEvents_Event.PairingRequested { add { add_PairingRequested(value); } remove { remove_PairingRequested(value); } }
        event _ISTCAuthenticationEvents_PairingRequestCompleteEventHandler _ISTCAuthenticationEvents_Event.PairingRequestComplete { add { add_PairingRequestComplete(value); } remove { remove_PairingRequestComplete(value); } }
        event _ISTCAuthenticationEvents_ExAuthenticationStateNotifyEventHandler _ISTCAuthenticationEvents_Event.ExAuthenticationStateNotify { add { add_ExAuthenticationStateNotify(value); } remove { remove_ExAuthenticationStateNotify(value); } }
        event _ISTCAuthenticationEvents_IsSingletonPresentEventHandler _ISTCAuthenticationEvents_Event.IsSingletonPresent { add { add_IsSingletonPresent(value); } remove { remove_IsSingletonPresent(value); } }

        ~_ISTCAuthenticationEvents_EventProvider()
        {
            // Unadvises every sink still connected and lets the connection point go.
            Monitor.Enter(this);
            try
            {
                if (m_ConnectionPoint != null)
                {
                    foreach (_ISTCAuthenticationEvents_SinkHelper sinkHelper in m_aEventSinkHelpers)
                    {
                        m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                    }
                    Marshal.ReleaseComObject(m_ConnectionPoint);
                    m_ConnectionPoint = null;
                    m_aEventSinkHelpers = null;
                }
            }
            catch (Exception)
            {
            }
            finally
            {
                Monitor.Exit(this);
            }
        }
    }

    /// <summary>
    /// The add_/remove_ methods of the other part serve as the accessors of the event interface.
    /// </summary>
    internal sealed partial class _ISTCCloudAuthorizerEvents_EventProvider
    {
        event _ISTCCloudAuthorizerEvents_CloudURLUpdateEventHandler _ISTCCloudAuthorizerEvents_Event.CloudURLUpdate { add { add_CloudURLUpdate(value); } remove { remove_CloudURLUpdate(value); } }
        event _ISTCCloudAuthorizerEvents_AuthorizationUpdateEventHandler _ISTCCloudAuthorizerEvents_Event.AuthorizationUpdate { add { add_AuthorizationUpdate(value); } remove { remove_AuthorizationUpdate(value); } }
        event _ISTCCloudAuthorizerEvents_RegistrationStatusChangedEventHandler _ISTCCloudAuthorizerEvents_Event.RegistrationStatusChanged { add { add_RegistrationStatusChanged(value); } remove { remove_RegistrationStatusChanged(value); } }

        ~_ISTCCloudAuthorizerEvents_EventProvider()
        {
            // Unadvises every sink still connected and lets the connection point go.
            Monitor.Enter(this);
            try
            {
                if (m_ConnectionPoint != null)
                {
                    foreach (_ISTCCloudAuthorizerEvents_SinkHelper sinkHelper in m_aEventSinkHelpers)
                    {
                        m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                    }
                    Marshal.ReleaseComObject(m_ConnectionPoint);
                    m_ConnectionPoint = null;
                    m_aEventSinkHelpers = null;
                }
            }
            catch (Exception)
            {
            }
            finally
            {
                Monitor.Exit(this);
            }
        }
    }

    [ComVisible(false)]
    internal sealed class _ISTCCloudSignalingEvents_EventProvider : _ISTCCloudSignalingEvents_Event, IDisposable
    {
        private IConnectionPointContainer m_ConnectionPointContainer;
        private ArrayList m_aEventSinkHelpers;
        private IConnectionPoint m_ConnectionPoint;

        public _ISTCCloudSignalingEvents_EventProvider(object container)
        {
            m_ConnectionPointContainer = (IConnectionPointContainer)container;
        }

        private void Init()
        {
            IConnectionPoint tmpConnectionPoint = null;
            Guid tmpIID = typeof(_ISTCCloudSignalingEvents).GUID;
            m_ConnectionPointContainer.FindConnectionPoint(ref tmpIID, out tmpConnectionPoint);
            m_ConnectionPoint = tmpConnectionPoint;
            m_aEventSinkHelpers = new ArrayList();
        }

        public event _ISTCCloudSignalingEvents_IncomingSignalEventEventHandler IncomingSignalEvent
        {
            add
            {
                Monitor.Enter(this);
                try
                {
                    if (m_ConnectionPoint == null)
                    {
                        Init();
                    }
                    _ISTCCloudSignalingEvents_SinkHelper sinkHelper = new _ISTCCloudSignalingEvents_SinkHelper();
                    int tmpCookie;
                    m_ConnectionPoint.Advise(sinkHelper, out tmpCookie);
                    sinkHelper.m_dwCookie = tmpCookie;
                    sinkHelper.m_IncomingSignalEventDelegate = value;
                    m_aEventSinkHelpers.Add(sinkHelper);
                }
                finally
                {
                    Monitor.Exit(this);
                }
            }
            remove
            {
                Monitor.Enter(this);
                try
                {
                    if (m_aEventSinkHelpers != null)
                    {
                        int count = m_aEventSinkHelpers.Count;
                        for (int index = 0; index < count; index++)
                        {
                            _ISTCCloudSignalingEvents_SinkHelper sinkHelper = (_ISTCCloudSignalingEvents_SinkHelper)m_aEventSinkHelpers[index];
                            if ((sinkHelper.m_IncomingSignalEventDelegate != null) && sinkHelper.m_IncomingSignalEventDelegate.Equals(value))
                            {
                                m_aEventSinkHelpers.RemoveAt(index);
                                m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                                if (count == 1)
                                {
                                    Marshal.ReleaseComObject(m_ConnectionPoint);
                                    m_ConnectionPoint = null;
                                    m_aEventSinkHelpers = null;
                                }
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
        }

        public void Dispose()
        {
            Cleanup();
            GC.SuppressFinalize(this);
        }

        ~_ISTCCloudSignalingEvents_EventProvider()
        {
            Cleanup();
        }

        private void Cleanup()
        {
            // Unadvises every sink still connected and lets the connection point go.
            Monitor.Enter(this);
            try
            {
                if (m_ConnectionPoint != null)
                {
                    foreach (_ISTCCloudSignalingEvents_SinkHelper sinkHelper in m_aEventSinkHelpers)
                    {
                        m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                    }
                    Marshal.ReleaseComObject(m_ConnectionPoint);
                    m_ConnectionPoint = null;
                    m_aEventSinkHelpers = null;
                }
            }
            catch (Exception)
            {
            }
            finally
            {
                Monitor.Exit(this);
            }
        }
    }

    [ComVisible(false)]
    internal sealed class _ISTCDiscoveryEvents_EventProvider : _ISTCDiscoveryEvents_Event, IDisposable
    {
        private IConnectionPointContainer m_ConnectionPointContainer;
        private ArrayList m_aEventSinkHelpers;
        private IConnectionPoint m_ConnectionPoint;

        public _ISTCDiscoveryEvents_EventProvider(object container)
        {
            m_ConnectionPointContainer = (IConnectionPointContainer)container;
        }

        private void Init()
        {
            IConnectionPoint tmpConnectionPoint = null;
            Guid tmpIID = typeof(_ISTCDiscoveryEvents).GUID;
            m_ConnectionPointContainer.FindConnectionPoint(ref tmpIID, out tmpConnectionPoint);
            m_ConnectionPoint = tmpConnectionPoint;
            m_aEventSinkHelpers = new ArrayList();
        }

        public event _ISTCDiscoveryEvents_SessionUpdateEventHandler SessionUpdate
        {
            add
            {
                Monitor.Enter(this);
                try
                {
                    if (m_ConnectionPoint == null)
                    {
                        Init();
                    }
                    _ISTCDiscoveryEvents_SinkHelper sinkHelper = new _ISTCDiscoveryEvents_SinkHelper();
                    int tmpCookie;
                    m_ConnectionPoint.Advise(sinkHelper, out tmpCookie);
                    sinkHelper.m_dwCookie = tmpCookie;
                    sinkHelper.m_SessionUpdateDelegate = value;
                    m_aEventSinkHelpers.Add(sinkHelper);
                }
                finally
                {
                    Monitor.Exit(this);
                }
            }
            remove
            {
                Monitor.Enter(this);
                try
                {
                    if (m_aEventSinkHelpers != null)
                    {
                        int count = m_aEventSinkHelpers.Count;
                        for (int index = 0; index < count; index++)
                        {
                            _ISTCDiscoveryEvents_SinkHelper sinkHelper = (_ISTCDiscoveryEvents_SinkHelper)m_aEventSinkHelpers[index];
                            if ((sinkHelper.m_SessionUpdateDelegate != null) && sinkHelper.m_SessionUpdateDelegate.Equals(value))
                            {
                                m_aEventSinkHelpers.RemoveAt(index);
                                m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                                if (count == 1)
                                {
                                    Marshal.ReleaseComObject(m_ConnectionPoint);
                                    m_ConnectionPoint = null;
                                    m_aEventSinkHelpers = null;
                                }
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
        }

        public void Dispose()
        {
            Cleanup();
            GC.SuppressFinalize(this);
        }

        ~_ISTCDiscoveryEvents_EventProvider()
        {
            Cleanup();
        }

        private void Cleanup()
        {
            // Unadvises every sink still connected and lets the connection point go.
            Monitor.Enter(this);
            try
            {
                if (m_ConnectionPoint != null)
                {
                    foreach (_ISTCDiscoveryEvents_SinkHelper sinkHelper in m_aEventSinkHelpers)
                    {
                        m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                    }
                    Marshal.ReleaseComObject(m_ConnectionPoint);
                    m_ConnectionPoint = null;
                    m_aEventSinkHelpers = null;
                }
            }
            catch (Exception)
            {
            }
            finally
            {
                Monitor.Exit(this);
            }
        }
    }

    /// <summary>
    /// The add_/remove_ methods of the other part serve as the accessors of the event interface.
    /// </summary>
    internal sealed partial class _ISTCGadget2Events_EventProvider
    {
        event _ISTCGadget2Events_HandleInvitationRequestEventHandler _ISTCGadget2Events_Event.HandleInvitationRequest { add { add_HandleInvitationRequest(value); } remove { remove_HandleInvitationRequest(value); } }
        event _ISTCGadget2Events_InviteStatusUpdateEventHandler _ISTCGadget2Events_Event.InviteStatusUpdate { add { add_InviteStatusUpdate(value); } remove { remove_InviteStatusUpdate(value); } }
        event _ISTCGadget2Events_InviteCompleteEventHandler _ISTCGadget2Events_Event.InviteComplete { add { add_InviteComplete(value); } remove { remove_InviteComplete(value); } }

        ~_ISTCGadget2Events_EventProvider()
        {
            // Unadvises every sink still connected and lets the connection point go.
            Monitor.Enter(this);
            try
            {
                if (m_ConnectionPoint != null)
                {
                    foreach (_ISTCGadget2Events_SinkHelper sinkHelper in m_aEventSinkHelpers)
                    {
                        m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                    }
                    Marshal.ReleaseComObject(m_ConnectionPoint);
                    m_ConnectionPoint = null;
                    m_aEventSinkHelpers = null;
                }
            }
            catch (Exception)
            {
            }
            finally
            {
                Monitor.Exit(this);
            }
        }
    }

    [ComVisible(false)]
    internal sealed class _ISTCGadgetEvents_EventProvider : _ISTCGadgetEvents_Event, IDisposable
    {
        private IConnectionPointContainer m_ConnectionPointContainer;
        private ArrayList m_aEventSinkHelpers;
        private IConnectionPoint m_ConnectionPoint;

        public _ISTCGadgetEvents_EventProvider(object container)
        {
            m_ConnectionPointContainer = (IConnectionPointContainer)container;
        }

        private void Init()
        {
            IConnectionPoint tmpConnectionPoint = null;
            Guid tmpIID = typeof(_ISTCGadgetEvents).GUID;
            m_ConnectionPointContainer.FindConnectionPoint(ref tmpIID, out tmpConnectionPoint);
            m_ConnectionPoint = tmpConnectionPoint;
            m_aEventSinkHelpers = new ArrayList();
        }

        public event _ISTCGadgetEvents_HandleInvitationRequestEventHandler HandleInvitationRequest
        {
            add
            {
                Monitor.Enter(this);
                try
                {
                    if (m_ConnectionPoint == null)
                    {
                        Init();
                    }
                    _ISTCGadgetEvents_SinkHelper sinkHelper = new _ISTCGadgetEvents_SinkHelper();
                    int tmpCookie;
                    m_ConnectionPoint.Advise(sinkHelper, out tmpCookie);
                    sinkHelper.m_dwCookie = tmpCookie;
                    sinkHelper.m_HandleInvitationRequestDelegate = value;
                    m_aEventSinkHelpers.Add(sinkHelper);
                }
                finally
                {
                    Monitor.Exit(this);
                }
            }
            remove
            {
                Monitor.Enter(this);
                try
                {
                    if (m_aEventSinkHelpers != null)
                    {
                        int count = m_aEventSinkHelpers.Count;
                        for (int index = 0; index < count; index++)
                        {
                            _ISTCGadgetEvents_SinkHelper sinkHelper = (_ISTCGadgetEvents_SinkHelper)m_aEventSinkHelpers[index];
                            if ((sinkHelper.m_HandleInvitationRequestDelegate != null) && sinkHelper.m_HandleInvitationRequestDelegate.Equals(value))
                            {
                                m_aEventSinkHelpers.RemoveAt(index);
                                m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                                if (count == 1)
                                {
                                    Marshal.ReleaseComObject(m_ConnectionPoint);
                                    m_ConnectionPoint = null;
                                    m_aEventSinkHelpers = null;
                                }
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
        }

        public event _ISTCGadgetEvents_InviteCompleteEventHandler InviteComplete
        {
            add
            {
                Monitor.Enter(this);
                try
                {
                    if (m_ConnectionPoint == null)
                    {
                        Init();
                    }
                    _ISTCGadgetEvents_SinkHelper sinkHelper = new _ISTCGadgetEvents_SinkHelper();
                    int tmpCookie;
                    m_ConnectionPoint.Advise(sinkHelper, out tmpCookie);
                    sinkHelper.m_dwCookie = tmpCookie;
                    sinkHelper.m_InviteCompleteDelegate = value;
                    m_aEventSinkHelpers.Add(sinkHelper);
                }
                finally
                {
                    Monitor.Exit(this);
                }
            }
            remove
            {
                Monitor.Enter(this);
                try
                {
                    if (m_aEventSinkHelpers != null)
                    {
                        int count = m_aEventSinkHelpers.Count;
                        for (int index = 0; index < count; index++)
                        {
                            _ISTCGadgetEvents_SinkHelper sinkHelper = (_ISTCGadgetEvents_SinkHelper)m_aEventSinkHelpers[index];
                            if ((sinkHelper.m_InviteCompleteDelegate != null) && sinkHelper.m_InviteCompleteDelegate.Equals(value))
                            {
                                m_aEventSinkHelpers.RemoveAt(index);
                                m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                                if (count == 1)
                                {
                                    Marshal.ReleaseComObject(m_ConnectionPoint);
                                    m_ConnectionPoint = null;
                                    m_aEventSinkHelpers = null;
                                }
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
        }

        public event _ISTCGadgetEvents_InviteStatusChangeEventHandler InviteStatusChange
        {
            add
            {
                Monitor.Enter(this);
                try
                {
                    if (m_ConnectionPoint == null)
                    {
                        Init();
                    }
                    _ISTCGadgetEvents_SinkHelper sinkHelper = new _ISTCGadgetEvents_SinkHelper();
                    int tmpCookie;
                    m_ConnectionPoint.Advise(sinkHelper, out tmpCookie);
                    sinkHelper.m_dwCookie = tmpCookie;
                    sinkHelper.m_InviteStatusChangeDelegate = value;
                    m_aEventSinkHelpers.Add(sinkHelper);
                }
                finally
                {
                    Monitor.Exit(this);
                }
            }
            remove
            {
                Monitor.Enter(this);
                try
                {
                    if (m_aEventSinkHelpers != null)
                    {
                        int count = m_aEventSinkHelpers.Count;
                        for (int index = 0; index < count; index++)
                        {
                            _ISTCGadgetEvents_SinkHelper sinkHelper = (_ISTCGadgetEvents_SinkHelper)m_aEventSinkHelpers[index];
                            if ((sinkHelper.m_InviteStatusChangeDelegate != null) && sinkHelper.m_InviteStatusChangeDelegate.Equals(value))
                            {
                                m_aEventSinkHelpers.RemoveAt(index);
                                m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                                if (count == 1)
                                {
                                    Marshal.ReleaseComObject(m_ConnectionPoint);
                                    m_ConnectionPoint = null;
                                    m_aEventSinkHelpers = null;
                                }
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
        }

        public event _ISTCGadgetEvents_CloudAuthorizationStatusEventEventHandler CloudAuthorizationStatusEvent
        {
            add
            {
                Monitor.Enter(this);
                try
                {
                    if (m_ConnectionPoint == null)
                    {
                        Init();
                    }
                    _ISTCGadgetEvents_SinkHelper sinkHelper = new _ISTCGadgetEvents_SinkHelper();
                    int tmpCookie;
                    m_ConnectionPoint.Advise(sinkHelper, out tmpCookie);
                    sinkHelper.m_dwCookie = tmpCookie;
                    sinkHelper.m_CloudAuthorizationStatusEventDelegate = value;
                    m_aEventSinkHelpers.Add(sinkHelper);
                }
                finally
                {
                    Monitor.Exit(this);
                }
            }
            remove
            {
                Monitor.Enter(this);
                try
                {
                    if (m_aEventSinkHelpers != null)
                    {
                        int count = m_aEventSinkHelpers.Count;
                        for (int index = 0; index < count; index++)
                        {
                            _ISTCGadgetEvents_SinkHelper sinkHelper = (_ISTCGadgetEvents_SinkHelper)m_aEventSinkHelpers[index];
                            if ((sinkHelper.m_CloudAuthorizationStatusEventDelegate != null) && sinkHelper.m_CloudAuthorizationStatusEventDelegate.Equals(value))
                            {
                                m_aEventSinkHelpers.RemoveAt(index);
                                m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                                if (count == 1)
                                {
                                    Marshal.ReleaseComObject(m_ConnectionPoint);
                                    m_ConnectionPoint = null;
                                    m_aEventSinkHelpers = null;
                                }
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
        }

        public void Dispose()
        {
            Cleanup();
            GC.SuppressFinalize(this);
        }

        ~_ISTCGadgetEvents_EventProvider()
        {
            Cleanup();
        }

        private void Cleanup()
        {
            // Unadvises every sink still connected and lets the connection point go.
            Monitor.Enter(this);
            try
            {
                if (m_ConnectionPoint != null)
                {
                    foreach (_ISTCGadgetEvents_SinkHelper sinkHelper in m_aEventSinkHelpers)
                    {
                        m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                    }
                    Marshal.ReleaseComObject(m_ConnectionPoint);
                    m_ConnectionPoint = null;
                    m_aEventSinkHelpers = null;
                }
            }
            catch (Exception)
            {
            }
            finally
            {
                Monitor.Exit(this);
            }
        }
    }

    /// <summary>
    /// The add_/remove_ methods of the other part serve as the accessors of the event interface.
    /// </summary>
    internal sealed partial class _ISTCInvite2Events_EventProvider
    {
        event _ISTCInvite2Events_InviteRenegotiateRequestedEventHandler _ISTCInvite2Events_Event.InviteRenegotiateRequested { add { add_InviteRenegotiateRequested(value); } remove { remove_InviteRenegotiateRequested(value); } }
        event _ISTCInvite2Events_InviteStatusUpdateEventHandler _ISTCInvite2Events_Event.InviteStatusUpdate { add { add_InviteStatusUpdate(value); } remove { remove_InviteStatusUpdate(value); } }
        event _ISTCInvite2Events_InviteCompleteEventHandler _ISTCInvite2Events_Event.InviteComplete { add { add_InviteComplete(value); } remove { remove_InviteComplete(value); } }

        ~_ISTCInvite2Events_EventProvider()
        {
            // Unadvises every sink still connected and lets the connection point go.
            Monitor.Enter(this);
            try
            {
                if (m_ConnectionPoint != null)
                {
                    foreach (_ISTCInvite2Events_SinkHelper sinkHelper in m_aEventSinkHelpers)
                    {
                        m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                    }
                    Marshal.ReleaseComObject(m_ConnectionPoint);
                    m_ConnectionPoint = null;
                    m_aEventSinkHelpers = null;
                }
            }
            catch (Exception)
            {
            }
            finally
            {
                Monitor.Exit(this);
            }
        }
    }

    /// <summary>
    /// The add_/remove_ methods of the other part serve as the accessors of the event interface.
    /// </summary>
    internal sealed partial class _ISTCInviteAssistEvents_EventProvider
    {
        event _ISTCInviteAssistEvents_InviteReceivedEventHandler _ISTCInviteAssistEvents_Event.InviteReceived { add { add_InviteReceived(value); } remove { remove_InviteReceived(value); } }
        event _ISTCInviteAssistEvents_StartGadgetEventHandler _ISTCInviteAssistEvents_Event.StartGadget { add { add_StartGadget(value); } remove { remove_StartGadget(value); } }
        event _ISTCInviteAssistEvents_MACToSessionChangedEventHandler _ISTCInviteAssistEvents_Event.MACToSessionChanged { add { add_MACToSessionChanged(value); } remove { remove_MACToSessionChanged(value); } }
        event _ISTCInviteAssistEvents_ConnectionCompleteEventHandler _ISTCInviteAssistEvents_Event.ConnectionComplete { add { add_ConnectionComplete(value); } remove { remove_ConnectionComplete(value); } }
        event _ISTCInviteAssistEvents_RequestUserModeConfigurationEventHandler _ISTCInviteAssistEvents_Event.RequestUserModeConfiguration { add { add_RequestUserModeConfiguration(value); } remove { remove_RequestUserModeConfiguration(value); } }
        event _ISTCInviteAssistEvents_IsSingletonPresentEventHandler _ISTCInviteAssistEvents_Event.IsSingletonPresent { add { add_IsSingletonPresent(value); } remove { remove_IsSingletonPresent(value); } }

        ~_ISTCInviteAssistEvents_EventProvider()
        {
            // Unadvises every sink still connected and lets the connection point go.
            Monitor.Enter(this);
            try
            {
                if (m_ConnectionPoint != null)
                {
                    foreach (_ISTCInviteAssistEvents_SinkHelper sinkHelper in m_aEventSinkHelpers)
                    {
                        m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                    }
                    Marshal.ReleaseComObject(m_ConnectionPoint);
                    m_ConnectionPoint = null;
                    m_aEventSinkHelpers = null;
                }
            }
            catch (Exception)
            {
            }
            finally
            {
                Monitor.Exit(this);
            }
        }
    }

    [ComVisible(false)]
    internal sealed class _ISTCInviteEvents_EventProvider : _ISTCInviteEvents_Event, IDisposable
    {
        private IConnectionPointContainer m_ConnectionPointContainer;
        private ArrayList m_aEventSinkHelpers;
        private IConnectionPoint m_ConnectionPoint;

        public _ISTCInviteEvents_EventProvider(object container)
        {
            m_ConnectionPointContainer = (IConnectionPointContainer)container;
        }

        private void Init()
        {
            IConnectionPoint tmpConnectionPoint = null;
            Guid tmpIID = typeof(_ISTCInviteEvents).GUID;
            m_ConnectionPointContainer.FindConnectionPoint(ref tmpIID, out tmpConnectionPoint);
            m_ConnectionPoint = tmpConnectionPoint;
            m_aEventSinkHelpers = new ArrayList();
        }

        public event _ISTCInviteEvents_InviteCompleteEventHandler InviteComplete
        {
            add
            {
                Monitor.Enter(this);
                try
                {
                    if (m_ConnectionPoint == null)
                    {
                        Init();
                    }
                    _ISTCInviteEvents_SinkHelper sinkHelper = new _ISTCInviteEvents_SinkHelper();
                    int tmpCookie;
                    m_ConnectionPoint.Advise(sinkHelper, out tmpCookie);
                    sinkHelper.m_dwCookie = tmpCookie;
                    sinkHelper.m_InviteCompleteDelegate = value;
                    m_aEventSinkHelpers.Add(sinkHelper);
                }
                finally
                {
                    Monitor.Exit(this);
                }
            }
            remove
            {
                Monitor.Enter(this);
                try
                {
                    if (m_aEventSinkHelpers != null)
                    {
                        int count = m_aEventSinkHelpers.Count;
                        for (int index = 0; index < count; index++)
                        {
                            _ISTCInviteEvents_SinkHelper sinkHelper = (_ISTCInviteEvents_SinkHelper)m_aEventSinkHelpers[index];
                            if ((sinkHelper.m_InviteCompleteDelegate != null) && sinkHelper.m_InviteCompleteDelegate.Equals(value))
                            {
                                m_aEventSinkHelpers.RemoveAt(index);
                                m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                                if (count == 1)
                                {
                                    Marshal.ReleaseComObject(m_ConnectionPoint);
                                    m_ConnectionPoint = null;
                                    m_aEventSinkHelpers = null;
                                }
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
        }

        public void Dispose()
        {
            Cleanup();
            GC.SuppressFinalize(this);
        }

        ~_ISTCInviteEvents_EventProvider()
        {
            Cleanup();
        }

        private void Cleanup()
        {
            // Unadvises every sink still connected and lets the connection point go.
            Monitor.Enter(this);
            try
            {
                if (m_ConnectionPoint != null)
                {
                    foreach (_ISTCInviteEvents_SinkHelper sinkHelper in m_aEventSinkHelpers)
                    {
                        m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                    }
                    Marshal.ReleaseComObject(m_ConnectionPoint);
                    m_ConnectionPoint = null;
                    m_aEventSinkHelpers = null;
                }
            }
            catch (Exception)
            {
            }
            finally
            {
                Monitor.Exit(this);
            }
        }
    }

    /// <summary>
    /// The add_/remove_ methods of the other part serve as the accessors of the event interface.
    /// </summary>
    internal sealed partial class _ISTCRegistrarEvents_EventProvider
    {
        event _ISTCRegistrarEvents_ManifestReceivedEventHandler _ISTCRegistrarEvents_Event.ManifestReceived { add { add_ManifestReceived(value); } remove { remove_ManifestReceived(value); } }

        ~_ISTCRegistrarEvents_EventProvider()
        {
            // Unadvises every sink still connected and lets the connection point go.
            Monitor.Enter(this);
            try
            {
                if (m_ConnectionPoint != null)
                {
                    foreach (_ISTCRegistrarEvents_SinkHelper sinkHelper in m_aEventSinkHelpers)
                    {
                        m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                    }
                    Marshal.ReleaseComObject(m_ConnectionPoint);
                    m_ConnectionPoint = null;
                    m_aEventSinkHelpers = null;
                }
            }
            catch (Exception)
            {
            }
            finally
            {
                Monitor.Exit(this);
            }
        }
    }

    [ComVisible(false)]
    internal sealed class _ISTCRosterEvents_EventProvider : _ISTCRosterEvents_Event, IDisposable
    {
        private IConnectionPointContainer m_ConnectionPointContainer;
        private ArrayList m_aEventSinkHelpers;
        private IConnectionPoint m_ConnectionPoint;

        public _ISTCRosterEvents_EventProvider(object container)
        {
            m_ConnectionPointContainer = (IConnectionPointContainer)container;
        }

        private void Init()
        {
            IConnectionPoint tmpConnectionPoint = null;
            Guid tmpIID = typeof(_ISTCRosterEvents).GUID;
            m_ConnectionPointContainer.FindConnectionPoint(ref tmpIID, out tmpConnectionPoint);
            m_ConnectionPoint = tmpConnectionPoint;
            m_aEventSinkHelpers = new ArrayList();
        }

        public event _ISTCRosterEvents_ContactUpdateEventHandler ContactUpdate
        {
            add
            {
                Monitor.Enter(this);
                try
                {
                    if (m_ConnectionPoint == null)
                    {
                        Init();
                    }
                    _ISTCRosterEvents_SinkHelper sinkHelper = new _ISTCRosterEvents_SinkHelper();
                    int tmpCookie;
                    m_ConnectionPoint.Advise(sinkHelper, out tmpCookie);
                    sinkHelper.m_dwCookie = tmpCookie;
                    sinkHelper.m_ContactUpdateDelegate = value;
                    m_aEventSinkHelpers.Add(sinkHelper);
                }
                finally
                {
                    Monitor.Exit(this);
                }
            }
            remove
            {
                Monitor.Enter(this);
                try
                {
                    if (m_aEventSinkHelpers != null)
                    {
                        int count = m_aEventSinkHelpers.Count;
                        for (int index = 0; index < count; index++)
                        {
                            _ISTCRosterEvents_SinkHelper sinkHelper = (_ISTCRosterEvents_SinkHelper)m_aEventSinkHelpers[index];
                            if ((sinkHelper.m_ContactUpdateDelegate != null) && sinkHelper.m_ContactUpdateDelegate.Equals(value))
                            {
                                m_aEventSinkHelpers.RemoveAt(index);
                                m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                                if (count == 1)
                                {
                                    Marshal.ReleaseComObject(m_ConnectionPoint);
                                    m_ConnectionPoint = null;
                                    m_aEventSinkHelpers = null;
                                }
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
        }

        public void Dispose()
        {
            Cleanup();
            GC.SuppressFinalize(this);
        }

        ~_ISTCRosterEvents_EventProvider()
        {
            Cleanup();
        }

        private void Cleanup()
        {
            // Unadvises every sink still connected and lets the connection point go.
            Monitor.Enter(this);
            try
            {
                if (m_ConnectionPoint != null)
                {
                    foreach (_ISTCRosterEvents_SinkHelper sinkHelper in m_aEventSinkHelpers)
                    {
                        m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                    }
                    Marshal.ReleaseComObject(m_ConnectionPoint);
                    m_ConnectionPoint = null;
                    m_aEventSinkHelpers = null;
                }
            }
            catch (Exception)
            {
            }
            finally
            {
                Monitor.Exit(this);
            }
        }
    }

    [ComVisible(false)]
    internal sealed class _ISTCServiceEvents_EventProvider : _ISTCServiceEvents_Event, IDisposable
    {
        private IConnectionPointContainer m_ConnectionPointContainer;
        private ArrayList m_aEventSinkHelpers;
        private IConnectionPoint m_ConnectionPoint;

        public _ISTCServiceEvents_EventProvider(object container)
        {
            m_ConnectionPointContainer = (IConnectionPointContainer)container;
        }

        private void Init()
        {
            IConnectionPoint tmpConnectionPoint = null;
            Guid tmpIID = typeof(_ISTCServiceEvents).GUID;
            m_ConnectionPointContainer.FindConnectionPoint(ref tmpIID, out tmpConnectionPoint);
            m_ConnectionPoint = tmpConnectionPoint;
            m_aEventSinkHelpers = new ArrayList();
        }

        public event _ISTCServiceEvents_StateChangedEventHandler StateChanged
        {
            add
            {
                Monitor.Enter(this);
                try
                {
                    if (m_ConnectionPoint == null)
                    {
                        Init();
                    }
                    _ISTCServiceEvents_SinkHelper sinkHelper = new _ISTCServiceEvents_SinkHelper();
                    int tmpCookie;
                    m_ConnectionPoint.Advise(sinkHelper, out tmpCookie);
                    sinkHelper.m_dwCookie = tmpCookie;
                    sinkHelper.m_StateChangedDelegate = value;
                    m_aEventSinkHelpers.Add(sinkHelper);
                }
                finally
                {
                    Monitor.Exit(this);
                }
            }
            remove
            {
                Monitor.Enter(this);
                try
                {
                    if (m_aEventSinkHelpers != null)
                    {
                        int count = m_aEventSinkHelpers.Count;
                        for (int index = 0; index < count; index++)
                        {
                            _ISTCServiceEvents_SinkHelper sinkHelper = (_ISTCServiceEvents_SinkHelper)m_aEventSinkHelpers[index];
                            if ((sinkHelper.m_StateChangedDelegate != null) && sinkHelper.m_StateChangedDelegate.Equals(value))
                            {
                                m_aEventSinkHelpers.RemoveAt(index);
                                m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                                if (count == 1)
                                {
                                    Marshal.ReleaseComObject(m_ConnectionPoint);
                                    m_ConnectionPoint = null;
                                    m_aEventSinkHelpers = null;
                                }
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
        }

        public event _ISTCServiceEvents_NotifyEventHandler Notify
        {
            add
            {
                Monitor.Enter(this);
                try
                {
                    if (m_ConnectionPoint == null)
                    {
                        Init();
                    }
                    _ISTCServiceEvents_SinkHelper sinkHelper = new _ISTCServiceEvents_SinkHelper();
                    int tmpCookie;
                    m_ConnectionPoint.Advise(sinkHelper, out tmpCookie);
                    sinkHelper.m_dwCookie = tmpCookie;
                    sinkHelper.m_NotifyDelegate = value;
                    m_aEventSinkHelpers.Add(sinkHelper);
                }
                finally
                {
                    Monitor.Exit(this);
                }
            }
            remove
            {
                Monitor.Enter(this);
                try
                {
                    if (m_aEventSinkHelpers != null)
                    {
                        int count = m_aEventSinkHelpers.Count;
                        for (int index = 0; index < count; index++)
                        {
                            _ISTCServiceEvents_SinkHelper sinkHelper = (_ISTCServiceEvents_SinkHelper)m_aEventSinkHelpers[index];
                            if ((sinkHelper.m_NotifyDelegate != null) && sinkHelper.m_NotifyDelegate.Equals(value))
                            {
                                m_aEventSinkHelpers.RemoveAt(index);
                                m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                                if (count == 1)
                                {
                                    Marshal.ReleaseComObject(m_ConnectionPoint);
                                    m_ConnectionPoint = null;
                                    m_aEventSinkHelpers = null;
                                }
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
        }

        public void Dispose()
        {
            Cleanup();
            GC.SuppressFinalize(this);
        }

        ~_ISTCServiceEvents_EventProvider()
        {
            Cleanup();
        }

        private void Cleanup()
        {
            // Unadvises every sink still connected and lets the connection point go.
            Monitor.Enter(this);
            try
            {
                if (m_ConnectionPoint != null)
                {
                    foreach (_ISTCServiceEvents_SinkHelper sinkHelper in m_aEventSinkHelpers)
                    {
                        m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                    }
                    Marshal.ReleaseComObject(m_ConnectionPoint);
                    m_ConnectionPoint = null;
                    m_aEventSinkHelpers = null;
                }
            }
            catch (Exception)
            {
            }
            finally
            {
                Monitor.Exit(this);
            }
        }
    }

    [ComVisible(false)]
    internal sealed class _ISTCStreamEvents_EventProvider : _ISTCStreamEvents_Event, IDisposable
    {
        private IConnectionPointContainer m_ConnectionPointContainer;
        private ArrayList m_aEventSinkHelpers;
        private IConnectionPoint m_ConnectionPoint;

        public _ISTCStreamEvents_EventProvider(object container)
        {
            m_ConnectionPointContainer = (IConnectionPointContainer)container;
        }

        private void Init()
        {
            IConnectionPoint tmpConnectionPoint = null;
            Guid tmpIID = typeof(_ISTCStreamEvents).GUID;
            m_ConnectionPointContainer.FindConnectionPoint(ref tmpIID, out tmpConnectionPoint);
            m_ConnectionPoint = tmpConnectionPoint;
            m_aEventSinkHelpers = new ArrayList();
        }

        public event _ISTCStreamEvents_ReadReadyEventHandler ReadReady
        {
            add
            {
                Monitor.Enter(this);
                try
                {
                    if (m_ConnectionPoint == null)
                    {
                        Init();
                    }
                    _ISTCStreamEvents_SinkHelper sinkHelper = new _ISTCStreamEvents_SinkHelper();
                    int tmpCookie;
                    m_ConnectionPoint.Advise(sinkHelper, out tmpCookie);
                    sinkHelper.m_dwCookie = tmpCookie;
                    sinkHelper.m_ReadReadyDelegate = value;
                    m_aEventSinkHelpers.Add(sinkHelper);
                }
                finally
                {
                    Monitor.Exit(this);
                }
            }
            remove
            {
                Monitor.Enter(this);
                try
                {
                    if (m_aEventSinkHelpers != null)
                    {
                        int count = m_aEventSinkHelpers.Count;
                        for (int index = 0; index < count; index++)
                        {
                            _ISTCStreamEvents_SinkHelper sinkHelper = (_ISTCStreamEvents_SinkHelper)m_aEventSinkHelpers[index];
                            if ((sinkHelper.m_ReadReadyDelegate != null) && sinkHelper.m_ReadReadyDelegate.Equals(value))
                            {
                                m_aEventSinkHelpers.RemoveAt(index);
                                m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                                if (count == 1)
                                {
                                    Marshal.ReleaseComObject(m_ConnectionPoint);
                                    m_ConnectionPoint = null;
                                    m_aEventSinkHelpers = null;
                                }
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
        }

        public event _ISTCStreamEvents_WriteReadyEventHandler WriteReady
        {
            add
            {
                Monitor.Enter(this);
                try
                {
                    if (m_ConnectionPoint == null)
                    {
                        Init();
                    }
                    _ISTCStreamEvents_SinkHelper sinkHelper = new _ISTCStreamEvents_SinkHelper();
                    int tmpCookie;
                    m_ConnectionPoint.Advise(sinkHelper, out tmpCookie);
                    sinkHelper.m_dwCookie = tmpCookie;
                    sinkHelper.m_WriteReadyDelegate = value;
                    m_aEventSinkHelpers.Add(sinkHelper);
                }
                finally
                {
                    Monitor.Exit(this);
                }
            }
            remove
            {
                Monitor.Enter(this);
                try
                {
                    if (m_aEventSinkHelpers != null)
                    {
                        int count = m_aEventSinkHelpers.Count;
                        for (int index = 0; index < count; index++)
                        {
                            _ISTCStreamEvents_SinkHelper sinkHelper = (_ISTCStreamEvents_SinkHelper)m_aEventSinkHelpers[index];
                            if ((sinkHelper.m_WriteReadyDelegate != null) && sinkHelper.m_WriteReadyDelegate.Equals(value))
                            {
                                m_aEventSinkHelpers.RemoveAt(index);
                                m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                                if (count == 1)
                                {
                                    Marshal.ReleaseComObject(m_ConnectionPoint);
                                    m_ConnectionPoint = null;
                                    m_aEventSinkHelpers = null;
                                }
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
        }

        public event _ISTCStreamEvents_ClosedEventHandler Closed
        {
            add
            {
                Monitor.Enter(this);
                try
                {
                    if (m_ConnectionPoint == null)
                    {
                        Init();
                    }
                    _ISTCStreamEvents_SinkHelper sinkHelper = new _ISTCStreamEvents_SinkHelper();
                    int tmpCookie;
                    m_ConnectionPoint.Advise(sinkHelper, out tmpCookie);
                    sinkHelper.m_dwCookie = tmpCookie;
                    sinkHelper.m_ClosedDelegate = value;
                    m_aEventSinkHelpers.Add(sinkHelper);
                }
                finally
                {
                    Monitor.Exit(this);
                }
            }
            remove
            {
                Monitor.Enter(this);
                try
                {
                    if (m_aEventSinkHelpers != null)
                    {
                        int count = m_aEventSinkHelpers.Count;
                        for (int index = 0; index < count; index++)
                        {
                            _ISTCStreamEvents_SinkHelper sinkHelper = (_ISTCStreamEvents_SinkHelper)m_aEventSinkHelpers[index];
                            if ((sinkHelper.m_ClosedDelegate != null) && sinkHelper.m_ClosedDelegate.Equals(value))
                            {
                                m_aEventSinkHelpers.RemoveAt(index);
                                m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                                if (count == 1)
                                {
                                    Marshal.ReleaseComObject(m_ConnectionPoint);
                                    m_ConnectionPoint = null;
                                    m_aEventSinkHelpers = null;
                                }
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
        }

        public event _ISTCStreamEvents_StateChangeEventHandler StateChange
        {
            add
            {
                Monitor.Enter(this);
                try
                {
                    if (m_ConnectionPoint == null)
                    {
                        Init();
                    }
                    _ISTCStreamEvents_SinkHelper sinkHelper = new _ISTCStreamEvents_SinkHelper();
                    int tmpCookie;
                    m_ConnectionPoint.Advise(sinkHelper, out tmpCookie);
                    sinkHelper.m_dwCookie = tmpCookie;
                    sinkHelper.m_StateChangeDelegate = value;
                    m_aEventSinkHelpers.Add(sinkHelper);
                }
                finally
                {
                    Monitor.Exit(this);
                }
            }
            remove
            {
                Monitor.Enter(this);
                try
                {
                    if (m_aEventSinkHelpers != null)
                    {
                        int count = m_aEventSinkHelpers.Count;
                        for (int index = 0; index < count; index++)
                        {
                            _ISTCStreamEvents_SinkHelper sinkHelper = (_ISTCStreamEvents_SinkHelper)m_aEventSinkHelpers[index];
                            if ((sinkHelper.m_StateChangeDelegate != null) && sinkHelper.m_StateChangeDelegate.Equals(value))
                            {
                                m_aEventSinkHelpers.RemoveAt(index);
                                m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                                if (count == 1)
                                {
                                    Marshal.ReleaseComObject(m_ConnectionPoint);
                                    m_ConnectionPoint = null;
                                    m_aEventSinkHelpers = null;
                                }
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
        }

        public void Dispose()
        {
            Cleanup();
            GC.SuppressFinalize(this);
        }

        ~_ISTCStreamEvents_EventProvider()
        {
            Cleanup();
        }

        private void Cleanup()
        {
            // Unadvises every sink still connected and lets the connection point go.
            Monitor.Enter(this);
            try
            {
                if (m_ConnectionPoint != null)
                {
                    foreach (_ISTCStreamEvents_SinkHelper sinkHelper in m_aEventSinkHelpers)
                    {
                        m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                    }
                    Marshal.ReleaseComObject(m_ConnectionPoint);
                    m_ConnectionPoint = null;
                    m_aEventSinkHelpers = null;
                }
            }
            catch (Exception)
            {
            }
            finally
            {
                Monitor.Exit(this);
            }
        }
    }

    /// <summary>
    /// The add_/remove_ methods of the other part serve as the accessors of the event interface.
    /// </summary>
    internal sealed partial class _ISTCStreamQoSEvents_EventProvider
    {
        event _ISTCStreamQoSEvents_QualityExceptionEventHandler _ISTCStreamQoSEvents_Event.QualityException { add { add_QualityException(value); } remove { remove_QualityException(value); } }

        ~_ISTCStreamQoSEvents_EventProvider()
        {
            // Unadvises every sink still connected and lets the connection point go.
            Monitor.Enter(this);
            try
            {
                if (m_ConnectionPoint != null)
                {
                    foreach (_ISTCStreamQoSEvents_SinkHelper sinkHelper in m_aEventSinkHelpers)
                    {
                        m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                    }
                    Marshal.ReleaseComObject(m_ConnectionPoint);
                    m_ConnectionPoint = null;
                    m_aEventSinkHelpers = null;
                }
            }
            catch (Exception)
            {
            }
            finally
            {
                Monitor.Exit(this);
            }
        }
    }

    /// <summary>
    /// The add_/remove_ methods of the other part serve as the accessors of the event interface.
    /// </summary>
    internal sealed partial class _ISTCSubscriptionEvents_EventProvider
    {
        event _ISTCSubscriptionEvents_SubscriptionUpdateEventHandler _ISTCSubscriptionEvents_Event.SubscriptionUpdate { add { add_SubscriptionUpdate(value); } remove { remove_SubscriptionUpdate(value); } }

        ~_ISTCSubscriptionEvents_EventProvider()
        {
            // Unadvises every sink still connected and lets the connection point go.
            Monitor.Enter(this);
            try
            {
                if (m_ConnectionPoint != null)
                {
                    foreach (_ISTCSubscriptionEvents_SinkHelper sinkHelper in m_aEventSinkHelpers)
                    {
                        m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                    }
                    Marshal.ReleaseComObject(m_ConnectionPoint);
                    m_ConnectionPoint = null;
                    m_aEventSinkHelpers = null;
                }
            }
            catch (Exception)
            {
            }
            finally
            {
                Monitor.Exit(this);
            }
        }
    }

    [ComVisible(false)]
    internal sealed class _ISTCWiFiDirectInteropEvents_EventProvider : _ISTCWiFiDirectInteropEvents_Event, IDisposable
    {
        private IConnectionPointContainer m_ConnectionPointContainer;
        private ArrayList m_aEventSinkHelpers;
        private IConnectionPoint m_ConnectionPoint;

        public _ISTCWiFiDirectInteropEvents_EventProvider(object container)
        {
            m_ConnectionPointContainer = (IConnectionPointContainer)container;
        }

        private void Init()
        {
            IConnectionPoint tmpConnectionPoint = null;
            Guid tmpIID = typeof(_ISTCWiFiDirectInteropEvents).GUID;
            m_ConnectionPointContainer.FindConnectionPoint(ref tmpIID, out tmpConnectionPoint);
            m_ConnectionPoint = tmpConnectionPoint;
            m_aEventSinkHelpers = new ArrayList();
        }

        public event _ISTCWiFiDirectInteropEvents_ConnectionRetentionChangedEventHandler ConnectionRetentionChanged
        {
            add
            {
                Monitor.Enter(this);
                try
                {
                    if (m_ConnectionPoint == null)
                    {
                        Init();
                    }
                    _ISTCWiFiDirectInteropEvents_SinkHelper sinkHelper = new _ISTCWiFiDirectInteropEvents_SinkHelper();
                    int tmpCookie;
                    m_ConnectionPoint.Advise(sinkHelper, out tmpCookie);
                    sinkHelper.m_dwCookie = tmpCookie;
                    sinkHelper.m_ConnectionRetentionChangedDelegate = value;
                    m_aEventSinkHelpers.Add(sinkHelper);
                }
                finally
                {
                    Monitor.Exit(this);
                }
            }
            remove
            {
                Monitor.Enter(this);
                try
                {
                    if (m_aEventSinkHelpers != null)
                    {
                        int count = m_aEventSinkHelpers.Count;
                        for (int index = 0; index < count; index++)
                        {
                            _ISTCWiFiDirectInteropEvents_SinkHelper sinkHelper = (_ISTCWiFiDirectInteropEvents_SinkHelper)m_aEventSinkHelpers[index];
                            if ((sinkHelper.m_ConnectionRetentionChangedDelegate != null) && sinkHelper.m_ConnectionRetentionChangedDelegate.Equals(value))
                            {
                                m_aEventSinkHelpers.RemoveAt(index);
                                m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                                if (count == 1)
                                {
                                    Marshal.ReleaseComObject(m_ConnectionPoint);
                                    m_ConnectionPoint = null;
                                    m_aEventSinkHelpers = null;
                                }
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
        }

        public event _ISTCWiFiDirectInteropEvents_QueryConnectionProcessingCompleteEventHandler QueryConnectionProcessingComplete
        {
            add
            {
                Monitor.Enter(this);
                try
                {
                    if (m_ConnectionPoint == null)
                    {
                        Init();
                    }
                    _ISTCWiFiDirectInteropEvents_SinkHelper sinkHelper = new _ISTCWiFiDirectInteropEvents_SinkHelper();
                    int tmpCookie;
                    m_ConnectionPoint.Advise(sinkHelper, out tmpCookie);
                    sinkHelper.m_dwCookie = tmpCookie;
                    sinkHelper.m_QueryConnectionProcessingCompleteDelegate = value;
                    m_aEventSinkHelpers.Add(sinkHelper);
                }
                finally
                {
                    Monitor.Exit(this);
                }
            }
            remove
            {
                Monitor.Enter(this);
                try
                {
                    if (m_aEventSinkHelpers != null)
                    {
                        int count = m_aEventSinkHelpers.Count;
                        for (int index = 0; index < count; index++)
                        {
                            _ISTCWiFiDirectInteropEvents_SinkHelper sinkHelper = (_ISTCWiFiDirectInteropEvents_SinkHelper)m_aEventSinkHelpers[index];
                            if ((sinkHelper.m_QueryConnectionProcessingCompleteDelegate != null) && sinkHelper.m_QueryConnectionProcessingCompleteDelegate.Equals(value))
                            {
                                m_aEventSinkHelpers.RemoveAt(index);
                                m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                                if (count == 1)
                                {
                                    Marshal.ReleaseComObject(m_ConnectionPoint);
                                    m_ConnectionPoint = null;
                                    m_aEventSinkHelpers = null;
                                }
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
        }

        public void Dispose()
        {
            Cleanup();
            GC.SuppressFinalize(this);
        }

        ~_ISTCWiFiDirectInteropEvents_EventProvider()
        {
            Cleanup();
        }

        private void Cleanup()
        {
            // Unadvises every sink still connected and lets the connection point go.
            Monitor.Enter(this);
            try
            {
                if (m_ConnectionPoint != null)
                {
                    foreach (_ISTCWiFiDirectInteropEvents_SinkHelper sinkHelper in m_aEventSinkHelpers)
                    {
                        m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                    }
                    Marshal.ReleaseComObject(m_ConnectionPoint);
                    m_ConnectionPoint = null;
                    m_aEventSinkHelpers = null;
                }
            }
            catch (Exception)
            {
            }
            finally
            {
                Monitor.Exit(this);
            }
        }
    }

    /// <summary>
    /// The add_/remove_ methods of the other part serve as the accessors of the event interface.
    /// </summary>
    internal sealed partial class _IServiceMonitorEvents_EventProvider
    {
        event _IServiceMonitorEvents_PropertyUpdatedEventHandler _IServiceMonitorEvents_Event.PropertyUpdated { add { add_PropertyUpdated(value); } remove { remove_PropertyUpdated(value); } }
        event _IServiceMonitorEvents_EntityUpdatedEventHandler _IServiceMonitorEvents_Event.EntityUpdated { add { add_EntityUpdated(value); } remove { remove_EntityUpdated(value); } }
        event _IServiceMonitorEvents_ConsoleOutputEventHandler _IServiceMonitorEvents_Event.ConsoleOutput { add { add_ConsoleOutput(value); } remove { remove_ConsoleOutput(value); } }

        ~_IServiceMonitorEvents_EventProvider()
        {
            // Unadvises every sink still connected and lets the connection point go.
            Monitor.Enter(this);
            try
            {
                if (m_ConnectionPoint != null)
                {
                    foreach (_IServiceMonitorEvents_SinkHelper sinkHelper in m_aEventSinkHelpers)
                    {
                        m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                    }
                    Marshal.ReleaseComObject(m_ConnectionPoint);
                    m_ConnectionPoint = null;
                    m_aEventSinkHelpers = null;
                }
            }
            catch (Exception)
            {
            }
            finally
            {
                Monitor.Exit(this);
            }
        }
    }
}
