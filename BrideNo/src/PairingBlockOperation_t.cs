/*
 * Chooses between two pairing block operations: BlockRequests is 0, and thus the default value,
 * and UnblockRequests is 1.
 */
using System;
using System.Runtime.CompilerServices;
using System.Security.Permissions;
using System.Runtime.InteropServices.CustomMarshalers;

namespace BrideNo
{
    #region PairingBlockOperation_t
    /// <summary>
    ///  Enum PairingBlockOperation_t
    /// </summary>
    public enum PairingBlockOperation_t
    {

        BlockRequests,


        UnblockRequests
    }
    #endregion
}
