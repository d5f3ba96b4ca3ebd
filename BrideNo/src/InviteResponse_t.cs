/*
 * Lists four responses to an invitation, numbered 0 to 3 in order, so AcceptInvitation is 0 and
 * HandOffToOtherInstance is 3.
 */
using System;
using System.Runtime.CompilerServices;
using System.Security.Permissions;
using System.Runtime.InteropServices.CustomMarshalers;

namespace BrideNo
{
    #region InviteResponse_t
    /// <summary>
    ///  Enum InviteResponse_t
    /// </summary>
    public enum InviteResponse_t
    {

        AcceptInvitation,


        RejectInvitation,


        TimedOutInvitation,


        HandOffToOtherInstance
    }
    #endregion
}
