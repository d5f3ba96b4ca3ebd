/*
 * Declares COM interop types: enums with explicitly numbered members, dispatch-only event
 * interfaces that a COM component calls through IDispatch::Invoke, and delegate types whose
 * parameter lists mirror those event methods one-to-one. A managed sink implements an event
 * interface, and the component looks up each method by its DispId rather than by declaration
 * order. The Guid on each interface identifies which source interface a sink is connected for, so
 * changing it stops the sink from being found. No state is shared and no call order is imposed
 * here.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

#pragma warning disable 1591

namespace BrideNo
{

    // Definition of the enum BrideNo.__MIDL___MIDL_itf_STCServ_0000_0000_0001
    public enum __MIDL___MIDL_itf_STCServ_0000_0000_0001
    {
        /// <summary>
        /// Every value is written out, so reordering members keeps the numbers stable. StcFailed is
        /// 0, so default(T) and unset fields read as StcFailed. Any other integer, such as 0x12,
        /// can still be cast to this type and appear unnamed.
        /// </summary>
        StcFailed = 0x00000000,
        StcUserAuthenticationRequired = 0x00000001,
        StcUserReauthenticationRequired = 0x00000002,
        StcUserRegistrationRequired = 0x00000003,
        StcDeviceRegistrationRequired = 0x00000004,
        StcApplicationRegistrationRequired = 0x00000005,
        StcSessionCertificateRequired = 0x00000006,
        StcCloudServiceConnectionRequired = 0x00000007,
        StcProgressExistingCloudAuthorization = 0x00000008,
        StcProgressUserRegistration = 0x00000009,
        StcProgressDeviceRegistration = 0x0000000a,
        StcProgressApplicationRegistration = 0x0000000b,
        StcProgressCreateSessionCertificate = 0x0000000c,
        StcProgressAuthorizationCompleted = 0x0000000d,
        StcProgressApplicationRegistrationCompleted = 0x0000000e,
        StcErrorAuthorizationProcessExpired = 0x0000000f,
        StcInvalidApiId = 0x00000010,
        StcInvalidApiKey = 0x00000011,
    };

    // Definition of the enum BrideNo.__MIDL___MIDL_itf_STCServ_0000_0000_0002
    public enum __MIDL___MIDL_itf_STCServ_0000_0000_0002
    {
        /// <summary>
        /// SSServiceOnline holds 0, so a default-initialized value of this type reads as
        /// SSServiceOnline.
        /// </summary>
        SSServiceOnline = 0x00000000,
        SSNetworkNotAvailable = 0x00000001,
        SSServerNotAvailable = 0x00000002,
        SSNotAuthorized = 0x00000003,
        SSServiceNotAvailable = 0x00000004,
    };

    // Definition of the enum BrideNo.__MIDL___MIDL_itf_STCServ_0000_0000_0003
    public enum __MIDL___MIDL_itf_STCServ_0000_0000_0003
    {
        /// <summary>
        /// ByJabberID is 0 and therefore the default value of this type.
        /// </summary>
        ByJabberID = 0x00000000,
        ByJabberHash = 0x00000001,
        ByUserGUID = 0x00000002,
        BySessionGUID = 0x00000003,
        ByEMailAddress = 0x00000004,
    };

    // Definition of the enum BrideNo.__MIDL___MIDL_itf_STCServ_0000_0000_0004
    public enum __MIDL___MIDL_itf_STCServ_0000_0000_0004
    {
        /// <summary>
        /// Each member is a distinct bit, so members can be OR-ed together: SOSynchronize |
        /// SOPublish gives 0x5, which collides with no single member. No member is 0, so default(T)
        /// has no name.
        /// </summary>
        SOSynchronize = 0x00000001,
        SOPersist = 0x00000002,
        SOPublish = 0x00000004,
        SOPublic = 0x00000008,
    };

    // Definition of the enum BrideNo.__MIDL___MIDL_itf_STCServ_0000_0000_0005
    public enum __MIDL___MIDL_itf_STCServ_0000_0000_0005
    {
        /// <summary>
        /// Values run 0 through 0x0a without gaps; SRSubscriptionChanged is the default because it
        /// is 0.
        /// </summary>
        SRSubscriptionChanged = 0x00000000,
        SRSubscriptionNotFound = 0x00000001,
        SRSubscriptionDenied = 0x00000002,
        SRPublicationExists = 0x00000003,
        SRPublicationNotFound = 0x00000004,
        SRPublicationReferenceNotFound = 0x00000005,
        SRServiceNotAvailable = 0x00000006,
        SRNetworkNotAvailable = 0x00000007,
        SRFailed = 0x00000008,
        SRSubscriptionExists = 0x00000009,
        SRSTCNotInitialized = 0x0000000a,
    };

    // Interface BrideNo._ISTCStreamQoSEvents
    [ComImport, Guid("46718AEF-F518-4956-AD9E-E4C89EAB098D"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch), TypeLibType(TypeLibTypeFlags.FDispatchable)]
    public interface _ISTCStreamQoSEvents
    {
        /// <summary>
        /// InterfaceIsIDispatch makes this a dispatch-only source interface, so the component
        /// calls it through IDispatch::Invoke by DispId; renumbering a DispId breaks event delivery.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(1)]
        void QualityException([In] StreamQoSException_t exceptionType, [In, MarshalAs(UnmanagedType.Struct)] object parameters);
    }

    /// <summary>
    /// ComVisible(false) keeps this delegate out of what COM sees. Its parameters match
    /// ConnectionRetentionChanged (DispId 1) in order and type.
    /// </summary>
    [ComVisible(false)]
    public delegate void _ISTCWiFiDirectInteropEvents_ConnectionRetentionChangedEventHandler([In] uint requestHandle, [In] ConnectionRetentionStatus_t status);

    /// <summary>
    /// Takes no arguments, so a handler receives only the fact that the event fired.
    /// </summary>
    [ComVisible(false)]
    public delegate void _ISTCInviteAssistEvents_IsSingletonPresentEventHandler();

    /// <summary>
    /// Mirrors _ISTCStreamEvents.Closed (DispId 3).
    /// </summary>
    [ComVisible(false)]
    public delegate void _ISTCStreamEvents_ClosedEventHandler([In] CloseReason_t reason);

    /// <summary>
    /// Mirrors _ISTCStreamEvents.ReadReady (DispId 1).
    /// </summary>
    [ComVisible(false)]
    public delegate void _ISTCStreamEvents_ReadReadyEventHandler();

    /// <summary>
    /// Mirrors _ISTCStreamEvents.StateChange (DispId 4).
    /// </summary>
    [ComVisible(false)]
    public delegate void _ISTCStreamEvents_StateChangeEventHandler([In] StreamState_t state);

    /// <summary>
    /// Mirrors _ISTCStreamEvents.WriteReady (DispId 2).
    /// </summary>
    [ComVisible(false)]
    public delegate void _ISTCStreamEvents_WriteReadyEventHandler();

    // Interface BrideNo._ISTCWiFiDirectInteropEvents
    [ComImport, InterfaceType(ComInterfaceType.InterfaceIsIDispatch), Guid("00F2BB76-603E-448D-8FDC-D09AC5DD9960"), TypeLibType(TypeLibTypeFlags.FDispatchable)]
    public interface _ISTCWiFiDirectInteropEvents
    {
        /// <summary>
        /// Both arguments are [In] and the method returns void, so the sink cannot pass anything
        /// back to the caller.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(1)]
        void ConnectionRetentionChanged([In] uint requestHandle, [In] ConnectionRetentionStatus_t status);
        /// <summary>
        /// The queryHandle arrives as a uint by value and accompanies the
        /// ConnectionProcessingResult_t result.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(2)]
        void QueryConnectionProcessingComplete([In] uint queryHandle, [In] ConnectionProcessingResult_t result);
    }

    /// <summary>
    /// Mirrors QueryConnectionProcessingComplete (DispId 2) parameter for parameter.
    /// </summary>
    [ComVisible(false)]
    public delegate void _ISTCWiFiDirectInteropEvents_QueryConnectionProcessingCompleteEventHandler([In] uint queryHandle, [In] ConnectionProcessingResult_t result);

    // Interface BrideNo._ISTCInviteEvents
    [ComImport, InterfaceType(ComInterfaceType.InterfaceIsIDispatch), TypeLibType(TypeLibTypeFlags.FDispatchable), Guid("A359371B-C74B-4BE9-A999-E042BECE980A")]
    public interface _ISTCInviteEvents
    {
        /// <summary>
        /// remoteSessionGUID is marshaled from a BSTR into a managed string. The stream arrives as
        /// a COM interface pointer typed as STCStream.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(1)]
        void InviteComplete([In] uint inviteHandle, [In] InviteStatus_t status, [In, MarshalAs(UnmanagedType.BStr)] string remoteSessionGUID, [In, MarshalAs(UnmanagedType.Interface)] STCStream stream);
    }

    /// <summary>
    /// The priorState argument comes before newState, matching the order in StateChanged.
    /// </summary>
    [ComVisible(false)]
    public delegate void _ISTCServiceEvents_StateChangedEventHandler([In] ServiceState_t priorState, [In] ServiceState_t newState);

    // Interface BrideNo._ISTCServiceEvents
    [ComImport, Guid("9E0D2EB8-9805-4E43-A180-C05995CFBF97"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch), TypeLibType(TypeLibTypeFlags.FDispatchable)]
    public interface _ISTCServiceEvents
    {
        /// <summary>
        /// Handlers receive both the prior and the new state, so a transition can be judged without
        /// stored state.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(1)]
        void StateChanged([In] ServiceState_t priorState, [In] ServiceState_t newState);
        /// <summary>
        /// Both strings are marshaled from BSTRs. The stateXML argument is delivered as text, and
        /// this declaration does not parse it.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(2)]
        void Notify([In] EventType_t type, [In] LevelType_t level, [In, MarshalAs(UnmanagedType.BStr)] string subsystemIdentifier, [In, MarshalAs(UnmanagedType.BStr)] string stateXML);
    }

    // Interface BrideNo._ISTCStreamEvents
    [ComImport, TypeLibType(TypeLibTypeFlags.FDispatchable), InterfaceType(ComInterfaceType.InterfaceIsIDispatch), Guid("E35099C6-13D7-4A5C-8582-257F7FE2ADA9")]
    public interface _ISTCStreamEvents
    {
        /// <summary>
        /// Dispatch identifiers 1 to 4 map to ReadReady, WriteReady, Closed and StateChange in that
        /// order.
        /// </summary>
        [DispId(1), MethodImpl(MethodImplOptions.InternalCall)]
        void ReadReady();
        [DispId(2), MethodImpl(MethodImplOptions.InternalCall)]
        void WriteReady();
        [DispId(3), MethodImpl(MethodImplOptions.InternalCall)]
        void Closed([In] CloseReason_t reason);
        [DispId(4), MethodImpl(MethodImplOptions.InternalCall)]
        void StateChange([In] StreamState_t state);
    }

}
