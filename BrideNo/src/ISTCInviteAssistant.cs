/*
 * Declares a dual COM interface for answering invitations and gadget starts, setting the local
 * user's name, avatar and UI locale, and mapping remote MAC addresses to sessions. Vtable calls
 * follow the declared order and late-bound calls use the DispIds, which skip 0x0B, so members may
 * be neither reordered nor renumbered.
 */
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
        /// RespondToInvite and RespondToGadgetStart both take a uint invite handle, the first with
        /// an InviteResponse_t and the second with a GadgetStartResponse_t.
        /// </summary>
        [DispId(0x00000001)]
        void RespondToInvite(uint inviteHandle, InviteResponse_t response);
        [DispId(0x00000002)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object QueryInviteProperty(uint inviteHandle, InviteProperty_t property, [In][MarshalAs(UnmanagedType.BStr)] string localeID);
        [DispId(0x00000003)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetLocalUserName(UserNameType_t nameType);
        [DispId(0x00000004)]
        void AssignLocalUserName(UserNameType_t nameType, [In][MarshalAs(UnmanagedType.BStr)] string UserName);
        /// <summary>
        /// The avatar crosses as a VARIANT, so the server decides which bitmap forms it accepts.
        /// </summary>
        [DispId(0x00000005)]
        void AssignLocalAvatar([In][MarshalAs(UnmanagedType.Struct)] object avatarBitmap);
        [DispId(0x00000006)]
        void AssignUILocale([In][MarshalAs(UnmanagedType.BStr)] string uiLocale);
        [DispId(0x00000007)]
        void RespondToGadgetStart(uint inviteHandle, GadgetStartResponse_t response);
        /// <summary>
        /// With no MarshalAs, the string[] result is marshaled as a SAFEARRAY of BSTR; the
        /// subscribe and unsubscribe calls below take the same remoteMAC string.
        /// </summary>
        [DispId(0x00000008)]
        string[] GetMACToSessionMapping([In][MarshalAs(UnmanagedType.BStr)] string remoteMAC);
        [DispId(0x00000009)]
        void SubscribeForMACToSessionChanged([In][MarshalAs(UnmanagedType.BStr)] string remoteMAC);
        [DispId(0x0000000A)]
        void UnsubscribeFromMACToSessionChanged([In][MarshalAs(UnmanagedType.BStr)] string remoteMAC);
        [DispId(0x0000000C)]
        void UpdateUserModeConfiguration([In][MarshalAs(UnmanagedType.BStr)] string configuration, uint requestID);
    }
}
