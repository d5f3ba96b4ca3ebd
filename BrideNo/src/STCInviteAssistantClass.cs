#pragma warning disable CS1591

namespace BrideNo
{
    using System;
    
    
    /// <summary>
    /// Describes an SCA invitation.
    /// <para>
    /// Use this object to invite an individual user or multiple users to participate in an SCA session (like a chat room).
    /// </para>
    /// </summary>
    [System.Runtime.InteropServices.ComImport]
    [System.Runtime.InteropServices.ComSourceInterfaces(typeof(BrideNo._ISTCInviteAssistEvents))]
    [System.Runtime.InteropServices.Guid("9F7C8608-2D5D-4430-AFB7-6E6033E97BF3")]
    [System.Runtime.InteropServices.TypeLibType(System.Runtime.InteropServices.TypeLibTypeFlags.FCanCreate)]
    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.None)]
    public class STCInviteAssistantClass : ISTCInviteAssistant, STCInviteAssistant, _ISTCInviteAssistEvents_Event
    {
        /// <summary>
        /// Respond to a previously-received invite via an incoming/outgoing Invite Assistant.
        /// </summary>
        /// <param name="inviteHandle">The unique Invite Assistant session handle.</param>
        /// <param name="response">The response type.</param>

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(1)]
        public virtual extern void RespondToInvite([System.Runtime.InteropServices.InAttribute()] uint inviteHandle, [System.Runtime.InteropServices.InAttribute()] InviteResponse_t response);
        
        /// <summary>
        /// Query properties on an Invite Assistant.
        /// </summary>
        /// <param name="inviteHandle">The unique Invite Assistant session handle.</param>
        /// <param name="property">The Invite property type.</param>
        /// <param name="localeID">The locale ID, same format as IE's Navigator.UserLanguage. Can be NULL, in which case the API will return the current locale set for this object.</param>
        /// <returns>Return type is dependent on InviteTarget_t. See inline documentation for type-specific information.</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(2)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)]
        public virtual extern object QueryInviteProperty([System.Runtime.InteropServices.InAttribute()] uint inviteHandle, [System.Runtime.InteropServices.InAttribute()] InviteProperty_t property, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string localeID);
        
        /// <summary>
        /// Get the local user name.
        /// </summary>
        /// <param name="nameType">The type of the user name to return.</param>
        /// <returns>The local user name.</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(3)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
        public virtual extern string GetLocalUserName([System.Runtime.InteropServices.InAttribute()] UserNameType_t nameType);
        
        /// <summary>
        /// Set the local user name. This name is reflected to remote clients (whether they are session members or directly connected). Note that it might take some time for remote clients to receive updated name information.
        /// </summary>
        /// <param name="nameType">The user name type.</param>
        /// <param name="UserName">The local user name to set.</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(4)]
        public virtual extern void AssignLocalUserName([System.Runtime.InteropServices.InAttribute()] UserNameType_t nameType, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string UserName);
        
        /// <summary>
        /// Use this method to assign an avatar bitmap to the local user. The avatar bitmap is sent when invites are sent, and is returned to the remote user when querying for user information.
        /// </summary>
        /// <param name="avatarBitmap">
        /// Avatar IPicture object. The CAL requires an IPicture object to be passed as an argument. This object is normally obtained from an "image" control, such as in VB [ IPictureDisp avatarPic = Image1.Picture ]. Note that the bitmap must be of dimension 48X48. Sending larger bitmaps will consume more network bandwidth, while smaller sized ones will be stretched, which might result in degraded display quality.
        ///  </param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(5)]
        public virtual extern void AssignLocalAvatar([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] object avatarBitmap);
        
        /// <summary>
        /// Assign the client's UI locale. This locale is sent out as user name and avatar information along with every invite. The Anchorman caches this information so that it can be queried.
        /// </summary>
        /// <param name="uiLocale">The UI locale. Can be NULL, in which case CallBack I<figure />s set to L<figure />CID_UNKNOWN.</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(6)]
        public virtual extern void AssignUILocale([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string uiLocale);
        
        /// <summary>
        /// Respond to a GadgetStart notification previously sent to the client.
        /// <para>
        /// The client must respond to a GadgetStart notification by invoking this method within 30 seconds.
        /// </para>
        /// </summary>
        /// <param name="inviteHandle">The unique Invite Assistant session handle.</param>
        /// <param name="response">The response type.</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(7)]
        public virtual extern void RespondToGadgetStart([System.Runtime.InteropServices.InAttribute()] uint inviteHandle, [System.Runtime.InteropServices.InAttribute()] GadgetStartResponse_t response);
        
        /// <summary>
        /// Get the session IDs corresponding to MAC addresses (EUslls).
        /// <para>
        /// Occasionally, a user may be interested in retrieving the session ID (GUID) corresponding to a remote MAC ID (Directed Presence GUID in SCA terminology). This could happen, for example, while establishing a secure connection to a remote user, using the Directed Presence GUID. The <see cref="GetMACToSessionMapping"/> method returns a list of session IDs corresponding to the remote MAC, or an empty list if that MAC cannot be identified. 
        /// </para>  
        /// <para>
        /// Note that a user could map to more than one session ID; but a session ID maps to only one EUSI in every session.
        /// </para>
        /// </summary>
        /// <param name="remoteMAC">The remote MAC address for which the session ID list is to be retreived.</param>
        /// <returns>A list of session IDs (GUIDs).</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(8)]
        public virtual extern string[] GetMACToSessionMapping([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string remoteMAC);
        
        /// <summary>
        /// Subscribe to mapping change information. 
        /// <para>
        /// Occasionally, a user may be interested in knowing the changes to the MAC-to-session ID list, corresponding to a MAC of interest. This method allows applications to subscribe to MAC-to-session mapping changes. Note that because the mapping changes are communicated only when a local user receives a list-of-users update from some session member, the application may not know the changes that occurred at the instant they occurred. Another limitation on subscription is that it is not available to users connecting over a directed link, but only for users connecting through a session. Because a directly connected user does not belong to an SCA session, there is no DHE path to retrieve user list information from, and hence no MAC-to-session mapping can be communicated to it.
        /// </para>
        /// </summary>
        /// <param name="remoteMAC">The remote MAC address for which the change notifications are desired.</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(9)]
        public virtual extern void SubscribeForMACToSessionChanged([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string remoteMAC);
        
        /// <summary>
        /// Unsubscribe from mapping change information.
        /// </summary>
        /// <param name="remoteMAC">The remote MAC address for which the change notifications are desired.</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(10)]
        public virtual extern void UnsubscribeFromMACToSessionChanged([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string remoteMAC);
        
        /// <summary>
        /// Update the user mode configuration information (User configuration).
        /// </summary>
        /// <param name="configuration">A user mode configuration blob.</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(12)]
        public virtual extern void UpdateUserModeConfiguration([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string configuration, [System.Runtime.InteropServices.InAttribute()] uint requestID);

        // Events
        [method: System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern event _ISTCInviteAssistEvents_InviteReceivedEventHandler InviteReceived;
        [method: System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern event _ISTCInviteAssistEvents_StartGadgetEventHandler StartGadget;
        [method: System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern event _ISTCInviteAssistEvents_MACToSessionChangedEventHandler MACToSessionChanged;
        [method: System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern event _ISTCInviteAssistEvents_ConnectionCompleteEventHandler ConnectionComplete;
        [method: System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern event _ISTCInviteAssistEvents_RequestUserModeConfigurationEventHandler RequestUserModeConfiguration;
        [method: System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern event _ISTCInviteAssistEvents_IsSingletonPresentEventHandler IsSingletonPresent;
    }
}
#pragma warning restore CS1591
