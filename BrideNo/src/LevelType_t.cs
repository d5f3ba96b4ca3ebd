/*
 * Lists six log levels numbered 0 to 5, from Trace at 0 to Fatal at 5, so a larger value is a
 * later member.
 */
using System;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Security.Permissions;
using System.Runtime.InteropServices.CustomMarshalers;

namespace BrideNo
{
    #region LevelType_t
    /// <summary>
    ///  Enum LevelType_t
    /// </summary>
    public enum LevelType_t
    {

        Trace,


        Debug,


        Informational,


        Warning,


        Error,


        Fatal
    }
    #endregion
}
