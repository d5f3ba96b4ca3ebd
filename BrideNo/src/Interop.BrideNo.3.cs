namespace BrideNo 
{
	using System.Runtime.InteropServices;

    /// <summary>
    /// *****************ISTCInviteAssistant Interface********************* 
    /// </summary>
    [ComImport()]
    [Guid("E1B0B42A-4656-4EAC-9F6C-21069BDC1078")]
    [TypeLibType(TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDual)]
    public interface ISTCInviteAssistant
    {
        /// <summary>
        /// Methods are declared in vtable order for this dual interface, so don't reorder, insert
        /// or remove members. Each DispId must match the type library for late-bound calls.
        /// </summary>
        [DispId(0x00000001)]
        void RespondToInvite(uint inviteHandle, InviteResponse_t response);
        /// <summary>
        /// The return value is marshalled as a VARIANT, so its runtime type depends on the property
        /// asked for.
        /// </summary>
        [DispId(0x00000002)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object QueryInviteProperty(uint inviteHandle, InviteProperty_t property, [In][MarshalAs(UnmanagedType.BStr)] string localeID);
        [DispId(0x00000003)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetLocalUserName(UserNameType_t nameType);
        [DispId(0x00000004)]
        void AssignLocalUserName(UserNameType_t nameType, [In][MarshalAs(UnmanagedType.BStr)] string UserName);
        [DispId(0x00000005)]
        void AssignLocalAvatar([In][MarshalAs(UnmanagedType.Struct)] object avatarBitmap);
        [DispId(0x00000006)]
        void AssignUILocale([In][MarshalAs(UnmanagedType.BStr)] string uiLocale);
        [DispId(0x00000007)]
        void RespondToGadgetStart(uint inviteHandle, GadgetStartResponse_t response);
        /// <summary>
        /// The returned string array comes back as a SAFEARRAY of BSTRs.
        /// </summary>
        [DispId(0x00000008)]
        string[] GetMACToSessionMapping([In][MarshalAs(UnmanagedType.BStr)] string remoteMAC);
        [DispId(0x00000009)]
        void SubscribeForMACToSessionChanged([In][MarshalAs(UnmanagedType.BStr)] string remoteMAC);
        [DispId(0x0000000A)]
        void UnsubscribeFromMACToSessionChanged([In][MarshalAs(UnmanagedType.BStr)] string remoteMAC);
        /// <summary>
        /// DispIds here are not contiguous. Keep each value as declared rather than renumbering to
        /// close the gap.
        /// </summary>
        [DispId(0x0000000C)]
        void UpdateUserModeConfiguration([In][MarshalAs(UnmanagedType.BStr)] string configuration, uint requestID);
    }

    /// <summary>
    /// *****************ISTCRoster Interface********************* 
    /// </summary>
    [ComImport()]
    [Guid("C2589B6E-55D2-473E-9470-B99ED913ABD1")]
    [TypeLibType(TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDual)]
    public interface ISTCRoster
    {
        /// <summary>
        /// DispIds start at 2 here. The vtable slot still comes from declaration order, not from
        /// the DispId.
        /// </summary>
        [DispId(0x00000002)]
        [return: ComAliasName("BrideNo.SubscriptionResult_t")]
        SubscriptionResult_t Subscribe([In][ComAliasName("BrideNo.ContactType_t")] ContactType_t type, [In][MarshalAs(UnmanagedType.BStr)] string contactID);
        [DispId(0x00000003)]
        [return: ComAliasName("BrideNo.SubscriptionResult_t")]
        SubscriptionResult_t Unsubscribe([In][ComAliasName("BrideNo.ContactType_t")] ContactType_t type, [In][MarshalAs(UnmanagedType.BStr)] string contactID);
    }

    /// <summary>
    /// *****************ISTCService Interface********************* 
    /// </summary>
    [ComImport()]
    [Guid("616E1D87-75DA-418C-B4CF-462988391639")]
    [TypeLibType(TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDual)]
    public interface ISTCService
    {
        /// <summary>
        /// DispIds in this interface skip several values. Vtable order and each DispId must both
        /// stay as declared.
        /// </summary>
        [DispId(0x00000003)]
        void SetLocalUserState(LocalUserState_t state, [In][MarshalAs(UnmanagedType.BStr)] string filterGuid, FilterGuidType_t guidType);
        [DispId(0x00000004)]
        void SetLocalUserExtendedProperty([In][MarshalAs(UnmanagedType.BStr)] string PropertyName, [In][MarshalAs(UnmanagedType.Struct)] object propertyValue);
        [DispId(0x00000005)]
        void ConvertSessionID([In][MarshalAs(UnmanagedType.BStr)] string sessionID, IdentifierType_t type, [MarshalAs(UnmanagedType.BStr)] out string otherID);
        [DispId(0x00000007)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object GetLocalUserExtendedProperty([In][MarshalAs(UnmanagedType.BStr)] string PropertyName);
        [DispId(0x00000008)]
        LocalUserState_t GetLocalUserState();
        [DispId(0x00000009)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetSubsystemList();
        /// <summary>
        /// stateXML is an out BSTR allocated by the callee. The marshaller frees the native copy
        /// after converting it. The optional VARIANT may be passed as System.Type.Missing when
        /// there are no params.
        /// </summary>
        [DispId(0x0000000A)]
        void QuerySubsystemState([In][MarshalAs(UnmanagedType.BStr)] string subsystemID, [MarshalAs(UnmanagedType.BStr)] out string stateXML, [In][Optional][MarshalAs(UnmanagedType.Struct)] object @params);
        /// <summary>
        /// Transports are passed as a uint. The result is also a uint and should be read against
        /// the same value.
        /// </summary>
        [DispId(0x0000000D)]
        uint IsTransportEnabled(uint transportsToTest);
        [DispId(0x0000000E)]
        uint IsTransportVisible(uint transportsToTest);
        [DispId(0x0000000F)]
        void EnableTransportVisibility(uint transport);
        /// <summary>
        /// In a COM interface declaration, bool marshals as VARIANT_BOOL by default, not as a
        /// 4-byte BOOL.
        /// </summary>
        [DispId(0x00000010)]
		bool StartBlueToothDiscovery(int timeout);
    }

    /// <summary>
    /// *****************ISTCSessions Interface********************* 
    /// </summary>
    [ComImport()]
    [Guid("9DB7A928-725D-4B29-929E-EE1A9AF5DB48")]
    [TypeLibType(TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDual)]
    public interface ISTCSessions
    {
        [DispId(0x00000001)]
        void RefreshSessions();
        [DispId(0x00000002)]
        void SetSessionUpdateFilter([In] bool includeProperty, uint filterMask, [In][MarshalAs(UnmanagedType.BStr)] string extendedPropertyName);
        /// <summary>
        /// The optional extended property list is a VARIANT. Type.Missing can stand in when none is
        /// wanted.
        /// </summary>
        [DispId(0x00000003)]
        void GetSessionRecord([In][MarshalAs(UnmanagedType.BStr)] string sessionGUID, uint filterMask, [MarshalAs(UnmanagedType.BStr)] out string sessionRecordXML, [In][Optional][MarshalAs(UnmanagedType.Struct)] object extendedPropertyList);
        [DispId(0x00000004)]
        UserAccess_t GetUserAccess([In][MarshalAs(UnmanagedType.BStr)] string remoteSessionGUID);
        /// <summary>
        /// setMask is a VARIANT_BOOL, paired here with a UserAccess_t mask.
        /// </summary>
        [DispId(0x00000005)]
        void SetUserAccess([In][MarshalAs(UnmanagedType.BStr)] string remoteSessionGUID, [In] bool setMask, [In] UserAccess_t userAccessMask);
        /// <summary>
        /// This slot must keep its place even if never called, since removing it shifts the vtable.
        /// </summary>
        [DispId(0x00000006)]
        void Dummy(UpdateFilter_t reserved);
    }

    /// <summary>
    /// *****************ISTCStream Interface********************* 
    /// </summary>
    [ComImport()]
    [Guid("E23CF9CB-C83A-44CA-B8EC-AFFF0BC0DA6B")]
    [TypeLibType(TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDual)]
    public interface ISTCStream
    {
        [DispId(0x00000001)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object Read(uint size);
        /// <summary>
        /// The buffer goes in as a VARIANT, and bytesWritten reports what was accepted, which may
        /// be fewer bytes than supplied.
        /// </summary>
        [DispId(0x00000002)]
        void Write([In][MarshalAs(UnmanagedType.Struct)] object buffer, out uint bytesWritten);
        [DispId(0x00000003)]
        void Close([In] bool graceful);
        [DispId(0x00000004)]
        ushort OpenSocket();
        [DispId(0x00000005)]
        uint CloseSocket();
        [DispId(0x00000006)]
        uint SetOperationMode([In] StreamMode_t mode);
        /// <summary>
        /// riid is passed by reference as a GUID pointer. ppvOut is marshalled as an IDispatch
        /// pointer, so the returned object supports late binding.
        /// </summary>
        [DispId(0x00000007)]
        void GetStreamController([In] ref System.Guid riid,[MarshalAs(UnmanagedType.IDispatch)] out object ppvOut);
        [DispId(0x00000008)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object GetRemoteInstanceID();
    }

    /// <summary>
    /// *****************ISTCWiFiDirectInterop Interface********************* 
    /// </summary>
    [ComImport()]
    [Guid("48BED1DC-7F1A-4B76-A553-6E274542AD40")]
    [TypeLibType(TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDual)]
    public interface ISTCWiFiDirectInterop
    {
        /// <summary>
        /// The handle is a 4-byte unsigned out value. Pass it to AbandonConnectionRetention to
        /// release the request.
        /// </summary>
        [DispId(0x00000001)]
        void RequestConnectionRetention([In][MarshalAs(UnmanagedType.BStr)] string localMAC, [In][MarshalAs(UnmanagedType.BStr)] string remoteMAC, RetentionCause_t cause, [MarshalAs(UnmanagedType.U4)] out uint requestHandle);
        [DispId(0x00000002)]
        void AbandonConnectionRetention(uint requestHandle);
        /// <summary>
        /// queryHandle is a 4-byte unsigned out value, as with requestHandle above.
        /// </summary>
        [DispId(0x00000003)]
        void QueryServerConnectionProcessing([In][MarshalAs(UnmanagedType.BStr)] string remoteMAC, uint queryTimeout, ConnectTimeoutAction_t action, [MarshalAs(UnmanagedType.U4)] out uint queryHandle);
        [DispId(0x00000004)]
        bool GetWiFiDirectSubsystemDisabled();
        [DispId(0x00000005)]
        void SetWiFiDirectSubsystemDisabled([In] bool disabled);
    }
}
