/*
 * Lists three local user states, numbered 0 to 2: AcceptingInvitation is 0 and therefore the
 * default, DoNotDisturb is 2.
 */
using System;
using System.Runtime.CompilerServices;
using System.Security.Permissions;
using System.Runtime.InteropServices.CustomMarshalers;

namespace BrideNo
{
    #region LocalUserState_t
    /// <summary>
    ///  Enum LocalUserState_t
    /// </summary>
    public enum LocalUserState_t
    {

        AcceptingInvitation,


        Idle,


        DoNotDisturb
    }
    #endregion
}
