/*
 * Lists fifteen pairing results numbered 0 to 14 in declaration order, so
 * PairingOperationCompleteTrusted is 0 and the default.
 */
using System;
using System.Runtime.CompilerServices;
using System.Security.Permissions;
using System.Runtime.InteropServices.CustomMarshalers;

namespace BrideNo
{
    #region PairingResult_t
    /// <summary>
    ///  Enum PairingResult_t
    /// </summary>
    public enum PairingResult_t
    {

        PairingOperationCompleteTrusted,


        PairingOperationCompleteUntrusted,


        PairingDenied,


        PairingCancelled,


        PairingTimedOut,


        PairingValidPath,


        PairingInvalidPath,


        PairingLocalEntityAmbiguous,


        PairingEntityNotFound,


        PairingTrustNotPresent,


        PairingRemovalNotSupported,


        /// <summary>
        /// PairingBlocked is 11, PairingUnblocked 12 and PairingBlockingNotSupported 13;
        /// PairingTrustUnknown closes the list at 14.
        /// </summary>
        PairingBlocked,


        PairingUnblocked,


        PairingBlockingNotSupported,


        PairingTrustUnknown
    }
    #endregion
}
