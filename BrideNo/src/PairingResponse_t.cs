/*
 * Gives the two answers to a pairing request: AcceptPairingRequest is 0, so an unset value reads
 * as an accept, and RejectPairingRequest is 1.
 */
using System;
using System.Runtime.CompilerServices;
using System.Security.Permissions;
using System.Runtime.InteropServices.CustomMarshalers;

namespace BrideNo
{
    #region PairingResponse_t
    /// <summary>
    ///  Enum PairingResponse_t
    /// </summary>
    public enum PairingResponse_t
    {

        AcceptPairingRequest,


        RejectPairingRequest
    }
    #endregion
}
