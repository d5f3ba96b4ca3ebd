/*
 * Names eight invite properties numbered 0 to 7 in declaration order, from ipApplicationName at 0
 * to ipMaxOutstandingInvites at 7; inserting or reordering members changes every later value.
 */
using System;
using System.Runtime.CompilerServices;
using System.Security.Permissions;
using System.Runtime.InteropServices.CustomMarshalers;

namespace BrideNo
{
    #region InviteProperty_t
    /// <summary>
    ///  Enum InviteProperty_t
    /// </summary>
    public enum InviteProperty_t
    {

        ipApplicationName,


        ipUserName,


        ipUserFriendlyName,


        ipUserAvatar,


        ipAcceptInviteQueryText,


        ipApplicationActionText,


        ipApplicationAvatar,


        ipMaxOutstandingInvites
    }
    #endregion
}
