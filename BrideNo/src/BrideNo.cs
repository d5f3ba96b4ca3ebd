/*
 * Declares managed wrappers for a set of COM classes, their dispatch event interfaces, callback
 * delegates and the enum types their methods take or return. Each class is a ComImport shell whose
 * extern InternalCall members have no managed body: the runtime forwards every call to the COM
 * object behind the class Guid. Events are wired to the source interface named in each
 * ComSourceInterfaces attribute. Several methods return a uint that a later method takes under a
 * matching parameter name, such as update transactions, subscriptions and retention requests.
 * Strings cross as BSTR and object parameters as VARIANT.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace BrideNo
{
    /// <summary>
    /// Dispatch-only sink: callbacks arrive through IDispatch::Invoke by DispId, so an implementer
    /// must keep Updated at 1 and Removed at 2. dataBlob and extendedProperties arrive as
    /// VARIANT-marshalled objects whose runtime type the receiver has to check.
    /// </summary>
    [ComImport()]
    [Guid("962FA5BC-DB04-4C19-AE11-A42047E14512")]
    [TypeLibType(TypeLibTypeFlags.FDispatchable)]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface _ISTCAdvertisementEvents
    {
        // Methods
        [DispId(1)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void Updated([In] uint recordID, [In, MarshalAs(UnmanagedType.BStr)] string type, [In, MarshalAs(UnmanagedType.Struct)] object dataBlob, [In, MarshalAs(UnmanagedType.Struct)] object extendedProperties);
        /// <summary>
        /// Carries only the record ID with no payload, so a receiver must already hold whatever it
        /// associates with that ID.
        /// </summary>
        [DispId(2)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void Removed([In] uint recordID);
    }

    /// <summary>
    /// ClassInterfaceType.None means no class interface is generated, so callers reach these
    /// members through the implemented interfaces. The ComSourceInterfaces string is a
    /// null-separated list ended by a double null, here naming one event source.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    [ComSourceInterfaces("BrideNo._ISTCDiscoveryEvents\0\0")]
    [Guid("A700D9B8-A732-4999-ADAA-8ED408AB8792")]
    [ComImport()]
    [TypeLibType(TypeLibTypeFlags.FCanCreate)]
    public class STCSessionsClass : ISTCSessions, STCSessions, _ISTCDiscoveryEvents_Event, IObjectSafety
    {
        // Methods
        [DispId(1)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void RefreshSessions();
        /// <summary>
        /// IObjectSafety member: for the interface chosen by riid, it reports through two out
        /// values which safety option bits the object supports and which are currently enabled.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void GetInterfaceSafetyOptions([In] ref Guid riid, out uint pdwSupportedOptions, out uint pdwEnabledOptions);
        /// <summary>
        /// Only bits present in dwOptionSetMask are changed, each taking its value from
        /// dwEnabledOptions; bits outside the mask keep their current state.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void SetInterfaceSafetyOptions([In] ref Guid riid, [In] uint dwOptionSetMask, [In] uint dwEnabledOptions);
        [DispId(6)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void Dummy([In] UpdateFilter_t reserved);
        /// <summary>
        /// The session is identified by a GUID in text form, marshalled as a BSTR rather than a
        /// System.Guid. The result is a UserAccess_t whose bits can be tested one by one.
        /// </summary>
        [DispId(4)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern UserAccess_t GetUserAccess([In, MarshalAs(UnmanagedType.BStr)] string remoteSessionGUID);
        /// <summary>
        /// The record comes back as XML text through the out parameter, not as a return value.
        /// filterMask is a raw uint, so UpdateFilter_t values need a cast; UserName |
        /// UserFriendlyName gives 6. extendedPropertyList is marked Optional and may be left off by
        /// C# callers.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(3)]
        public virtual extern void GetSessionRecord([In, MarshalAs(UnmanagedType.BStr)] string sessionGUID, [In] uint filterMask, [MarshalAs(UnmanagedType.BStr)] out string sessionRecordXML, [Optional, In, MarshalAs(UnmanagedType.Struct)] object extendedPropertyList);
        /// <summary>
        /// Takes the same kind of uint filterMask as GetSessionRecord, together with one extended
        /// property name passed as a BSTR.
        /// </summary>
        [DispId(2)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void SetSessionUpdateFilter([In] bool includeProperty, [In] uint filterMask, [In, MarshalAs(UnmanagedType.BStr)] string extendedPropertyName);
        /// <summary>
        /// The access mask is a UserAccess_t. Other is 0, so a mask of Other carries no bits.
        /// </summary>
        [DispId(5)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void SetUserAccess([In, MarshalAs(UnmanagedType.BStr)] string remoteSessionGUID, [In] bool setMask, [In] UserAccess_t userAccessMask);

        // Events
        [method: MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern event _ISTCDiscoveryEvents_SessionUpdateEventHandler SessionUpdate;
    }

    /// <summary>
    /// Exposes only the IObjectSafety pair and one event, so callers learn about stream quality
    /// solely through QualityException. Unlike the neighbouring classes, it carries no FCanCreate
    /// type-library flag.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    [ComSourceInterfaces("BrideNo._ISTCStreamQoSEvents\0\0")]
    [ComImport()]
    [Guid("2375BB71-6A2D-4BE7-BED7-4B7F39D599FC")]
    public class STCStreamQoSClass : ISTCStreamQoS, STCStreamQoS, _ISTCStreamQoSEvents_Event, IObjectSafety
    {
        // Methods
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void GetInterfaceSafetyOptions([In] ref Guid riid, out uint pdwSupportedOptions, out uint pdwEnabledOptions);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void SetInterfaceSafetyOptions([In] ref Guid riid, [In] uint dwOptionSetMask, [In] uint dwEnabledOptions);

        // Events
        [method: MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern event _ISTCStreamQoSEvents_QualityExceptionEventHandler QualityException;
    }

    /// <summary>
    /// Creatable stream class whose extern members forward to the COM object. The operation mode is
    /// chosen with a StreamMode_t through SetOperationMode, which reports back a uint.
    /// </summary>
    [Guid("4B0C5740-E8A4-404C-AF15-B65BEA551EA9")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComSourceInterfaces("BrideNo._ISTCStreamEvents\0\0")]
    [TypeLibType(TypeLibTypeFlags.FCanCreate)]
    [ComImport()]
    public class STCStreamClass : ISTCStream, STCStream, _ISTCStreamEvents_Event, IObjectSafety
    {
        // Methods
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(6)]
        public virtual extern uint SetOperationMode([In] StreamMode_t mode);
        /// <summary>
        /// The identifier comes back as a VARIANT-marshalled object, so the caller has to check its
        /// runtime type before use.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(8)]
        [return: MarshalAs(UnmanagedType.Struct)]
        public virtual extern object GetRemoteInstanceID();
        /// <summary>
        /// The requested interface is chosen by riid, and the object returns through the out
        /// parameter marshalled as IDispatch.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(7)]
        public virtual extern void GetStreamController([In] ref Guid riid, [MarshalAs(UnmanagedType.IDispatch)] out object ppvOut);
        /// <summary>
        /// size is an unsigned count. The data returns as a VARIANT-marshalled object rather than a
        /// typed array, so the caller must check its actual type and length.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1)]
        [return: MarshalAs(UnmanagedType.Struct)]
        public virtual extern object Read([In] uint size);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void GetInterfaceSafetyOptions([In] ref Guid riid, out uint pdwSupportedOptions, out uint pdwEnabledOptions);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void SetInterfaceSafetyOptions([In] ref Guid riid, [In] uint dwOptionSetMask, [In] uint dwEnabledOptions);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(5)]
        public virtual extern uint CloseSocket();
        /// <summary>
        /// buffer goes in as a VARIANT. The number of bytes accepted comes back through
        /// bytesWritten instead of a return value, so callers read that out value to learn how much
        /// was taken.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(2)]
        public virtual extern void Write([In, MarshalAs(UnmanagedType.Struct)] object buffer, out uint bytesWritten);
        [DispId(3)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void Close([In] bool graceful);
        /// <summary>
        /// The result is a ushort, so it always lies between 0 and 65535.
        /// </summary>
        [DispId(4)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern ushort OpenSocket();

        // Events
        [method: MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern event _ISTCStreamEvents_ReadReadyEventHandler ReadReady;
        /// <summary>
        /// Each event's add and remove accessors are extern. Attaching a handler is therefore
        /// carried out by the runtime's COM event support against the source interface named on the
        /// class.
        /// </summary>
        [method: MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern event _ISTCStreamEvents_WriteReadyEventHandler WriteReady;
        [method: MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern event _ISTCStreamEvents_ClosedEventHandler Closed;
        [method: MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern event _ISTCStreamEvents_StateChangeEventHandler StateChange;
    }

    [TypeLibType(TypeLibTypeFlags.FCanCreate)]
    [Guid("398DBCE6-453D-4815-BE51-A9A1C92D1489")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComSourceInterfaces("BrideNo._IServiceMonitorEvents\0\0")]
    [ComImport()]
    public class ServiceMonitorClass : IServiceMonitor, ServiceMonitor, _IServiceMonitorEvents_Event, IObjectSafety
    {
        // Methods
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        [DispId(2)]
        public virtual extern ServiceEntity FindChild([In, MarshalAs(UnmanagedType.Interface)] ServiceEntity @base, [In, MarshalAs(UnmanagedType.BStr)] string path);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void GetInterfaceSafetyOptions([In] ref Guid riid, out uint pdwSupportedOptions, out uint pdwEnabledOptions);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void SetInterfaceSafetyOptions([In] ref Guid riid, [In] uint dwOptionSetMask, [In] uint dwEnabledOptions);
        /// <summary>
        /// Severity is set and read back as LogSeverity_t through SetLogSeverity and
        /// GetLogSeverity. EnableLog and IsLogEnabled form the matching pair for the on/off switch.
        /// </summary>
        [DispId(6)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void SetLogSeverity([In] LogSeverity_t logSeverity);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(10)]
        public virtual extern void EnableLog([In] bool enabled);
        /// <summary>
        /// The logging classes travel as a single BSTR string, the same form SetLoggingClasses
        /// takes.
        /// </summary>
        [DispId(7)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string GetLoggingClasses();
        [DispId(9)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern bool IsLogEnabled();
        /// <summary>
        /// BeginUpdate returns a uint, and EndUpdate takes a uint transactionID plus a commit flag.
        /// ServiceEntityClass.SetProperty also takes a transactionID of the same type.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(3)]
        public virtual extern uint BeginUpdate();
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(5)]
        public virtual extern LogSeverity_t GetLogSeverity();
        [DispId(8)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void SetLoggingClasses([In, MarshalAs(UnmanagedType.BStr)] string classes);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(11)]
        public virtual extern void WriteConsole([In, MarshalAs(UnmanagedType.BStr)] string consoleLine);
        /// <summary>
        /// serviceCookie is a signed int, unlike the uint identifiers used by the other methods
        /// here.
        /// </summary>
        [DispId(12)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void WriteService([In, MarshalAs(UnmanagedType.BStr)] string serviceName, [In] int serviceCookie, [In, MarshalAs(UnmanagedType.BStr)] string command);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(4)]
        public virtual extern void EndUpdate([In] uint transactionID, [In] bool commitChanges);

        // Events
        [method: MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern event _IServiceMonitorEvents_PropertyUpdatedEventHandler PropertyUpdated;
        /// <summary>
        /// Like PropertyUpdated, this event is attached through extern accessors against the
        /// _IServiceMonitorEvents source interface.
        /// </summary>
        [method: MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern event _IServiceMonitorEvents_EntityUpdatedEventHandler EntityUpdated;
        [method: MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern event _IServiceMonitorEvents_ConsoleOutputEventHandler ConsoleOutput;
    }

    /// <summary>
    /// RequestConnectionRetention hands back a uint requestHandle through its out parameter, and
    /// AbandonConnectionRetention takes a uint requestHandle. QueryServerConnectionProcessing
    /// likewise returns a queryHandle, alongside the QueryConnectionProcessingComplete event.
    /// </summary>
    [Guid("FAEC23FB-7217-48F9-8C52-ABE42680228A")]
    [ComSourceInterfaces("BrideNo._ISTCWiFiDirectInteropEvents\0\0")]
    [ClassInterface(ClassInterfaceType.None)]
    [TypeLibType(TypeLibTypeFlags.FCanCreate)]
    [ComImport()]
    public class STCWiFiDirectInteropClass : ISTCWiFiDirectInterop, STCWiFiDirectInterop, _ISTCWiFiDirectInteropEvents_Event, IObjectSafety
    {
        // Methods
        [DispId(2)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void AbandonConnectionRetention([In] uint requestHandle);
        /// <summary>
        /// Reads the same bool that SetWiFiDirectSubsystemDisabled writes.
        /// </summary>
        [DispId(4)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern bool GetWiFiDirectSubsystemDisabled();
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void GetInterfaceSafetyOptions([In] ref Guid riid, out uint pdwSupportedOptions, out uint pdwEnabledOptions);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void SetInterfaceSafetyOptions([In] ref Guid riid, [In] uint dwOptionSetMask, [In] uint dwEnabledOptions);
        /// <summary>
        /// The MAC address is passed as BSTR text, and queryTimeout is unsigned. The handle returns
        /// by out parameter rather than as the method result.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(3)]
        public virtual extern void QueryServerConnectionProcessing([In, MarshalAs(UnmanagedType.BStr)] string remoteMAC, [In] uint queryTimeout, [In] ConnectTimeoutAction_t action, out uint queryHandle);
        [DispId(5)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void SetWiFiDirectSubsystemDisabled([In] bool disabled);
        [DispId(1)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void RequestConnectionRetention([In, MarshalAs(UnmanagedType.BStr)] string localMAC, [In, MarshalAs(UnmanagedType.BStr)] string remoteMAC, [In] RetentionCause_t cause, out uint requestHandle);

        // Events
        [method: MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern event _ISTCWiFiDirectInteropEvents_ConnectionRetentionChangedEventHandler ConnectionRetentionChanged;
        [method: MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern event _ISTCWiFiDirectInteropEvents_QueryConnectionProcessingCompleteEventHandler QueryConnectionProcessingComplete;
    }

    /// <summary>
    /// Members without explicit values start at 0 and count up, so ChildAdded is 0 and ChildRemoved
    /// is 1.
    /// </summary>
    public enum ServiceAction_t
    {
        ChildAdded,
        ChildRemoved
    }

    /// <summary>
    /// Unavailable is 0, which is also the value of an uninitialized field of this type; Available
    /// is 2.
    /// </summary>
    public enum ServiceState_t
    {
        Unavailable,
        UnableToIdentifyUser,
        Available
    }

    /// <summary>
    /// SSServiceOnline is 0 and therefore the default value; the remaining members run from 1 to 4.
    /// </summary>
    public enum ServiceStatus_t
    {
        SSServiceOnline,
        SSNetworkNotAvailable,
        SSServerNotAvailable,
        SSNotAuthorized,
        SSServiceNotAvailable
    }

    /// <summary>
    /// AsynchronousMode is 0 and SocketMode is 1. SetOperationMode on STCStreamClass takes this
    /// type.
    /// </summary>
    public enum StreamMode_t
    {
        AsynchronousMode,
        SocketMode
    }

    /// <summary>
    /// 20 is decimal and equals 0x14, so the UnableToMeet values run 0x11 through 0x14. Their low
    /// four bits match the Resume values 1 through 4; for example, 0x12 &amp; 0xF = 2. No member is
    /// 0, so a default value names no member.
    /// </summary>
    public enum StreamQoSException_t
    {
        ResumeThroughput = 1,
        ResumeLatency = 2,
        ResumeIsochronousRate = 3,
        ResumeReliability = 4,
        UnableToMeetThroughput = 0x11,
        UnableToMeetLatency = 0x12,
        UnableToMeetIsochronousRate = 0x13,
        UnableToMeetReliability = 20,
        TransientThroughputThreshold = 0x21,
        TransientLatencyThreshold = 0x22,
        StreamOvershotPeak = 0x43
    }

    /// <summary>
    /// Values count up from 0, so CheckApplicationPresent is 2.
    /// </summary>
    public enum StreamState_t
    {
        TransportResumed,
        TransportSuspended,
        CheckApplicationPresent
    }

    /// <summary>
    /// Values are not consecutive: None is 0, Established is 1, Suspended is 0x10 and
    /// QuoteExhausted is 0x20.
    /// </summary>
    public enum StreamStates_t
    {
        None,
        Established,
        Suspended = 0x10,
        QuoteExhausted = 0x20
    }

    /// <summary>
    /// Members are distinct powers of two and can be combined with |. SOSynchronize | SOPublish
    /// gives 5, which has no name, and because the enum has no Flags attribute, ToString prints
    /// such a value as the number.
    /// </summary>
    public enum SubscriptionOptions_t
    {
        SOSynchronize = 1,
        SOPersist = 2,
        SOPublish = 4,
        SOPublic = 8
    }

    /// <summary>
    /// Values count up from 0, so SRSubscriptionChanged is 0 and SRSTCNotInitialized is 10.
    /// </summary>
    public enum SubscriptionResult_t
    {
        SRSubscriptionChanged,
        SRSubscriptionNotFound,
        SRSubscriptionDenied,
        SRPublicationExists,
        SRPublicationNotFound,
        SRPublicationReferenceNotFound,
        SRServiceNotAvailable,
        SRNetworkNotAvailable,
        SRFailed,
        SRSubscriptionExists,
        SRSTCNotInitialized
    }

    /// <summary>
    /// Values run from 0 for AddSupportHighestPreference to 3 for ClearAllSupport.
    /// </summary>
    public enum SupportUpdateOperation_t
    {
        AddSupportHighestPreference,
        AddSupportLowestPreference,
        RemoveSupport,
        ClearAllSupport
    }

    /// <summary>
    /// All is 0x7fffffff, which equals int.MaxValue and sets every bit from 0x1 up to 0x40000000.
    /// That covers every single-bit member here, up to SessionIncludeRange at 0x10000. The other
    /// members are single bits that combine with |, though the enum carries no Flags attribute.
    /// </summary>
    public enum UpdateFilter_t
    {
        All = 0x7fffffff,
        userGUID = 1,
        UserName = 2,
        UserFriendlyName = 4,
        UserDescription = 8,
        UserSmallAvatar = 0x10,
        UserFullAvatar = 0x20,
        UserGadgets = 0x40,
        SessionIncludeDiscoverySources = 0x80,
        SessionIncludeIdentityIssuer = 0x100,
        SessionIncludeSecurityCode = 0x200,
        SessionIncludeBanned = 0x400,
        SessionExcludeFriend = 0x800,
        ExtendedPropertyByName = 0x1000,
        SessionIncludeKnown = 0x2000,
        GadgetIncludeManifest = 0x4000,
        UserDevice = 0x8000,
        SessionIncludeRange = 0x10000
    }

    /// <summary>
    /// Other is 0 and the rest are single bits, so Known | Friended is 3 and Other means no bit
    /// set.
    /// </summary>
    public enum UserAccess_t
    {
        Other,
        Known = 1,
        Friended = 2,
        Banned = 4
    }

    /// <summary>
    /// Values run from 0 for UserFullName to 3 for UserMachineName.
    /// </summary>
    public enum UserNameType_t
    {
        UserFullName,
        UserNickName,
        UserPriorName,
        UserMachineName
    }

    /// <summary>
    /// The two delegates mirror the Removed and Updated callbacks of _ISTCAdvertisementEvents
    /// parameter for parameter. ComVisible(false) keeps them out of what is exported to COM.
    /// </summary>
    [ComVisible(false)]
    public delegate void _ISTCAdvertisementEvents_RemovedEventHandler([In] uint recordID);

    [ComVisible(false)]
    public delegate void _ISTCAdvertisementEvents_UpdatedEventHandler([In] uint recordID, [In, MarshalAs(UnmanagedType.BStr)] string type, [In, MarshalAs(UnmanagedType.Struct)] object dataBlob, [In, MarshalAs(UnmanagedType.Struct)] object extendedProperties);

    /// <summary>
    /// Handler shape for the AgentLoggingUpdate callback below; the record arrives as XML text in a
    /// BSTR.
    /// </summary>
    [ComVisible(false)]
    public delegate void _ISTCAgentEvents_AgentLoggingUpdateEventHandler([In, MarshalAs(UnmanagedType.BStr)] string sessionRecordXML);

    /// <summary>
    /// Dispatch-only sink with a single callback at DispId 1, so an implementer must keep that
    /// DispId.
    /// </summary>
    [Guid("7E684FE1-A4CE-490A-9DF5-9D08B48097DA"), TypeLibType(TypeLibTypeFlags.FDispatchable), InterfaceType(ComInterfaceType.InterfaceIsIDispatch), ComImport()]
    public interface _ISTCAgentEvents
    {
        // Methods
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1)]
        void AgentLoggingUpdate([In, MarshalAs(UnmanagedType.BStr)] string sessionRecordXML);
    }

    /// <summary>
    /// Creatable entity class with no ComSourceInterfaces attribute, so it declares no events.
    /// Values are read and written through GetProperty and SetProperty as VARIANT-marshalled
    /// objects.
    /// </summary>
    [ComImport(), TypeLibType(TypeLibTypeFlags.FCanCreate), Guid("A0610901-1E97-44CA-8503-76ECB67C3FE5"), ClassInterface(ClassInterfaceType.None)]
    public class ServiceEntityClass : IServiceEntity, ServiceEntity, IObjectSafety
    {
        // Methods
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void GetInterfaceSafetyOptions([In] ref Guid riid, out uint pdwSupportedOptions, out uint pdwEnabledOptions);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void SetInterfaceSafetyOptions([In] ref Guid riid, [In] uint dwOptionSetMask, [In] uint dwEnabledOptions);
        [return: MarshalAs(UnmanagedType.Struct)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(6)]
        public virtual extern object GetProperty([In, MarshalAs(UnmanagedType.BStr)] string prop);
        /// <summary>
        /// transactionID is the same uint type that ServiceMonitorClass.BeginUpdate returns and
        /// EndUpdate takes.
        /// </summary>
        [DispId(7)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void SetProperty([In, MarshalAs(UnmanagedType.BStr)] string prop, [In, MarshalAs(UnmanagedType.Struct)] object value, [In] uint transactionID);
        /// <summary>
        /// Returns another ServiceEntity marshalled as an interface pointer, just as FindChild on
        /// ServiceMonitorClass does.
        /// </summary>
        [DispId(5)]
        [return: MarshalAs(UnmanagedType.Interface)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern ServiceEntity GetChild([In, MarshalAs(UnmanagedType.BStr)] string path);
        [DispId(10)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void UnsubscribeProperty([In] uint subscriptionID);
        /// <summary>
        /// SubscribeProperty returns a uint that UnsubscribeProperty takes as subscriptionID.
        /// Subscribe and Unsubscribe form the same pairing without a property name.
        /// </summary>
        [DispId(9)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern uint SubscribeProperty([In, MarshalAs(UnmanagedType.BStr)] string propName, [In] PropertyNameInterpretation_t interpretation);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(4)]
        public virtual extern void Unsubscribe([In] uint subscriptionID);
        /// <summary>
        /// parameters is a single VARIANT-marshalled object, so any arguments to the verb travel in
        /// that one value.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(8)]
        public virtual extern void InvokeVerb([In, MarshalAs(UnmanagedType.BStr)] string verb, [In, MarshalAs(UnmanagedType.Struct)] object parameters);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(3)]
        public virtual extern uint Subscribe();
    }
}
