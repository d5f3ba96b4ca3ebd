/*
 * Gives two invite rules explicit values; AcceptMany is 3, so a test for bit 1 matches both
 * members.
 */
using System;
using System.Runtime.CompilerServices;
using System.Security.Permissions;
using System.Runtime.InteropServices.CustomMarshalers;

namespace BrideNo
{
    #region InviteRules_t
    /// <summary>
    ///  Enum InviteRules_t
    /// </summary>
    public enum InviteRules_t
    {

        AcceptOne = 1,


        AcceptMany = 3
    }
    #endregion
}
