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
    [System.Runtime.InteropServices.ComSourceInterfaces(typeof(BrideNo._ISTCInviteEvents))]
    [System.Runtime.InteropServices.Guid("94434C82-087A-4AC7-A713-3C4577EB63B9")]
    [System.Runtime.InteropServices.TypeLibType(System.Runtime.InteropServices.TypeLibTypeFlags.FCanCreate)]
    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.None)]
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
}
#pragma warning restore CS1591
