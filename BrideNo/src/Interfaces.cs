/*
 * Declares managed views of dual COM interfaces for invitations, publication nodes, gadget
 * registration and cloud authorization, cloud signaling, remote manifests and a cloud authorizer,
 * plus two with no members. Each can be called through its vtable in declared order or through
 * IDispatch by DispId, and a failing HRESULT surfaces as an exception rather than a return value.
 * The invite calls return a uint, while the status, cancel, renegotiate and property calls take a
 * uint inviteHandle. Same-named members recur across interfaces under different DispIds, so a
 * late-bound caller must use the numbers of the interface it holds.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace BrideNo
{
    /// <summary>
    /// The members and DispIds of these interfaces are those their coclasses declare.
    /// </summary>
    // New GUID: no file in the tree gives this interface's IID.
    [ComImport()]
    [Guid("BD14FA41-48F3-4EA6-B41B-762CDDCCEC88")]
    [TypeLibType(TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDual)]
    public interface ISTCInvite
    {
        /// <summary>
        /// Invites one session, named by a GUID string, to an app and protocol at a given revision
        /// and timeout, and returns a uint of the type that GetInviteStatus and CancelInvite take
        /// as inviteHandle.
        /// </summary>
        [DispId(1)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        uint InviteUser([In, MarshalAs(UnmanagedType.BStr)] string userSessionGuid, [In, MarshalAs(UnmanagedType.BStr)] string appGuid, [In, MarshalAs(UnmanagedType.BStr)] string protocolGuid, [In] uint protocolRev, [In] uint timeoutMS);
        /// <summary>
        /// Differs from InviteUser by taking the session list as one VARIANT and adding a
        /// CallbackAction_t; the app, protocol, revision and timeout arguments keep InviteUser's
        /// order.
        /// </summary>
        [DispId(2)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        uint InviteMultipleUsers([In, MarshalAs(UnmanagedType.Struct)] object userSessionGuids, [In] CallbackAction_t callbackAction, [In, MarshalAs(UnmanagedType.BStr)] string appGuid, [In, MarshalAs(UnmanagedType.BStr)] string protocolGuid, [In] uint protocolRev, [In] uint timeoutMS);
        /// <summary>
        /// The same call is DispId 2 on ISTCInvite2, so late binding here must use 3.
        /// </summary>
        [DispId(3)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        InviteStatus_t GetInviteStatus([In] uint inviteHandle);
        [DispId(4)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void CancelInvite([In] uint inviteHandle);
        /// <summary>
        /// The nonce crosses as a BSTR; ISTCGadget declares a hidden SetNonce of its own under
        /// DispId 10.
        /// </summary>
        [DispId(5)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void SetNonce([In, MarshalAs(UnmanagedType.BStr)] string nonce);
        /// <summary>
        /// This member is DispId 7 here, 6 on ISTCInvite2, 14 on ISTCGadget and 2 on
        /// ISTCInviteAssistant; the VARIANT result has a runtime type that varies by property, so
        /// test it before casting.
        /// </summary>
        [DispId(7)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object QueryInviteProperty([In] uint inviteHandle, [In] InviteProperty_t property, [In, MarshalAs(UnmanagedType.BStr)] string localeID);
        /// <summary>
        /// Writes a VARIANT under the same InviteProperty_t keys that QueryInviteProperty reads.
        /// </summary>
        [DispId(8)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void SetInviteProperty([In] uint inviteHandle, [In] InviteProperty_t property, [In, MarshalAs(UnmanagedType.Struct)] object value);
    }

    // New GUID: no file in the tree gives this interface's IID.
    [ComImport()]
    [Guid("1D5E5B73-4AD2-49B5-A111-96FEF34734FC")]
    [TypeLibType(TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDual)]
    public interface ISTCInvite2
    {
        /// <summary>
        /// Replaces ISTCInvite's separate GUID and revision arguments with one inviteRequest string
        /// plus an oobData VARIANT, and returns a uint just as InviteUser does.
        /// </summary>
        [DispId(1)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        uint InviteUsers([In, MarshalAs(UnmanagedType.BStr)] string inviteRequest, [In, MarshalAs(UnmanagedType.Struct)] object oobData, [In] CallbackAction_t callbackAction, [In] uint timeoutMS);
        [DispId(2)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        InviteStatus_t GetInviteStatus([In] uint inviteHandle);
        [DispId(3)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void CancelInvite([In] uint inviteHandle);
        /// <summary>
        /// Takes two separate handles, inviteHandle and requestHandle, so the reply names both the
        /// invite and the request it answers, followed by a BSTR payload.
        /// </summary>
        [DispId(4)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void RespondToRenegotiate([In] uint inviteHandle, [In] uint requestHandle, [In, MarshalAs(UnmanagedType.BStr)] string responsePayload);
        /// <summary>
        /// Starts from an appInstanceID rather than user GUIDs, but takes request parameters and
        /// oobData in the same forms as InviteUsers and also returns a uint.
        /// </summary>
        [DispId(5)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        uint ConnectNewStream([In, MarshalAs(UnmanagedType.BStr)] string appInstanceID, [In, MarshalAs(UnmanagedType.BStr)] string inviteRequestParams, [In, MarshalAs(UnmanagedType.Struct)] object oobData);
        [DispId(6)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object QueryInviteProperty([In] uint inviteHandle, [In] InviteProperty_t property, [In, MarshalAs(UnmanagedType.BStr)] string localeID);
        [DispId(7)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void SetInviteProperty([In] uint inviteHandle, [In] InviteProperty_t property, [In, MarshalAs(UnmanagedType.Struct)] object value);
    }

    // New GUID: no file in the tree gives this interface's IID.
    [ComImport()]
    [Guid("0A682541-2B6D-464B-8DF8-35821DE63C31")]
    [TypeLibType(TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDual)]
    public interface ISTCPublication
    {
        /// <summary>
        /// The filter is passed by ref, so the native side receives a pointer to the BSTR rather
        /// than the BSTR itself.
        /// </summary>
        [DispId(2)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void SetFilter([In, MarshalAs(UnmanagedType.BStr)] ref string filter);
        /// <summary>
        /// Create and Subscribe take the same four arguments: node ID, namespace, data and options.
        /// Both report their outcome as a SubscriptionResult_t value, and only a failing HRESULT
        /// becomes an exception.
        /// </summary>
        [DispId(3)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        SubscriptionResult_t Create([In, MarshalAs(UnmanagedType.BStr)] string nodeID, [In, MarshalAs(UnmanagedType.BStr)] string ns, [In, MarshalAs(UnmanagedType.BStr)] string data, [In] SubscriptionOptions_t options);
        [DispId(4)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        SubscriptionResult_t Subscribe([In, MarshalAs(UnmanagedType.BStr)] string nodeID, [In, MarshalAs(UnmanagedType.BStr)] string ns, [In, MarshalAs(UnmanagedType.BStr)] string data, [In] SubscriptionOptions_t options);
        /// <summary>
        /// Unsubscribe and Delete address a node by nodeID alone.
        /// </summary>
        [DispId(5)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        SubscriptionResult_t Unsubscribe([In, MarshalAs(UnmanagedType.BStr)] string nodeID);
        [DispId(6)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        SubscriptionResult_t Delete([In, MarshalAs(UnmanagedType.BStr)] string nodeID);
    }

    // New GUID: no file in the tree gives this interface's IID.
    [ComImport()]
    [Guid("A6ED705D-149B-4F12-B448-965F8B7F23F4")]
    [TypeLibType(TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDual)]
    public interface ISTCGadget
    {
        /// <summary>
        /// Registers an app and protocol pair for the revisions from lowestProtocolRev to
        /// highestProtocolRev; applicationClasses is an optional VARIANT that C# callers can omit.
        /// </summary>
        [DispId(1)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void Register([In, MarshalAs(UnmanagedType.BStr)] string appGuid, [In, MarshalAs(UnmanagedType.BStr)] string protocolGuid, [In] uint lowestProtocolRev, [In] uint highestProtocolRev, [In] bool defaultProtocol, [In] InviteRules_t inviteRules, [In, Optional, MarshalAs(UnmanagedType.Struct)] object applicationClasses);
        /// <summary>
        /// Takes the same appGuid and protocolGuid pair that Register was given.
        /// </summary>
        [DispId(2)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void Unregister([In, MarshalAs(UnmanagedType.BStr)] string appGuid, [In, MarshalAs(UnmanagedType.BStr)] string protocolGuid);
        /// <summary>
        /// Same signature as ISTCInviteAssistant.RespondToInvite, but under DispId 5 instead of 1.
        /// </summary>
        [DispId(5)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void RespondToInvite([In] uint inviteHandle, [In] InviteResponse_t response);
        /// <summary>
        /// FHidden only hides this member from type-library browsers and it remains callable. This
        /// form takes four strings and returns nothing, unlike
        /// ISTCCloudAuthorizer.CheckCloudAuthorization, which takes a VARIANT and returns a job ID.
        /// </summary>
        [DispId(6)]
        [TypeLibFunc(TypeLibFuncFlags.FHidden)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void CheckCloudAuthorization([In, MarshalAs(UnmanagedType.BStr)] string appKeyGuid, [In, MarshalAs(UnmanagedType.BStr)] string appSecretKey, [In, MarshalAs(UnmanagedType.BStr)] string appTypeID, [In, MarshalAs(UnmanagedType.BStr)] string localPath);
        [DispId(7)]
        [TypeLibFunc(TypeLibFuncFlags.FHidden)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void CompleteCloudAuthorization([In, MarshalAs(UnmanagedType.BStr)] string appTypeID, [In, MarshalAs(UnmanagedType.BStr)] string TokenValue, [In, MarshalAs(UnmanagedType.BStr)] string TokenType);
        /// <summary>
        /// IsCommunicationCertificateRequired is an int, not a bool, so it crosses as a 4-byte
        /// integer with no VARIANT_BOOL conversion.
        /// </summary>
        [DispId(8)]
        [TypeLibFunc(TypeLibFuncFlags.FHidden)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void RegisterApplicationWithCloud([In] int IsCommunicationCertificateRequired, [In, MarshalAs(UnmanagedType.BStr)] string appTypeID, [In, MarshalAs(UnmanagedType.BStr)] string serviceName, [In, MarshalAs(UnmanagedType.BStr)] string Role);
        [DispId(9)]
        [TypeLibFunc(TypeLibFuncFlags.FHidden)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void GetLoginPageUrl();
        [DispId(10)]
        [TypeLibFunc(TypeLibFuncFlags.FHidden)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void SetNonce([In, MarshalAs(UnmanagedType.BStr)] string nonce);
        /// <summary>
        /// The status comes back as a BSTR rather than an enum, so callers must interpret the text
        /// themselves.
        /// </summary>
        [DispId(11)]
        [TypeLibFunc(TypeLibFuncFlags.FHidden)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetExpirationStatus();
        [DispId(12)]
        [TypeLibFunc(TypeLibFuncFlags.FHidden)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void CancelCloudRegistration();
        /// <summary>
        /// riid names the interface wanted and the object comes back as IDispatch; casting it to
        /// the matching imported interface issues a QueryInterface on the underlying COM object.
        /// </summary>
        [DispId(13)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void CreateAuthorizer([In] ref Guid riid, [MarshalAs(UnmanagedType.IDispatch)] out object ppvOut);
        /// <summary>
        /// Same shape as ISTCInvite.QueryInviteProperty; here the DispId is 14.
        /// </summary>
        [DispId(14)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object QueryInviteProperty([In] uint inviteHandle, [In] InviteProperty_t property, [In, MarshalAs(UnmanagedType.BStr)] string localeID);
        [DispId(15)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void SetInviteProperty([In] uint inviteHandle, [In] InviteProperty_t property, [In, MarshalAs(UnmanagedType.Struct)] object value);
    }

    // New GUID: no file in the tree gives this interface's IID.
    [ComImport()]
    [Guid("1B87391F-A3EB-4933-8EBC-9396AAB29F8A")]
    [TypeLibType(TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDual)]
    public interface ISTCCloudSignaling
    {
        /// <summary>
        /// Both sends take a target and a message BSTR; this one addresses the target by full JID,
        /// while SendDataSignal uses a session ID.
        /// </summary>
        [DispId(1)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void SendDataSignalByJid([In, MarshalAs(UnmanagedType.BStr)] string fulljid, [In, MarshalAs(UnmanagedType.BStr)] string message);
        [DispId(2)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void SendDataSignal([In, MarshalAs(UnmanagedType.BStr)] string sessionID, [In, MarshalAs(UnmanagedType.BStr)] string message);
    }

    /// <summary>
    /// STCStreamQoSClass and AdvertisementRecordClass show no members of their own, so these two
    /// interfaces carry none.
    /// </summary>
    // New GUID: no file in the tree gives this interface's IID.
    [ComImport()]
    [Guid("0106AB6C-5452-477F-BCB7-D118179FC49C")]
    [TypeLibType(TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDual)]
    public interface ISTCStreamQoS
    {
    }

    // New GUID: no file in the tree gives this interface's IID.
    [ComImport()]
    [Guid("48B2953E-B267-4A4B-9EA6-92A2BC3ABFCB")]
    [TypeLibType(TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDual)]
    public interface IAdvertisementRecord
    {
    }

    /// <summary>
    /// Looks up the manifest a remote device or session published for an application; the result
    /// is the manifest XML.
    /// </summary>
    // New GUID: no file in the tree gives this interface's IID.
    [ComImport()]
    [Guid("0195CC34-88B8-4A03-8294-9012890596B9")]
    [TypeLibType(TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDual)]
    public interface ISTCRegistrar
    {
        /// <summary>
        /// The two lookups differ only in their key: a device GUID here, a session GUID in
        /// GetRemoteManifestBySession.
        /// </summary>
        [DispId(1)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetRemoteManifestByDevice([In, MarshalAs(UnmanagedType.BStr)] string deviceGUID, [In, MarshalAs(UnmanagedType.BStr)] string appGuid);
        [DispId(2)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetRemoteManifestBySession([In, MarshalAs(UnmanagedType.BStr)] string sessionGUID, [In, MarshalAs(UnmanagedType.BStr)] string appGuid);
    }

    /// <summary>
    /// CheckCloudAuthorization returns a job ID at once; the result arrives later through
    /// AuthorizationUpdate carrying the same ID.
    /// </summary>
    // New GUID: no file in the tree gives this interface's IID.
    [ComImport()]
    [Guid("20F92532-ED98-4B48-8A27-580D99876FC6")]
    [TypeLibType(TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDual)]
    public interface ISTCCloudAuthorizer
    {
        /// <summary>
        /// Takes a property name and a VARIANT value, the same shape as
        /// ISTCService.SetLocalUserExtendedProperty.
        /// </summary>
        [DispId(1)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void SetExtendedAppProperty([In, MarshalAs(UnmanagedType.BStr)] string propertyName, [In, MarshalAs(UnmanagedType.Struct)] object propertyValue);
        /// <summary>
        /// The parameters travel as one VARIANT, and the job ID comes back through the out uint
        /// rather than as a return value.
        /// </summary>
        [DispId(2)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void CheckCloudAuthorization([In, MarshalAs(UnmanagedType.Struct)] object parameters, out uint authJobID);
    }
}
