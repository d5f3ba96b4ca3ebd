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
    [System.Runtime.InteropServices.TypeLibType(((short)(2)))]
    [System.Runtime.InteropServices.ClassInterface(((short)(0)))]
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
    
    /// <summary>
    /// Describes an SCA invitation.
    /// <para>
    /// Use this object to invite an individual user or multiple users to participate in an SCA session (like a chat room).
    /// </para>
    /// </summary>
    [System.Runtime.InteropServices.ComImport]
    [System.Runtime.InteropServices.ComSourceInterfaces(typeof(BrideNo._ISTCInviteEvents))]
    [System.Runtime.InteropServices.Guid("94434C82-087A-4AC7-A713-3C4577EB63B9")]
    [System.Runtime.InteropServices.TypeLibType(((short)(2)))]
    [System.Runtime.InteropServices.ClassInterface(((short)(0)))]
    public class STCInviteClass : ISTCInvite, STCInvite, _ISTCInviteEvents_Event, IObjectSafety
    {
        /// <summary>
        /// Initiate an invitation to a Remote User.
        /// </summary>
        /// <param name="userSessionGuid">The unique SCA Session ID (or 'sguid') of the user to be invited.</param>
        /// <param name="appGuid">The unique SCA Application/Gadget ID of the application for which the invite is intended.</param>
        /// <param name="protocolGuid">The unique SCA Protocol Module ID that is to be bound to when the invite is accepted. Each module has a unique ID.</param>
        /// <param name="protocolRev">The expected protocol version on the remote user. This is set either to defaults or explictly. Defaults are set to the following constants: SCA_MINIMUM_PROTO_REV, SCA_MAXIMUM_PROTO_REV</param>
        /// <param name="timeoutMS">The timeout, in milliseconds, for the invitation. If specified as 0, the default timeout of 60 seconds is used. If specified as INFINITE then the invitation will not timeout at all (but this this really only makes sense if an associated QueryTimeElapsed E<figure />ystem call is made against an active CallBackHandle, since that is the only way to cancel the otherwise never-timing out invitation).</param>
        /// <returns>The unique Invite Assistant session handle (InviteHandle).</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(1)]
        public virtual extern uint InviteUser([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string userSessionGuid, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string appGuid, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string protocolGuid, [System.Runtime.InteropServices.InAttribute()] uint protocolRev, [System.Runtime.InteropServices.InAttribute()] uint timeoutMS);
        
        /// <summary>
        /// Initiate a "group" invitation to multiple SCA users.
        /// <para>
        /// The semantics of a Group invitation are the same as a non-Group invitation, with the addition of another callback from the Invite Assistant when all it is finished sending its invitations to all of the users in the list. When the invitation is accepted, the resulting session is expected to contain all of the users in the list.
        /// </para>
        /// </summary>
        /// <param name="userSessionGuids">A safearray of user IDs (sguids) of the users to be invited.</param>
        /// <param name="callbackAction">Type of callback actions.</param>
        /// <param name="appGuid">The unique SCA Application ID of the application for which the invite is intended.</param>
        /// <param name="protocolGuid">The unique SCA Protocol Module ID that is to be bound to when the invite is accepted. Each module has a unique ID.</param>
        /// <param name="protocolRev">The expected protocol version on the remote user. This is set either to defaults or explictly. Defaults are set to the following constants: SCA_MINIMUM_PROTO_REV, SCA_MAXIMUM_PROTO_REV</param>
        /// <param name="timeoutMS">The timeout, in milliseconds, for the invitation. If specified as 0, the default timeout of 60 seconds is used. If specified as INFINITE then the invitation will not timeout at all (but this this really only makes sense if an associated QueryTimeElapsed E<figure />ystem call is made against an active CallBackHandle, since that is the only way to cancel the otherwise never-timing out invitation).</param>
        /// <returns>The unique Invite Assistant session handle (InviteHandle).</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(2)]
        public virtual extern uint InviteMultipleUsers([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] object userSessionGuids, [System.Runtime.InteropServices.InAttribute()] CallbackAction_t callbackAction, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string appGuid, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string protocolGuid, [System.Runtime.InteropServices.InAttribute()] uint protocolRev, [System.Runtime.InteropServices.InAttribute()] uint timeoutMS);
        
        /// <summary>
        /// Query the status of an Invite.
        /// </summary>
        /// <param name="inviteHandle">The unique Invite Assistant session handle (returned by an invite).</param>
        /// <returns>The current status of the invite.</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(3)]
        public virtual extern InviteStatus_t GetInviteStatus([System.Runtime.InteropServices.InAttribute()] uint inviteHandle);
        
        /// <summary>
        /// Cancel an outstanding invitation.
        /// </summary>
        /// <param name="inviteHandle">The unique Invite Assistant session handle (returned by an invite), or 0 to cancel all pending invites (note that this means all pending invites--all CallBackHandles that require invites will be cancelled).</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(4)]
        public virtual extern void CancelInvite([System.Runtime.InteropServices.InAttribute()] uint inviteHandle);
        
        /// <summary>
        /// Set a nonce into an SCA Invite. This is simply an opaque blob of data sent in an invitation.
        /// </summary>
        /// <param name="nonce">Nonce.</param>

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(5)]
        public virtual extern void SetNonce([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string nonce);
        
        /// <summary>
        /// Query the properties for an invite.
        /// </summary>
        /// <param name="inviteHandle">The unique Invite Assistant session handle (returned by an invite).</param>
        /// <param name="property">The type of property to query.</param>
        /// <param name="localeID">The language ID. Same format as 'lid' in IE. May be NULL if you want to use the current/default language.</param>
        /// <returns>Return type is dependent on <see cref="InviteProperty_t"/></returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(7)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)]
        public virtual extern object QueryInviteProperty([System.Runtime.InteropServices.InAttribute()] uint inviteHandle, [System.Runtime.InteropServices.InAttribute()] InviteProperty_t property, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string localeID);
        
        /// <summary>
        /// Set various properties on an invitation.
        /// </summary>
        /// <param name="inviteHandle">Unique Invite Assistant session handle, internally generated (returned by an invite).</param>
        /// <param name="property">The type of property to set.</param>
        /// <param name="value">The value to set. Type of value is based on type of property.</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(8)]
        public virtual extern void SetInviteProperty([System.Runtime.InteropServices.InAttribute()] uint inviteHandle, [System.Runtime.InteropServices.InAttribute()] InviteProperty_t property, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] object value);
        
        /// <summary>
        /// Retrieve safety options.
        /// <para>
        /// See the topic, <see cref="IObjectSafety::GetInterfaceSafetyOptions"/>.
        /// </para>
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void GetInterfaceSafetyOptions([System.Runtime.InteropServices.InAttribute()] ref System.Guid riid, out uint pdwSupportedOptions, out uint pdwEnabledOptions);
        
        /// <summary>
        /// Set safety options.
        /// <para>
        /// See the topic, <see cref="IObjectSafety::SetInterfaceSafetyOptions"/>.
        /// </para>
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void SetInterfaceSafetyOptions([System.Runtime.InteropServices.InAttribute()] ref System.Guid riid, [System.Runtime.InteropServices.InAttribute()] uint dwOptionSetMask, [System.Runtime.InteropServices.InAttribute()] uint dwEnabledOptions);

        // Events
        [method: System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern event _ISTCInviteEvents_InviteCompleteEventHandler InviteComplete;
    }
    
    /// <summary>
    /// Describes an SCA Subscription.
    /// </summary>
    [System.Runtime.InteropServices.ComImport]
    [System.Runtime.InteropServices.ComSourceInterfaces(typeof(BrideNo._ISTCSubscriptionEvents))]
    [System.Runtime.InteropServices.Guid("3ECFF935-40C4-4DDF-97CC-05FC28DEF1C1")]
    [System.Runtime.InteropServices.TypeLibType(((short)(2)))]
    [System.Runtime.InteropServices.ClassInterface(((short)(0)))]
    public class STCPublicationClass : ISTCPublication, STCPublication, _ISTCSubscriptionEvents_Event, IObjectSafety
    {
        /// <summary>
        /// Sets the filter used for a subscription.
        /// </summary>
        /// <param name="filter">The XML-based filter to be set.</param>

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(2)]
        public virtual extern void SetFilter([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] ref string filter);
        
        /// <summary>
        /// Create a SCA Subscription. This does not commit the node yet to its database-- the 'Database' and 'Store' callbacks are called when the create is complete.
        /// </summary>
        /// <param name="nodeID">The guid of the parent node which will contain the newly created node.</param>
        /// <param name="ns">The namespace of the subscription, if this is 0, the namespace is taken from the data (via a namespace clause)</param>
        /// <param name="data">The data of the subscription.</param>
        /// <param name="options">Options during node creation.</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(3)]
        [return: System.Runtime.InteropServices.ComAliasName("BrideNo.SubscriptionResult_t")]
        public virtual extern SubscriptionResult_t Create([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string nodeID, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string ns, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string data, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.ComAliasName("BrideNo.SubscriptionOptions_t")] SubscriptionOptions_t options);
        
        /// <summary>
        /// Subscribe to SCA notifications. This does not commit the node yet to its database-- the 'Database' and 'Store' callbacks are called when the create is complete.
        /// </summary>
        /// <param name="nodeID">The nodeID to subscribe to. The guid comes from the ns parameter</param>
        /// <param name="ns">The namespace we are subscribing to, this is used if we're subscribing to a node which doesn't exist. If we are subscribing to a node which does not exist, pDoc must contain the proper namespace clause. </param>
        /// <param name="data">Extra data added in to the subscription</param>
        /// <param name="options">Extra options to pass during the subscription</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(4)]
        [return: System.Runtime.InteropServices.ComAliasName("BrideNo.SubscriptionResult_t")]
        public virtual extern SubscriptionResult_t Subscribe([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string nodeID, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string ns, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string data, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.ComAliasName("BrideNo.SubscriptionOptions_t")] SubscriptionOptions_t options);
        
        /// <summary>
        /// UnSubscribe from SCA notifications. The actual unsubscribing will not occur until its committed to its database.
        /// </summary>
        /// <param name="nodeID">The nodeID to subscribe to. The guid comes from the ns parameter.</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(5)]
        [return: System.Runtime.InteropServices.ComAliasName("BrideNo.SubscriptionResult_t")]
        public virtual extern SubscriptionResult_t Unsubscribe([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string nodeID);
        
        /// <summary>
        /// Delete an individual node. This does not commit the node yet to its database-- the 'Database' and 'Store' callbacks are called when the create is complete.
        /// </summary>
        /// <param name="nodeID">The nodeID to subscribe to. The guid comes from the ns parameter</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(6)]
        [return: System.Runtime.InteropServices.ComAliasName("BrideNo.SubscriptionResult_t")]
        public virtual extern SubscriptionResult_t Delete([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string nodeID);
        
        /// <summary>
        /// Retrieve safety options.
        /// <para>
        /// See the topic, <see cref="IObjectSafety::GetInterfaceSafetyOptions"/>.
        /// </para>
        /// </summary>
        /// <param name="riid">The reference to an interface identifier that specifies an interface to the object  </param>
        /// <param name="pdwSupportedOptions">The address of a variable that the method implementation sets to the set of safety options that the object supports for the interface that riid specifies.</param>
        /// <param name="pdwEnabledOptions">The address of a variable that the method implementation sets to the set of safety options that are currently enabled on the object for the interface that riid specifies.</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void GetInterfaceSafetyOptions([System.Runtime.InteropServices.InAttribute()] ref System.Guid riid, out uint pdwSupportedOptions, out uint pdwEnabledOptions);
        
        /// <summary>
        /// Set safety options.
        /// <para>
        /// See the topic, <see cref="IObjectSafety::SetInterfaceSafetyOptions"/>.
        /// </para>
        /// </summary>
        /// <param name="riid">The reference to an interface identifier that specifies the interface for which safety options are to be set.  </param>
        /// <param name="dwOptionSetMask">The variable that contains a bit mask containing the safety options to set.</param>
        /// <param name="dwEnabledOptions">The variable that contains a bit mask indicating the state of the options specified in dwOptionSetMask.</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void SetInterfaceSafetyOptions([System.Runtime.InteropServices.InAttribute()] ref System.Guid riid, [System.Runtime.InteropServices.InAttribute()] uint dwOptionSetMask, [System.Runtime.InteropServices.InAttribute()] uint dwEnabledOptions);

        // Events
        [method: System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern event _ISTCSubscriptionEvents_SubscriptionUpdateEventHandler SubscriptionUpdate;
    }
    
    /// <summary>
    /// Describes an SCA roster subscription object.
    /// </summary>
    [System.Runtime.InteropServices.ComImport]
    [System.Runtime.InteropServices.ComSourceInterfaces(typeof(BrideNo._ISTCRosterEvents))]
    [System.Runtime.InteropServices.Guid("2D30A045-D686-4D49-9D58-096D356D8007")]
    [System.Runtime.InteropServices.TypeLibType(((short)(2)))]
    [System.Runtime.InteropServices.ClassInterface(((short)(0)))]
    public class STCRosterClass : ISTCRoster, STCRoster, _ISTCRosterEvents_Event, IObjectSafety
    {
        /// <summary>
        /// Subscribe to roster notifications for a specific user.
        /// </summary>
        /// <param name="type">Type of contact.</param>
        /// <param name="contactID">The guid of the contact to track. When querying for Anchorman, this param is unused.</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(2)]
        [return: System.Runtime.InteropServices.ComAliasName("BrideNo.SubscriptionResult_t")]
        public virtual extern SubscriptionResult_t Subscribe([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.ComAliasName("BrideNo.ContactType_t")] ContactType_t type, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string contactID);
        
        /// <summary>
        /// Cancel roster notifications for a specific user.
        /// </summary>
        /// <param name="type">Type of contact.</param>
        /// <param name="contactID">The GUID of the contact being tracked. When subscribing to Anchorman, this param is unused.</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(3)]
        [return: System.Runtime.InteropServices.ComAliasName("BrideNo.SubscriptionResult_t")]
        public virtual extern SubscriptionResult_t Unsubscribe([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.ComAliasName("BrideNo.ContactType_t")] ContactType_t type, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string contactID);
        
        /// <summary>
        /// Retrieve safety options.
        /// <para>
        /// See the topic, <see cref="IObjectSafety::GetInterfaceSafetyOptions"/>.
        /// </para>
        /// </summary>
        /// <param name="riid">The reference to an interface identifier that specifies an interface to the object  </param>
        /// <param name="pdwSupportedOptions">The address of a variable that the method implementation sets to the set of safety options that the object supports for the interface that riid specifies.</param>
        /// <param name="pdwEnabledOptions">The address of a variable that the method implementation sets to the set of safety options that are currently enabled on the object for the interface that riid specifies.</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void GetInterfaceSafetyOptions([System.Runtime.InteropServices.InAttribute()] ref System.Guid riid, out uint pdwSupportedOptions, out uint pdwEnabledOptions);
        
        /// <summary>
        /// Set safety options.
        /// <para>
        /// See the topic, <see cref="IObjectSafety::SetInterfaceSafetyOptions"/>.
        /// </para>
        /// </summary>
        /// <param name="riid">The reference to an interface identifier that specifies the interface for which safety options are to be set.  </param>
        /// <param name="dwOptionSetMask">The variable that contains a bit mask containing the safety options to set.</param>
        /// <param name="dwEnabledOptions">The variable that contains a bit mask indicating the state of the options specified in dwOptionSetMask.</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void SetInterfaceSafetyOptions([System.Runtime.InteropServices.InAttribute()] ref System.Guid riid, [System.Runtime.InteropServices.InAttribute()] uint dwOptionSetMask, [System.Runtime.InteropServices.InAttribute()] uint dwEnabledOptions);

        // Events
        [method: System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern event _ISTCRosterEvents_ContactUpdateEventHandler ContactUpdate;
    }
    
    /// <summary>
    /// Describes an SCA service.
    /// <para>
    /// The SCA Service is a low-level object used to query basic SCA parameters, including statistics about the local SCA server configuration, and about other nodes using SCA. The SCA Service is also used to query other SCA subsystem services, including TCP Direct for setting local firewall configuration, NAT Direct for setting local NAT configuration, etc.
    /// </para>
    /// </summary>
    [System.Runtime.InteropServices.ComImport]
    [System.Runtime.InteropServices.ComSourceInterfaces(typeof(BrideNo._ISTCServiceEvents))]
    [System.Runtime.InteropServices.Guid("1F8E0547-3976-4AAF-B459-6D663C643C9A")]
    [System.Runtime.InteropServices.TypeLibType(((short)(2)))]
    [System.Runtime.InteropServices.ClassInterface(((short)(0)))]
    public class STCServiceClass : ISTCService, STCService, _ISTCServiceEvents_Event, IObjectSafety
    {
        /// <summary>
        /// Set the state of the local user.
        /// <para>
        /// The UI for the local client must invoke this at startup. 
        /// </para><para>
        /// A data structure is set up by the peer client module. The architecture is asynchronous. When the UI invokes this method, the remote peers do not immediately receive this information. This operation occurs in the background. If any user leaves the subnet, that user expires. When a user expires, the users who receive the subnet information automatically removes the expired user from the list.
        /// </para></summary>
        /// <param name="state">A value from E<figure />CALocalUserState_t. Should never be L<figure />CAUS_UNKNOWN (undefined).</param>
        /// <param name="filterGuid">If 'FilterGuidType' is Application, you can specify an app GUID to ensure data distribution is filtered to interested users only. </param>
        /// <param name="guidType">The type of Filter Guid being specified. Can be:FGT_NOFILTER / FGT_USER / FGT_SUBNET / FGT_APPLICATION. </param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(3)]
        public virtual extern void SetLocalUserState([System.Runtime.InteropServices.InAttribute()] LocalUserState_t state, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string filterGuid, [System.Runtime.InteropServices.InAttribute()] FilterGuidType_t guidType);
        
        /// <summary>
        /// Set an extended property on the local user.
        /// <para>
        /// The client must set these extended properties before calling <see cref="SetLocalUserState"/>. Setting the extended property after setting peer state does not have any effect.
        /// </para><para>
        /// SCA supports "extended properties" that can be added to the Local User. These properties are exchanged with other peers either directly connected or in an SCA session, exactly as is the user ID, or user name properties. At the time of writing this documentation, these properties were not indexable, or queryable. They are essentially opaque data, meaning unless the application understands them, or has another way to interpret the blob, the information can be ignored. Note that because the properties are propagated, the size of the properties is limited. Currently the size is limited to 256 bytes.
        /// </para>
        /// </summary>
        /// <param name="PropertyName">The name of the extended property to set. This can be an arbitrary name identifying the property.</param>
        /// <param name="propertyValue">Value of property can be either 1) a Safearray of bytes (Only 1-byte values supported) 2) a regular WideString Both C++ and Scripting clients always pass through as a Variant, the application is expected to understand it's a safearray or a WideString. If you're writing a .Net client, please see <see href="http://msdn.microsoft.com/en-us/library/07bh84zs.aspx"/>on how to marshal variant types from you're client.</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(4)]
        public virtual extern void SetLocalUserExtendedProperty([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string PropertyName, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] object propertyValue);
        
        /// <summary>
        /// Convert one SCA ID to another.
        /// </summary>
        /// <param name="sessionID">The EUID of a user. Clients may pass NULL to specify "local user".</param>
        /// <param name="type">Type of identifier</param>
        /// <param name="otherID">of type IDT. This is the converted identifier.</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(5)]
        public virtual extern void ConvertSessionID([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string sessionID, [System.Runtime.InteropServices.InAttribute()] IdentifierType_t type, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] out string otherID);
        
        /// <summary>
        /// Get extended properties on the local user.
        /// </summary>
        /// <param name="PropertyName">The name of the property to get. This can be an arbitrary name identifying the property, and "*" to get all extended properties. Note that the values of all extended properties are automatically placed into the local user state XML, when the values change. See the LocalUserState_t structure for more info.</param>
        /// <returns> A Safearray type is returned which contains N numbers of Variant Arrays. If your client doesn't understand Safearray, please see: <see href="http://msdn.microsoft.com/en-us/library/e4bookzw.aspx"/> code samples on how to PInvokeArrays__a.Net client wrapper will convert and pass back as a SAFEARRAY(Variant). If calling from a .Net client, the default marshallers will handle this; please see: <see href="http://msdn.microsoft.com/en-us/library/07bh84zs.aspx"/> for more details.</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(7)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)]
        public virtual extern object GetLocalUserExtendedProperty([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string PropertyName);
        
        /// <summary>
        /// Query the local user state
        /// <para>
        /// The client should call this method to retrieve information about the local subnet or application.
        /// </para>
        /// </summary>
        /// <returns>Retrieves the current user state.</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(8)]
        public virtual extern LocalUserState_t GetLocalUserState();
        
        /// <summary>
        /// Query the subsystems of SCA. Every subsystem of SCA has a unique identifier. It is also recommended, (although not enforced) that SCA subsystem vendors create descriptive XML meta-information for these subsystems which can be retrieved through this method, to aid with discovery of an associated subsystem.
        /// </summary>
        /// <returns>A string containing a list of the available subsystems, and their attributes; for example: Service:{7A37EE68-F0F6-11D3-A8F7-00500425E8A1}; NATTraversal:{A7D64EB5-E1BA-11D3-AE0E-00001B22F490}; TCPDirect:{BF44BFCE-E1BA-11D3-AE0E-00001B22F490}; FirewallDiscovery:{84C46791-E265-11D3-AE0E-00001B22F490}. Each subsystem is subsequently queryable by the "Subsystem Connectivity Interface".</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(9)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
        public virtual extern string GetSubsystemList();
        
        /// <summary>
        /// Query the state of an SCA subsystem.
        /// </summary>
        /// <param name="subsystemID">The GUID of subsystem to get against to from GetSubsystemList()</param>
        /// <param name="stateXML">The associated state of the subsystem, in the form of an XML document. [Note: does not have to be asynchronous--can return immediately].</param>
        /// <param name="params">The parameter can have two forms:<para>     1. A safearray of even number of variants (Bstr).</para><para>     2. A2D X: HY: D safearray of 2 X N variants. It means 'N' number number of parameters regardless of the form (1 or 2).</para></param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(10)]
        public virtual extern void QuerySubsystemState([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string subsystemID, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] out string stateXML, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OptionalAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] object @params);
        
        /// <summary>
        /// Check if a transport is enabled.
        /// </summary>
        /// <param name="transportsToTest">The transports to test.</param>
        /// <returns>Returns an OR'ed value of E<figure />ystemConnectivityFlags_t. Only connectivity modes that are enabled are reported. i.e. If the Multicast modes OR'ed with L<figure />CT_TCPDIRECT are passed as parameters to this method, and if TCPDIRECT is disabled, then the return value will only have the Multicast modes turned on.</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(13)]
        public virtual extern uint IsTransportEnabled([System.Runtime.InteropServices.InAttribute()] uint transportsToTest);
        
        /// <summary>
        /// Check if a transport is visible.
        /// </summary>
        /// <param name="transportsToTest">The transports to test for visibility.</param>
        /// <returns>An OR'ed combination of E<figure />ystemConnectivityFlags_t. Likely to be one of CM_NONE / CM_LAN / CM_TCPDIRECT / CM_LDAP / CM_BLUETOOTH or an OR'ed value of them. Only connectivity modes that are enabled are tested for visibility.</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(14)]
        public virtual extern uint IsTransportVisible([System.Runtime.InteropServices.InAttribute()] uint transportsToTest);
        
        /// <summary>
        /// Enable visibility of the given transport.
        /// </summary>
        /// <param name="transport">The transport to enable.</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(15)]
        public virtual extern void EnableTransportVisibility([System.Runtime.InteropServices.InAttribute()] uint transport);
        
        /// <summary>
        /// Discover servers which are running over the Bluetooth Subnet.
        /// <para>
        /// Discover other servers that are running over the Bluetooth Subnet within proximity of the local machine. This is useful for mobile applications.
        /// </para>
        /// </summary>
        /// <param name="timeout">The time-out, in milliseconds, for a discovery.</param>
        /// <returns>true if the discovery succeeds; otherwise, false.</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(16)]
        public virtual extern bool StartBlueToothDiscovery([System.Runtime.InteropServices.InAttribute()] int timeout);
        
        /// <summary>
        /// Retrieve safety options.
        /// <para>
        /// See the topic, <see cref="IObjectSafety::GetInterfaceSafetyOptions"/>.
        /// </para>
        /// </summary>
        /// <param name="riid">The reference to an interface identifier that specifies an interface to the object  </param>
        /// <param name="pdwSupportedOptions">The address of a variable that the method implementation sets to the set of safety options that the object supports for the interface that riid specifies.</param>
        /// <param name="pdwEnabledOptions">The address of a variable that the method implementation sets to the set of safety options that are currently enabled on the object for the interface that riid specifies.</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void GetInterfaceSafetyOptions([System.Runtime.InteropServices.InAttribute()] ref System.Guid riid, out uint pdwSupportedOptions, out uint pdwEnabledOptions);
        
        /// <summary>
        /// Set safety options.
        /// <para>
        /// See the topic, <see cref="IObjectSafety::SetInterfaceSafetyOptions"/>.
        /// </para>
        /// </summary>
        /// <param name="riid">The reference to an interface identifier that specifies the interface for which safety options are to be set.  </param>
        /// <param name="dwOptionSetMask">The variable that contains a bit mask containing the safety options to set.</param>
        /// <param name="dwEnabledOptions">The variable that contains a bit mask indicating the state of the options specified in dwOptionSetMask.</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void SetInterfaceSafetyOptions([System.Runtime.InteropServices.InAttribute()] ref System.Guid riid, [System.Runtime.InteropServices.InAttribute()] uint dwOptionSetMask, [System.Runtime.InteropServices.InAttribute()] uint dwEnabledOptions);

        // Events
        [method: System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern event _ISTCServiceEvents_StateChangedEventHandler StateChanged;
        [method: System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern event _ISTCServiceEvents_NotifyEventHandler Notify;
    }
}
#pragma warning restore CS1591
