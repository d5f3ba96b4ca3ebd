namespace BrideNo
{
    /// <summary>
    /// Receives cloud signaling callbacks from the COM source and forwards them to one .NET
    /// delegate; ClassInterfaceType.None exposes only the implemented event interface to COM.
    /// </summary>
    [System.Runtime.InteropServices.ClassInterfaceAttribute(System.Runtime.InteropServices.ClassInterfaceType.None)]
    [System.Runtime.InteropServices.TypeLibType(System.Runtime.InteropServices.TypeLibTypeFlags.FHidden)]
    public sealed class _ISTCCloudSignalingEvents_SinkHelper : BrideNo._ISTCCloudSignalingEvents
    {
        public BrideNo._ISTCCloudSignalingEvents_IncomingSignalEventEventHandler m_IncomingSignalEventDelegate;
        /// <summary>
        /// Connection cookie for this sink; it stays 0 until a connection is made, so 0 marks a
        /// sink that is not yet registered.
        /// </summary>
        public int m_dwCookie;
        public void IncomingSignalEvent(string source, string payload)
        {
            // With no handler attached the event is dropped silently rather than raising a
            // NullReferenceException back into the COM caller.
            if (m_IncomingSignalEventDelegate != null)
            {
                m_IncomingSignalEventDelegate(source, payload);
                return;
            }
        }

        /// <summary>
        /// Internal, so only code in this assembly can create sinks; each one starts unhooked with
        /// no cookie and no handler.
        /// </summary>
        internal _ISTCCloudSignalingEvents_SinkHelper()
        {
            m_dwCookie = 0;
            m_IncomingSignalEventDelegate = null;
        }
    }

    /// <summary>
    /// Receives Wi-Fi Direct callbacks and forwards each event to its own delegate, so either
    /// delegate may be null without affecting the other.
    /// </summary>
    [System.Runtime.InteropServices.ClassInterfaceAttribute(System.Runtime.InteropServices.ClassInterfaceType.None)]
    [System.Runtime.InteropServices.TypeLibType(System.Runtime.InteropServices.TypeLibTypeFlags.FHidden)]
    public sealed class _ISTCWiFiDirectInteropEvents_SinkHelper : BrideNo._ISTCWiFiDirectInteropEvents
    {
        public BrideNo._ISTCWiFiDirectInteropEvents_ConnectionRetentionChangedEventHandler m_ConnectionRetentionChangedDelegate;
        public BrideNo._ISTCWiFiDirectInteropEvents_QueryConnectionProcessingCompleteEventHandler m_QueryConnectionProcessingCompleteDelegate;
        /// <summary>
        /// Connection cookie for this sink; 0 means it is not yet registered with the event source.
        /// </summary>
        public int m_dwCookie;
        public void ConnectionRetentionChanged(uint connectionId, BrideNo.ConnectionRetentionStatus_t status)
        {
            // A null delegate means nobody subscribed to retention changes, so the call returns
            // without doing anything.
            if (m_ConnectionRetentionChangedDelegate != null)
            {
                m_ConnectionRetentionChangedDelegate(connectionId, status);
                return;
            }
        }

        public void QueryConnectionProcessingComplete(uint connectionId, BrideNo.ConnectionProcessingResult_t result)
        {
            // A null delegate means nobody subscribed to processing results, so the call returns
            // without doing anything.
            if (m_QueryConnectionProcessingCompleteDelegate != null)
            {
                m_QueryConnectionProcessingCompleteDelegate(connectionId, result);
                return;
            }
        }

        internal _ISTCWiFiDirectInteropEvents_SinkHelper()
        {
            m_dwCookie = 0;
            m_ConnectionRetentionChangedDelegate = null;
            m_QueryConnectionProcessingCompleteDelegate = null;
        }
    }

    /// <summary>
    /// Imported COM class; the extern InternalCall members are dispatched by the runtime to the COM
    /// object, not run as managed code.
    /// </summary>
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.ClassInterfaceAttribute(System.Runtime.InteropServices.ClassInterfaceType.None)]
    [System.Runtime.InteropServices.GuidAttribute("AA77F956-6DA8-420F-91A7-8B5C64CB121D")]
    public class AdvertisementRecordClass : BrideNo.IAdvertisementRecord, BrideNo.AdvertisementRecord, BrideNo.IObjectSafety
    {
        /// <summary>
        /// Reports, for the interface named by riid, which safety options are supported and which
        /// are currently enabled.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void GetInterfaceSafetyOptions([System.Runtime.InteropServices.InAttribute()] ref System.Guid riid, out uint pdwSupportedOptions, out uint pdwEnabledOptions);

        /// <summary>
        /// Only the bits set in dwOptionSetMask are changed, and each one takes its value from
        /// dwEnabledOptions.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void SetInterfaceSafetyOptions([System.Runtime.InteropServices.InAttribute()] ref System.Guid riid, [System.Runtime.InteropServices.InAttribute()] uint dwOptionSetMask, [System.Runtime.InteropServices.InAttribute()] uint dwEnabledOptions);
    }

    public enum CallbackAction_t
    {
        ForAnyInvitee = 0,
        ForAllInvitees = 1,
    }

    public enum CloseReason_t
    {
        ClosedGracefully = 0,
        ClosedAbandoned = 1,
    }

    public enum ConnectTimeoutAction_t
    {
        ProceedNormally = 0,
        TakeNoAction = 1,
    }

    /// <summary>
    /// Values are passed unchanged through QueryConnectionProcessingComplete, so the numbers must
    /// match the COM definition.
    /// </summary>
    public enum ConnectionProcessingResult_t
    {
        NotInterested = 0,
        Accepted = 1,
        Rejected = 2,
        ExpectedAndIgnored = 3,
        TimedOutNotSeen = 4,
        TimedOutWithoutDecision = 5,
    }

    /// <summary>
    /// Values are passed unchanged through ConnectionRetentionChanged; 0 is the pending state,
    /// before a final outcome is known.
    /// </summary>
    public enum ConnectionRetentionStatus_t
    {
        RetentionRequestPending = 0,
        ConnectionRetained = 1,
        RequestAbandoned = 2,
        RequestAbandonedLostConnection = 3,
    }

    public enum ContactType_t
    {
        ByJabberID = 0,
        ByJabberHash = 1,
        ByUserGUID = 2,
        BySessionGUID = 3,
        ByEMailAddress = 4,
    }

    public enum EventType_t
    {
        EnterState = 0,
        LeaveState = 1,
        SingleEvent = 2,
    }

    public enum ExAuthenticationState_t
    {
        ExAuthNoOp = 0,
        ExAuthExtendedParms = 1,
        ExAuthUserCloudAuthRequiredNow = 2,
        ExAuthUserCloudReauthRequiredNow = 3,
        ExtAuthGadgetRegisteredToInvisibleUser = 4,
    }

    public enum ExtendedConnectionResult_t
    {
        ConnectionSuccessful = 0,
        FailedNoSubsystems = 1,
        FailedNoRoutes = 2,
    }

    public enum FilterGuidType_t
    {
        FilterUndefined = 0,
        FilterEveryone = 1,
        FilterApplicationGuid = 2,
        FilterApplicationClass = 3,
        FilterUserGuid = 4,
    }

    public enum GadgetStartResponse_t
    {
        GadgetStarted = 0,
        GadgetNotFound = 1,
        GadgetStartTimedOut = 2,
    }

    /// <summary>
    /// The GUID fixes which COM interface this binds to; changing it breaks QueryInterface for
    /// object safety.
    /// </summary>
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.GuidAttribute("CB5BDC81-93C1-11CF-8F20-00805F2CD064")]
    [System.Runtime.InteropServices.InterfaceTypeAttribute(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
    public interface IObjectSafety
    {
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void GetInterfaceSafetyOptions([System.Runtime.InteropServices.InAttribute()] ref System.Guid riid, out uint pdwSupportedOptions, out uint pdwEnabledOptions);

        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void SetInterfaceSafetyOptions([System.Runtime.InteropServices.InAttribute()] ref System.Guid riid, [System.Runtime.InteropServices.InAttribute()] uint dwOptionSetMask, [System.Runtime.InteropServices.InAttribute()] uint dwEnabledOptions);
    }
}
