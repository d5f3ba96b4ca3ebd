/*
 * Lists sixteen invite states numbered 0 to 15 in declaration order, so UnknownStatus is 0 and the
 * default of the enum.
 */
using System;
using System.Runtime.CompilerServices;
using System.Security.Permissions;
using System.Runtime.InteropServices.CustomMarshalers;

namespace BrideNo
{
    #region InviteStatus_t
    /// <summary>
    ///  Enum InviteStatus_t
    /// </summary>
    public enum InviteStatus_t
    {

        UnknownStatus,


        CallbackTest,


        LocalGadgetNotRegistered,


        AttemptingRemoteConnection,


        FailedRemoteConnection,


        WaitingForGadgetResponse,


        WaitingForConnectBack,


        RemoteGadgetNotInstalled,


        RemoteGadgetLaunchFailure,


        RemoteIgnored,


        /// <summary>
        /// InviteTimedOut is 10 and InviteRejectedTooManyInvites is 15; adding a member anywhere
        /// but the end shifts the values that follow.
        /// </summary>
        InviteTimedOut,


        InviteCancelled,


        InviteAccepted,


        InviteRejected,


        GroupInviteComplete,


        InviteRejectedTooManyInvites
    }
    #endregion
}
