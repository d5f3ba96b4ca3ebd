/*
 * Declares how the events a COM server raises appear in managed code. There are three kinds of
 * declaration: dispatch source interfaces that the server calls by DispId, one delegate type per
 * event method, and hidden _Event interfaces. Each _Event interface ties a list of .NET events to
 * a source interface and to a provider type. Client code attaches handlers through events such as
 * STCRosterClass.ContactUpdate or STCServiceClass.Notify, and those events use the delegate types
 * declared here. Where a source method and its delegate are both declared here, they agree
 * parameter for parameter, including every In and MarshalAs attribute. None of these declarations
 * holds state; each one only fixes an identity, an argument order or a marshaling rule.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace BrideNo
{
    /// <summary>
    /// Source interfaces whose sinks the *_SinkHelper classes implement. They are dispatch-only, so
    /// the server calls each method by DispId; the DispIds follow the order of the sink's methods.
    /// </summary>
    [ComImport()]
    [Guid("285AB8A3-B7EA-4B31-8AF7-CA53620D935F")]
    [TypeLibType(TypeLibTypeFlags.FDispatchable)]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface _ISTCAuthenticationEvents
    {
        /// <summary>
        /// The server passes eight arguments in this order. requestTypes arrives as a SAFEARRAY and
        /// is turned into a managed PairingRequestType_t array; extendedData is a VARIANT whose
        /// managed type follows the VARIANT type sent. Every parameter is In, so changes a handler
        /// makes to the array are not copied back to the server.
        /// </summary>
        [DispId(1)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void PairingRequested([In] uint pairingHandle, [In, MarshalAs(UnmanagedType.BStr)] string remoteSessionGUID, [In, MarshalAs(UnmanagedType.BStr)] string remoteUserName, [In, MarshalAs(UnmanagedType.SafeArray)] PairingRequestType_t[] requestTypes, [In, MarshalAs(UnmanagedType.BStr)] string requestMessage, [In] int timeoutMS, [In, MarshalAs(UnmanagedType.BStr)] string localeID, [In, MarshalAs(UnmanagedType.Struct)] object extendedData);
        /// <summary>
        /// Its first three parameters (pairingHandle, remoteSessionGUID, remoteUserName) match
        /// those of PairingRequested, in the same types and positions. Only the DispId tells the
        /// two methods apart, so swapping DispId 1 and 2 would bind each call's arguments to the
        /// other method's parameter list.
        /// </summary>
        [DispId(2)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void PairingRequestComplete([In] uint pairingHandle, [In, MarshalAs(UnmanagedType.BStr)] string remoteSessionGUID, [In, MarshalAs(UnmanagedType.BStr)] string remoteUserName, [In] PairingResult_t result, [In, MarshalAs(UnmanagedType.Struct)] object extendedData);
        /// <summary>
        /// stateXML is a BSTR. Under default marshaling a null BSTR from the server becomes a null
        /// string, so a handler that parses the XML must allow for null.
        /// </summary>
        [DispId(3)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void ExAuthenticationStateNotify([In] ExAuthenticationState_t state, [In, MarshalAs(UnmanagedType.BStr)] string stateXML, [In, MarshalAs(UnmanagedType.Struct)] object extendedData);
        /// <summary>
        /// Takes no arguments, so a call with DispId 4 and zero parameters is the whole message.
        /// The same empty method is DispId 6 in _ISTCInviteAssistEvents; the two interfaces have
        /// different IIDs, so the two methods stay distinct.
        /// </summary>
        [DispId(4)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void IsSingletonPresent();
    }

    /// <summary>
    /// COM identifies this interface only by its IID. If the Guid is edited, the declaration no
    /// longer matches the interface the server fires on, and its calls would no longer reach this
    /// contract.
    /// </summary>
    [ComImport()]
    [Guid("18667691-22B3-434C-AA34-2B3B5B3186B9")]
    [TypeLibType(TypeLibTypeFlags.FDispatchable)]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface _ISTCCloudAuthorizerEvents
    {
        /// <summary>
        /// data is a VARIANT, so its managed type depends on what the server sends: for example, a
        /// VT_BSTR arrives as a string and a VT_I4 as an int. status is a uint passed by value.
        /// </summary>
        [DispId(1)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void CloudURLUpdate([In, MarshalAs(UnmanagedType.BStr)] string url, [In, MarshalAs(UnmanagedType.Struct)] object data, [In] uint status);
        /// <summary>
        /// Dispatch binds arguments by position, not by name. The delegate for this event therefore
        /// keeps the XML result first and the uint job id second.
        /// </summary>
        [DispId(2)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void AuthorizationUpdate([In, MarshalAs(UnmanagedType.BStr)] string authJobResultXML, [In] uint authJobID);
        /// <summary>
        /// status is an unsigned 32-bit value; reading it as a signed type would turn values above
        /// 2147483647 negative.
        /// </summary>
        [DispId(3)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void RegistrationStatusChanged([In, MarshalAs(UnmanagedType.BStr)] string id, [In] uint status);
    }

    // New GUID: no file in the tree gives this source interface's IID.
    [ComImport()]
    [Guid("FBA229C2-C548-4E08-A5D4-9787F723D514")]
    [TypeLibType(TypeLibTypeFlags.FDispatchable)]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface _ISTCCloudSignalingEvents
    {
        /// <summary>
        /// The method name itself ends in Event. That is why its delegate is named
        /// IncomingSignalEventEventHandler while the event on _ISTCCloudSignalingEvents_Event stays
        /// IncomingSignalEvent.
        /// </summary>
        [DispId(1)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void IncomingSignalEvent([In, MarshalAs(UnmanagedType.BStr)] string source, [In, MarshalAs(UnmanagedType.BStr)] string payload);
    }

    // New GUID: no file in the tree gives this source interface's IID.
    [ComImport()]
    [Guid("9BE94B84-FD8F-4FF7-B4EE-D7F4E9FCDC56")]
    [TypeLibType(TypeLibTypeFlags.FDispatchable)]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface _ISTCDiscoveryEvents
    {
        /// <summary>
        /// The session record arrives as XML text in a BSTR rather than as a structure, so any
        /// parsing of it happens in the handler.
        /// </summary>
        [DispId(1)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void SessionUpdate([In, MarshalAs(UnmanagedType.BStr)] string sessionGUID, [In, MarshalAs(UnmanagedType.BStr)] string sessionRecordXML);
    }

    /// <summary>
    /// Its three methods use DispIds 1 to 3. HandleInvitationRequest and InviteComplete here take
    /// different parameters from the same-named methods of _ISTCGadgetEvents, so each interface
    /// needs its own delegate types.
    /// </summary>
    [ComImport()]
    [Guid("9DB7A87E-AC80-48DA-A96A-C5D49402AEC5")]
    [TypeLibType(TypeLibTypeFlags.FDispatchable)]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface _ISTCGadget2Events
    {
        /// <summary>
        /// Takes eight In parameters: a uint handle, four BSTRs, a uint flags value, a BSTR message
        /// and a VARIANT. The uint handle also leads InviteStatusUpdate and InviteComplete in this
        /// interface.
        /// </summary>
        [DispId(1)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void HandleInvitationRequest([In] uint inviteHandle, [In, MarshalAs(UnmanagedType.BStr)] string userId, [In, MarshalAs(UnmanagedType.BStr)] string deviceId, [In, MarshalAs(UnmanagedType.BStr)] string applicationId, [In, MarshalAs(UnmanagedType.BStr)] string applicationName, [In] uint flags, [In, MarshalAs(UnmanagedType.BStr)] string message, [In, MarshalAs(UnmanagedType.Struct)] object data);
        /// <summary>
        /// status is an InviteStatus_t passed by value. A number the enum does not name still
        /// arrives, cast to the enum, so a switch over status needs a default case.
        /// </summary>
        [DispId(2)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void InviteStatusUpdate([In] uint inviteHandle, [In] InviteStatus_t status, [In, MarshalAs(UnmanagedType.BStr)] string message, [In, MarshalAs(UnmanagedType.Struct)] object data);
        /// <summary>
        /// stream arrives as an STCStream interface pointer wrapped for managed use. A null pointer
        /// from the server becomes null, so handlers must check it before calling into it.
        /// </summary>
        [DispId(3)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void InviteComplete([In] uint inviteHandle, [In] InviteStatus_t status, [In, MarshalAs(UnmanagedType.BStr)] string userId, [In, MarshalAs(UnmanagedType.BStr)] string deviceId, [In, MarshalAs(UnmanagedType.Interface)] STCStream stream);
    }

    // New GUID: no file in the tree gives this source interface's IID.
    [ComImport()]
    [Guid("7730CA4B-8094-4B69-9595-AAF382D046EF")]
    [TypeLibType(TypeLibTypeFlags.FDispatchable)]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface _ISTCGadgetEvents
    {
        /// <summary>
        /// The remote session, app and protocol identifiers all arrive as plain strings; marshaling
        /// does not parse them into Guid values. protocolRev is a uint and nonce a BSTR.
        /// </summary>
        [DispId(1)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void HandleInvitationRequest([In] uint inviteHandle, [In, MarshalAs(UnmanagedType.BStr)] string remoteSessionGUID, [In, MarshalAs(UnmanagedType.BStr)] string appGuid, [In, MarshalAs(UnmanagedType.BStr)] string protocolGuid, [In, MarshalAs(UnmanagedType.BStr)] string remoteUserName, [In] uint protocolRev, [In, MarshalAs(UnmanagedType.BStr)] string nonce);
        /// <summary>
        /// Takes the same four parameters, in the same order, as the delegate behind
        /// _ISTCInviteEvents_Event.InviteComplete, so one handler method fits both events.
        /// </summary>
        [DispId(2)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void InviteComplete([In] uint inviteHandle, [In] InviteStatus_t status, [In, MarshalAs(UnmanagedType.BStr)] string remoteSessionGUID, [In, MarshalAs(UnmanagedType.Interface)] STCStream stream);
        /// <summary>
        /// Carries only the handle and the status, both by value and with no strings or VARIANTs,
        /// so nothing in it needs conversion on the way in.
        /// </summary>
        [DispId(3)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void InviteStatusChange([In] uint inviteHandle, [In] InviteStatus_t status);
        /// <summary>
        /// reason is an STCCloudAuthorizationReason_t passed by value, a separate enum from the
        /// InviteStatus_t the other three methods use.
        /// </summary>
        [DispId(4)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void CloudAuthorizationStatusEvent([In, MarshalAs(UnmanagedType.BStr)] string appTypeID, [In] STCCloudAuthorizationReason_t reason);
    }

    /// <summary>
    /// Uses DispIds 1 to 3. Its InviteStatusUpdate takes three arguments while the Gadget2 version
    /// takes four, so the two need separate delegate types.
    /// </summary>
    [ComImport()]
    [Guid("93B5804E-26A4-4BAE-892F-99719E0607E5")]
    [TypeLibType(TypeLibTypeFlags.FDispatchable)]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface _ISTCInvite2Events
    {
        /// <summary>
        /// inviteHandle and requestHandle are both uint, so swapping them in a handler still binds
        /// without error; only their position tells them apart.
        /// </summary>
        [DispId(1)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void InviteRenegotiateRequested([In] uint inviteHandle, [In] uint requestHandle, [In, MarshalAs(UnmanagedType.BStr)] string requestPayload);
        [DispId(2)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void InviteStatusUpdate([In] uint inviteHandle, [In] InviteStatus_t status, [In, MarshalAs(UnmanagedType.BStr)] string message);
        /// <summary>
        /// Has the same signature as _ISTCGadget2Events.InviteComplete. One handler method fits
        /// both events, though each event needs its own delegate instance.
        /// </summary>
        [DispId(3)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void InviteComplete([In] uint inviteHandle, [In] InviteStatus_t status, [In, MarshalAs(UnmanagedType.BStr)] string userId, [In, MarshalAs(UnmanagedType.BStr)] string deviceId, [In, MarshalAs(UnmanagedType.Interface)] STCStream stream);
    }

    /// <summary>
    /// Its six methods use DispIds 1 to 6, the longest run among these source interfaces.
    /// </summary>
    [ComImport()]
    [Guid("ECDFBFFF-5C46-4BE7-9563-2CDF5F4E9D4A")]
    [TypeLibType(TypeLibTypeFlags.FDispatchable)]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface _ISTCInviteAssistEvents
    {
        /// <summary>
        /// flags is a bare uint with no enum type, so the handler has to interpret its bits itself.
        /// </summary>
        [DispId(1)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void InviteReceived([In, MarshalAs(UnmanagedType.BStr)] string sessionId, [In, MarshalAs(UnmanagedType.BStr)] string sender, [In] uint flags);
        [DispId(2)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void StartGadget([In, MarshalAs(UnmanagedType.BStr)] string sessionId, [In, MarshalAs(UnmanagedType.BStr)] string gadgetName, [In, MarshalAs(UnmanagedType.BStr)] string arguments, [In] uint flags);
        /// <summary>
        /// sessions arrives as a SAFEARRAY of BSTRs and becomes a string array. An empty SAFEARRAY
        /// yields a zero-length array, and because the parameter is In, edits to the array are not
        /// returned to the server.
        /// </summary>
        [DispId(3)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void MACToSessionChanged([In, MarshalAs(UnmanagedType.BStr)] string remoteMAC, [In, MarshalAs(UnmanagedType.SafeArray)] string[] sessions);
        /// <summary>
        /// Six arguments, with the VARIANT data fifth and a uint flags last. Dispatch matches them
        /// by position, so the ConnectionComplete delegate keeps exactly this order.
        /// </summary>
        [DispId(4)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void ConnectionComplete([In, MarshalAs(UnmanagedType.BStr)] string sessionId, [In, MarshalAs(UnmanagedType.BStr)] string localName, [In, MarshalAs(UnmanagedType.BStr)] string remoteName, [In] ExtendedConnectionResult_t result, [In, MarshalAs(UnmanagedType.Struct)] object data, [In] uint flags);
        [DispId(5)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void RequestUserModeConfiguration([In, MarshalAs(UnmanagedType.BStr)] string sessionId, [In] uint requestID);
        /// <summary>
        /// The IsSingletonPresent event on _ISTCInviteAssistEvents_Event uses a delegate type named
        /// for this interface, not the _ISTCAuthenticationEvents one, so the two events take
        /// different delegate types.
        /// </summary>
        [DispId(6)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void IsSingletonPresent();
    }

    [ComImport()]
    [Guid("5676C7ED-7226-47CA-9791-6A35DC502DA0")]
    [TypeLibType(TypeLibTypeFlags.FDispatchable)]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface _ISTCRegistrarEvents
    {
        /// <summary>
        /// All three arguments are BSTRs, in the order session, application, manifest XML. The
        /// ManifestReceived delegate repeats them unchanged.
        /// </summary>
        [DispId(1)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void ManifestReceived([In, MarshalAs(UnmanagedType.BStr)] string sessionGUID, [In, MarshalAs(UnmanagedType.BStr)] string appGuid, [In, MarshalAs(UnmanagedType.BStr)] string manifestXML);
    }

    // New GUID: no file in the tree gives this source interface's IID.
    [ComImport()]
    [Guid("43260B12-864B-4AD5-9F36-EE4B8672822D")]
    [TypeLibType(TypeLibTypeFlags.FDispatchable)]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface _ISTCRosterEvents
    {
        /// <summary>
        /// STCRosterClass names this interface in ComSourceInterfaces, so this call is what lies
        /// behind its ContactUpdate event. contactID is marshaled as a BSTR, just as in Subscribe
        /// and Unsubscribe.
        /// </summary>
        [DispId(1)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void ContactUpdate([In, MarshalAs(UnmanagedType.BStr)] string contactID, [In, MarshalAs(UnmanagedType.BStr)] string contactXML);
    }

    [ComImport()]
    [Guid("EC0D927F-4785-40C6-B77E-C2D2D19A8AF0")]
    [TypeLibType(TypeLibTypeFlags.FDispatchable)]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface _ISTCSubscriptionEvents
    {
        /// <summary>
        /// data is a BSTR, not a VARIANT, so whatever it carries reaches the handler as a string.
        /// </summary>
        [DispId(1)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void SubscriptionUpdate([In, MarshalAs(UnmanagedType.BStr)] string nodeID, [In, MarshalAs(UnmanagedType.BStr)] string data);
    }

    [ComImport()]
    [Guid("0F15C3FB-D307-4B72-8585-FB4ADA1B4027")]
    [TypeLibType(TypeLibTypeFlags.FDispatchable)]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface _IServiceMonitorEvents
    {
        /// <summary>
        /// entity is a ServiceEntity interface pointer and value a VARIANT. subscriptionID is a
        /// uint that also leads EntityUpdated, so both calls carry the same kind of identifier
        /// first.
        /// </summary>
        [DispId(1)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void PropertyUpdated([In] uint subscriptionID, [In, MarshalAs(UnmanagedType.Interface)] ServiceEntity entity, [In, MarshalAs(UnmanagedType.BStr)] string propertyName, [In, MarshalAs(UnmanagedType.Struct)] object value);
        /// <summary>
        /// parent and entity are both ServiceEntity pointers, in that order. A null pointer for
        /// either becomes null, and since their types match, only position separates them.
        /// </summary>
        [DispId(2)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void EntityUpdated([In] uint subscriptionID, [In, MarshalAs(UnmanagedType.Interface)] ServiceEntity parent, [In, MarshalAs(UnmanagedType.Interface)] ServiceEntity entity, [In] ServiceAction_t action);
        /// <summary>
        /// level is a signed int, unlike the uint identifiers in the other two methods, so negative
        /// values pass through unchanged.
        /// </summary>
        [DispId(3)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void ConsoleOutput([In, MarshalAs(UnmanagedType.BStr)] string source, [In] int level, [In, MarshalAs(UnmanagedType.BStr)] string text);
    }

    /// <summary>
    /// Every delegate here is ComVisible(false), which keeps it out of COM's view. This one copies
    /// PairingRequested exactly, SafeArray and Struct marshaling included, so the arguments of that
    /// call fit it one for one.
    /// </summary>
    [ComVisible(false)]
    public delegate void _ISTCAuthenticationEvents_PairingRequestedEventHandler([In] uint pairingHandle, [In, MarshalAs(UnmanagedType.BStr)] string remoteSessionGUID, [In, MarshalAs(UnmanagedType.BStr)] string remoteUserName, [In, MarshalAs(UnmanagedType.SafeArray)] PairingRequestType_t[] requestTypes, [In, MarshalAs(UnmanagedType.BStr)] string requestMessage, [In] int timeoutMS, [In, MarshalAs(UnmanagedType.BStr)] string localeID, [In, MarshalAs(UnmanagedType.Struct)] object extendedData);

    [ComVisible(false)]
    public delegate void _ISTCAuthenticationEvents_PairingRequestCompleteEventHandler([In] uint pairingHandle, [In, MarshalAs(UnmanagedType.BStr)] string remoteSessionGUID, [In, MarshalAs(UnmanagedType.BStr)] string remoteUserName, [In] PairingResult_t result, [In, MarshalAs(UnmanagedType.Struct)] object extendedData);

    [ComVisible(false)]
    public delegate void _ISTCAuthenticationEvents_ExAuthenticationStateNotifyEventHandler([In] ExAuthenticationState_t state, [In, MarshalAs(UnmanagedType.BStr)] string stateXML, [In, MarshalAs(UnmanagedType.Struct)] object extendedData);

    /// <summary>
    /// Has no parameters, matching the empty IsSingletonPresent method, so a handler learns only
    /// that the call happened.
    /// </summary>
    [ComVisible(false)]
    public delegate void _ISTCAuthenticationEvents_IsSingletonPresentEventHandler();

    /// <summary>
    /// The object data parameter is a VARIANT here too, and status stays a uint, matching
    /// CloudURLUpdate.
    /// </summary>
    [ComVisible(false)]
    public delegate void _ISTCCloudAuthorizerEvents_CloudURLUpdateEventHandler([In, MarshalAs(UnmanagedType.BStr)] string url, [In, MarshalAs(UnmanagedType.Struct)] object data, [In] uint status);

    [ComVisible(false)]
    public delegate void _ISTCCloudAuthorizerEvents_AuthorizationUpdateEventHandler([In, MarshalAs(UnmanagedType.BStr)] string authJobResultXML, [In] uint authJobID);

    [ComVisible(false)]
    public delegate void _ISTCCloudAuthorizerEvents_RegistrationStatusChangedEventHandler([In, MarshalAs(UnmanagedType.BStr)] string id, [In] uint status);

    [ComVisible(false)]
    public delegate void _ISTCCloudSignalingEvents_IncomingSignalEventEventHandler([In, MarshalAs(UnmanagedType.BStr)] string source, [In, MarshalAs(UnmanagedType.BStr)] string payload);

    [ComVisible(false)]
    public delegate void _ISTCDiscoveryEvents_SessionUpdateEventHandler([In, MarshalAs(UnmanagedType.BStr)] string sessionGUID, [In, MarshalAs(UnmanagedType.BStr)] string sessionRecordXML);

    [ComVisible(false)]
    public delegate void _ISTCGadget2Events_HandleInvitationRequestEventHandler([In] uint inviteHandle, [In, MarshalAs(UnmanagedType.BStr)] string userId, [In, MarshalAs(UnmanagedType.BStr)] string deviceId, [In, MarshalAs(UnmanagedType.BStr)] string applicationId, [In, MarshalAs(UnmanagedType.BStr)] string applicationName, [In] uint flags, [In, MarshalAs(UnmanagedType.BStr)] string message, [In, MarshalAs(UnmanagedType.Struct)] object data);

    /// <summary>
    /// This delegate takes four parameters, while the _ISTCInvite2Events delegate of the same event
    /// name takes three, so the two are not interchangeable.
    /// </summary>
    [ComVisible(false)]
    public delegate void _ISTCGadget2Events_InviteStatusUpdateEventHandler([In] uint inviteHandle, [In] InviteStatus_t status, [In, MarshalAs(UnmanagedType.BStr)] string message, [In, MarshalAs(UnmanagedType.Struct)] object data);

    [ComVisible(false)]
    public delegate void _ISTCGadget2Events_InviteCompleteEventHandler([In] uint inviteHandle, [In] InviteStatus_t status, [In, MarshalAs(UnmanagedType.BStr)] string userId, [In, MarshalAs(UnmanagedType.BStr)] string deviceId, [In, MarshalAs(UnmanagedType.Interface)] STCStream stream);

    [ComVisible(false)]
    public delegate void _ISTCGadgetEvents_HandleInvitationRequestEventHandler([In] uint inviteHandle, [In, MarshalAs(UnmanagedType.BStr)] string remoteSessionGUID, [In, MarshalAs(UnmanagedType.BStr)] string appGuid, [In, MarshalAs(UnmanagedType.BStr)] string protocolGuid, [In, MarshalAs(UnmanagedType.BStr)] string remoteUserName, [In] uint protocolRev, [In, MarshalAs(UnmanagedType.BStr)] string nonce);

    [ComVisible(false)]
    public delegate void _ISTCGadgetEvents_InviteCompleteEventHandler([In] uint inviteHandle, [In] InviteStatus_t status, [In, MarshalAs(UnmanagedType.BStr)] string remoteSessionGUID, [In, MarshalAs(UnmanagedType.Interface)] STCStream stream);

    [ComVisible(false)]
    public delegate void _ISTCGadgetEvents_InviteStatusChangeEventHandler([In] uint inviteHandle, [In] InviteStatus_t status);

    [ComVisible(false)]
    public delegate void _ISTCGadgetEvents_CloudAuthorizationStatusEventEventHandler([In, MarshalAs(UnmanagedType.BStr)] string appTypeID, [In] STCCloudAuthorizationReason_t reason);

    [ComVisible(false)]
    public delegate void _ISTCInvite2Events_InviteRenegotiateRequestedEventHandler([In] uint inviteHandle, [In] uint requestHandle, [In, MarshalAs(UnmanagedType.BStr)] string requestPayload);

    [ComVisible(false)]
    public delegate void _ISTCInvite2Events_InviteStatusUpdateEventHandler([In] uint inviteHandle, [In] InviteStatus_t status, [In, MarshalAs(UnmanagedType.BStr)] string message);

    [ComVisible(false)]
    public delegate void _ISTCInvite2Events_InviteCompleteEventHandler([In] uint inviteHandle, [In] InviteStatus_t status, [In, MarshalAs(UnmanagedType.BStr)] string userId, [In, MarshalAs(UnmanagedType.BStr)] string deviceId, [In, MarshalAs(UnmanagedType.Interface)] STCStream stream);

    [ComVisible(false)]
    public delegate void _ISTCInviteAssistEvents_InviteReceivedEventHandler([In, MarshalAs(UnmanagedType.BStr)] string sessionId, [In, MarshalAs(UnmanagedType.BStr)] string sender, [In] uint flags);

    [ComVisible(false)]
    public delegate void _ISTCInviteAssistEvents_StartGadgetEventHandler([In, MarshalAs(UnmanagedType.BStr)] string sessionId, [In, MarshalAs(UnmanagedType.BStr)] string gadgetName, [In, MarshalAs(UnmanagedType.BStr)] string arguments, [In] uint flags);

    /// <summary>
    /// Keeps the SafeArray marshaling of MACToSessionChanged, so a handler receives a string array,
    /// possibly of length zero.
    /// </summary>
    [ComVisible(false)]
    public delegate void _ISTCInviteAssistEvents_MACToSessionChangedEventHandler([In, MarshalAs(UnmanagedType.BStr)] string remoteMAC, [In, MarshalAs(UnmanagedType.SafeArray)] string[] sessions);

    [ComVisible(false)]
    public delegate void _ISTCInviteAssistEvents_ConnectionCompleteEventHandler([In, MarshalAs(UnmanagedType.BStr)] string sessionId, [In, MarshalAs(UnmanagedType.BStr)] string localName, [In, MarshalAs(UnmanagedType.BStr)] string remoteName, [In] ExtendedConnectionResult_t result, [In, MarshalAs(UnmanagedType.Struct)] object data, [In] uint flags);

    [ComVisible(false)]
    public delegate void _ISTCInviteAssistEvents_RequestUserModeConfigurationEventHandler([In, MarshalAs(UnmanagedType.BStr)] string sessionId, [In] uint requestID);

    /// <summary>
    /// Takes the same parameters, in the same order, as _ISTCGadgetEvents.InviteComplete, so a
    /// method written for one fits the other.
    /// </summary>
    [ComVisible(false)]
    public delegate void _ISTCInviteEvents_InviteCompleteEventHandler([In] uint inviteHandle, [In] InviteStatus_t status, [In, MarshalAs(UnmanagedType.BStr)] string remoteSessionGUID, [In, MarshalAs(UnmanagedType.Interface)] STCStream stream);

    [ComVisible(false)]
    public delegate void _ISTCRegistrarEvents_ManifestReceivedEventHandler([In, MarshalAs(UnmanagedType.BStr)] string sessionGUID, [In, MarshalAs(UnmanagedType.BStr)] string appGuid, [In, MarshalAs(UnmanagedType.BStr)] string manifestXML);

    /// <summary>
    /// Used by both STCRosterClass.ContactUpdate and _ISTCRosterEvents_Event.ContactUpdate, so
    /// handlers for either must take contactID and then contactXML as strings.
    /// </summary>
    [ComVisible(false)]
    public delegate void _ISTCRosterEvents_ContactUpdateEventHandler([In, MarshalAs(UnmanagedType.BStr)] string contactID, [In, MarshalAs(UnmanagedType.BStr)] string contactXML);

    /// <summary>
    /// Used by STCServiceClass.Notify. type and level are enums passed by value, and
    /// subsystemIdentifier and stateXML are BSTRs that arrive as strings.
    /// </summary>
    [ComVisible(false)]
    public delegate void _ISTCServiceEvents_NotifyEventHandler([In] EventType_t type, [In] LevelType_t level, [In, MarshalAs(UnmanagedType.BStr)] string subsystemIdentifier, [In, MarshalAs(UnmanagedType.BStr)] string stateXML);

    /// <summary>
    /// parameters is a VARIANT, so its managed type follows whatever VARIANT type the server sends.
    /// </summary>
    [ComVisible(false)]
    public delegate void _ISTCStreamQoSEvents_QualityExceptionEventHandler([In] StreamQoSException_t exceptionType, [In, MarshalAs(UnmanagedType.Struct)] object parameters);

    [ComVisible(false)]
    public delegate void _ISTCSubscriptionEvents_SubscriptionUpdateEventHandler([In, MarshalAs(UnmanagedType.BStr)] string nodeID, [In, MarshalAs(UnmanagedType.BStr)] string data);

    /// <summary>
    /// The three _IServiceMonitorEvents delegates repeat their source methods exactly, including
    /// the ServiceEntity interface marshaling.
    /// </summary>
    [ComVisible(false)]
    public delegate void _IServiceMonitorEvents_PropertyUpdatedEventHandler([In] uint subscriptionID, [In, MarshalAs(UnmanagedType.Interface)] ServiceEntity entity, [In, MarshalAs(UnmanagedType.BStr)] string propertyName, [In, MarshalAs(UnmanagedType.Struct)] object value);

    [ComVisible(false)]
    public delegate void _IServiceMonitorEvents_EntityUpdatedEventHandler([In] uint subscriptionID, [In, MarshalAs(UnmanagedType.Interface)] ServiceEntity parent, [In, MarshalAs(UnmanagedType.Interface)] ServiceEntity entity, [In] ServiceAction_t action);

    [ComVisible(false)]
    public delegate void _IServiceMonitorEvents_ConsoleOutputEventHandler([In, MarshalAs(UnmanagedType.BStr)] string source, [In] int level, [In, MarshalAs(UnmanagedType.BStr)] string text);

    /// <summary>
    /// The first argument of ComEventInterface names the source interface whose calls feed these
    /// events; the second names the type that implements their add and remove. When a handler is
    /// added through this interface on a COM object, the runtime creates that provider type and
    /// forwards the add to it. FHidden keeps the interface out of type browsers.
    /// </summary>
    [ComEventInterface(typeof(_ISTCAdvertisementEvents), typeof(_ISTCAdvertisementEvents_EventProvider))]
    [TypeLibType(TypeLibTypeFlags.FHidden)]
    [ComVisible(false)]
    public interface _ISTCAdvertisementEvents_Event
    {
        event _ISTCAdvertisementEvents_UpdatedEventHandler Updated;
        event _ISTCAdvertisementEvents_RemovedEventHandler Removed;
    }

    [ComEventInterface(typeof(_ISTCAgentEvents), typeof(_ISTCAgentEvents_EventProvider))]
    [TypeLibType(TypeLibTypeFlags.FHidden)]
    [ComVisible(false)]
    public interface _ISTCAgentEvents_Event
    {
        event _ISTCAgentEvents_AgentLoggingUpdateEventHandler AgentLoggingUpdate;
    }

    [ComEventInterface(typeof(_ISTCAuthenticationEvents), typeof(_ISTCAuthenticationEvents_EventProvider))]
    [TypeLibType(TypeLibTypeFlags.FHidden)]
    [ComVisible(false)]
    public interface _ISTCAuthenticationEvents_Event
    {
        /// <summary>
        /// The four events follow the four methods of _ISTCAuthenticationEvents, and each uses the
        /// delegate declared for its method.
        /// </summary>
        event _ISTCAuthenticationEvents_PairingRequestedEventHandler PairingRequested;
        event _ISTCAuthenticationEvents_PairingRequestCompleteEventHandler PairingRequestComplete;
        event _ISTCAuthenticationEvents_ExAuthenticationStateNotifyEventHandler ExAuthenticationStateNotify;
        event _ISTCAuthenticationEvents_IsSingletonPresentEventHandler IsSingletonPresent;
    }

    [ComEventInterface(typeof(_ISTCCloudAuthorizerEvents), typeof(_ISTCCloudAuthorizerEvents_EventProvider))]
    [TypeLibType(TypeLibTypeFlags.FHidden)]
    [ComVisible(false)]
    public interface _ISTCCloudAuthorizerEvents_Event
    {
        /// <summary>
        /// Three events for the three _ISTCCloudAuthorizerEvents methods, with names and parameter
        /// lists matching them.
        /// </summary>
        event _ISTCCloudAuthorizerEvents_CloudURLUpdateEventHandler CloudURLUpdate;
        event _ISTCCloudAuthorizerEvents_AuthorizationUpdateEventHandler AuthorizationUpdate;
        event _ISTCCloudAuthorizerEvents_RegistrationStatusChangedEventHandler RegistrationStatusChanged;
    }

    [ComEventInterface(typeof(_ISTCCloudSignalingEvents), typeof(_ISTCCloudSignalingEvents_EventProvider))]
    [TypeLibType(TypeLibTypeFlags.FHidden)]
    [ComVisible(false)]
    public interface _ISTCCloudSignalingEvents_Event
    {
        event _ISTCCloudSignalingEvents_IncomingSignalEventEventHandler IncomingSignalEvent;
    }

    [ComEventInterface(typeof(_ISTCDiscoveryEvents), typeof(_ISTCDiscoveryEvents_EventProvider))]
    [TypeLibType(TypeLibTypeFlags.FHidden)]
    [ComVisible(false)]
    public interface _ISTCDiscoveryEvents_Event
    {
        event _ISTCDiscoveryEvents_SessionUpdateEventHandler SessionUpdate;
    }

    [ComEventInterface(typeof(_ISTCGadget2Events), typeof(_ISTCGadget2Events_EventProvider))]
    [TypeLibType(TypeLibTypeFlags.FHidden)]
    [ComVisible(false)]
    public interface _ISTCGadget2Events_Event
    {
        /// <summary>
        /// Follows _ISTCGadget2Events, so these events take the Gadget2 delegates rather than the
        /// _ISTCGadgetEvents ones with the same event names.
        /// </summary>
        event _ISTCGadget2Events_HandleInvitationRequestEventHandler HandleInvitationRequest;
        event _ISTCGadget2Events_InviteStatusUpdateEventHandler InviteStatusUpdate;
        event _ISTCGadget2Events_InviteCompleteEventHandler InviteComplete;
    }

    [ComEventInterface(typeof(_ISTCGadgetEvents), typeof(_ISTCGadgetEvents_EventProvider))]
    [TypeLibType(TypeLibTypeFlags.FHidden)]
    [ComVisible(false)]
    public interface _ISTCGadgetEvents_Event
    {
        /// <summary>
        /// Follows the four _ISTCGadgetEvents methods, including CloudAuthorizationStatusEvent,
        /// whose delegate name carries the doubled Event suffix.
        /// </summary>
        event _ISTCGadgetEvents_HandleInvitationRequestEventHandler HandleInvitationRequest;
        event _ISTCGadgetEvents_InviteCompleteEventHandler InviteComplete;
        event _ISTCGadgetEvents_InviteStatusChangeEventHandler InviteStatusChange;
        event _ISTCGadgetEvents_CloudAuthorizationStatusEventEventHandler CloudAuthorizationStatusEvent;
    }

    [ComEventInterface(typeof(_ISTCInvite2Events), typeof(_ISTCInvite2Events_EventProvider))]
    [TypeLibType(TypeLibTypeFlags.FHidden)]
    [ComVisible(false)]
    public interface _ISTCInvite2Events_Event
    {
        /// <summary>
        /// Follows the three _ISTCInvite2Events methods; its InviteStatusUpdate takes three
        /// arguments, not the Gadget2 four.
        /// </summary>
        event _ISTCInvite2Events_InviteRenegotiateRequestedEventHandler InviteRenegotiateRequested;
        event _ISTCInvite2Events_InviteStatusUpdateEventHandler InviteStatusUpdate;
        event _ISTCInvite2Events_InviteCompleteEventHandler InviteComplete;
    }

    [ComEventInterface(typeof(_ISTCInviteAssistEvents), typeof(_ISTCInviteAssistEvents_EventProvider))]
    [TypeLibType(TypeLibTypeFlags.FHidden)]
    [ComVisible(false)]
    public interface _ISTCInviteAssistEvents_Event
    {
        /// <summary>
        /// Six events for the six _ISTCInviteAssistEvents methods, in DispId order.
        /// </summary>
        event _ISTCInviteAssistEvents_InviteReceivedEventHandler InviteReceived;
        event _ISTCInviteAssistEvents_StartGadgetEventHandler StartGadget;
        event _ISTCInviteAssistEvents_MACToSessionChangedEventHandler MACToSessionChanged;
        event _ISTCInviteAssistEvents_ConnectionCompleteEventHandler ConnectionComplete;
        event _ISTCInviteAssistEvents_RequestUserModeConfigurationEventHandler RequestUserModeConfiguration;
        event _ISTCInviteAssistEvents_IsSingletonPresentEventHandler IsSingletonPresent;
    }

    [ComEventInterface(typeof(_ISTCInviteEvents), typeof(_ISTCInviteEvents_EventProvider))]
    [TypeLibType(TypeLibTypeFlags.FHidden)]
    [ComVisible(false)]
    public interface _ISTCInviteEvents_Event
    {
        event _ISTCInviteEvents_InviteCompleteEventHandler InviteComplete;
    }

    [ComEventInterface(typeof(_ISTCRegistrarEvents), typeof(_ISTCRegistrarEvents_EventProvider))]
    [TypeLibType(TypeLibTypeFlags.FHidden)]
    [ComVisible(false)]
    public interface _ISTCRegistrarEvents_Event
    {
        event _ISTCRegistrarEvents_ManifestReceivedEventHandler ManifestReceived;
    }

    /// <summary>
    /// STCRosterClass implements this interface and declares ContactUpdate with the same delegate
    /// type, so the class event and this interface event take the same handlers.
    /// </summary>
    [ComEventInterface(typeof(_ISTCRosterEvents), typeof(_ISTCRosterEvents_EventProvider))]
    [TypeLibType(TypeLibTypeFlags.FHidden)]
    [ComVisible(false)]
    public interface _ISTCRosterEvents_Event
    {
        event _ISTCRosterEvents_ContactUpdateEventHandler ContactUpdate;
    }

    [ComEventInterface(typeof(_ISTCServiceEvents), typeof(_ISTCServiceEvents_EventProvider))]
    [TypeLibType(TypeLibTypeFlags.FHidden)]
    [ComVisible(false)]
    public interface _ISTCServiceEvents_Event
    {
        /// <summary>
        /// STCServiceClass declares StateChanged and Notify with these same delegate types.
        /// </summary>
        event _ISTCServiceEvents_StateChangedEventHandler StateChanged;
        event _ISTCServiceEvents_NotifyEventHandler Notify;
    }

    [ComEventInterface(typeof(_ISTCStreamEvents), typeof(_ISTCStreamEvents_EventProvider))]
    [TypeLibType(TypeLibTypeFlags.FHidden)]
    [ComVisible(false)]
    public interface _ISTCStreamEvents_Event
    {
        /// <summary>
        /// Four stream events, each with its own delegate type.
        /// </summary>
        event _ISTCStreamEvents_ReadReadyEventHandler ReadReady;
        event _ISTCStreamEvents_WriteReadyEventHandler WriteReady;
        event _ISTCStreamEvents_ClosedEventHandler Closed;
        event _ISTCStreamEvents_StateChangeEventHandler StateChange;
    }

    [ComEventInterface(typeof(_ISTCStreamQoSEvents), typeof(_ISTCStreamQoSEvents_EventProvider))]
    [TypeLibType(TypeLibTypeFlags.FHidden)]
    [ComVisible(false)]
    public interface _ISTCStreamQoSEvents_Event
    {
        /// <summary>
        /// QualityException uses the delegate whose VARIANT parameters argument carries the
        /// exception details.
        /// </summary>
        event _ISTCStreamQoSEvents_QualityExceptionEventHandler QualityException;
    }

    [ComEventInterface(typeof(_ISTCSubscriptionEvents), typeof(_ISTCSubscriptionEvents_EventProvider))]
    [TypeLibType(TypeLibTypeFlags.FHidden)]
    [ComVisible(false)]
    public interface _ISTCSubscriptionEvents_Event
    {
        /// <summary>
        /// SubscriptionUpdate hands handlers the node id and data as two strings.
        /// </summary>
        event _ISTCSubscriptionEvents_SubscriptionUpdateEventHandler SubscriptionUpdate;
    }

    [ComEventInterface(typeof(_ISTCWiFiDirectInteropEvents), typeof(_ISTCWiFiDirectInteropEvents_EventProvider))]
    [TypeLibType(TypeLibTypeFlags.FHidden)]
    [ComVisible(false)]
    public interface _ISTCWiFiDirectInteropEvents_Event
    {
        /// <summary>
        /// Two events, each with its own delegate type.
        /// </summary>
        event _ISTCWiFiDirectInteropEvents_ConnectionRetentionChangedEventHandler ConnectionRetentionChanged;
        event _ISTCWiFiDirectInteropEvents_QueryConnectionProcessingCompleteEventHandler QueryConnectionProcessingComplete;
    }

    [ComEventInterface(typeof(_IServiceMonitorEvents), typeof(_IServiceMonitorEvents_EventProvider))]
    [TypeLibType(TypeLibTypeFlags.FHidden)]
    [ComVisible(false)]
    public interface _IServiceMonitorEvents_Event
    {
        /// <summary>
        /// The three events follow _IServiceMonitorEvents in DispId order, each using the delegate
        /// that mirrors its method.
        /// </summary>
        event _IServiceMonitorEvents_PropertyUpdatedEventHandler PropertyUpdated;
        event _IServiceMonitorEvents_EntityUpdatedEventHandler EntityUpdated;
        event _IServiceMonitorEvents_ConsoleOutputEventHandler ConsoleOutput;
    }
}
