/*
 * Gives retention causes explicit values; each auto-abandon member equals RetentionAutoAbandon,
 * 4096, plus a connection cause, as 4096 + 1 = 4097 and 4096 + 2 = 4098.
 */
using System;
using System.Runtime.CompilerServices;
using System.Security.Permissions;
using System.Runtime.InteropServices.CustomMarshalers;

namespace BrideNo
{
    #region RetentionCause_t
    /// <summary>
    ///  Enum RetentionCause_t
    /// </summary>
    public enum RetentionCause_t
    {

        DeviceConnection = 1,


        WiDiConnection = 2,


        RetentionAutoAbandon = 4096,


        DeviceConnectionAutoAbandon = 4097,


        WiDiConnectionAutoAbandon = 4098
    }
    #endregion
}
