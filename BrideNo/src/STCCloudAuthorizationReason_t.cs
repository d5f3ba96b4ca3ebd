/*
 * Lists eighteen cloud authorization reasons numbered 0 to 17 in declaration order, so StcFailed
 * is 0 and the default value.
 */
using System;
using System.Runtime.CompilerServices;
using System.Security.Permissions;
using System.Runtime.InteropServices.CustomMarshalers;

namespace BrideNo
{
    #region STCCloudAuthorizationReason_t
    /// <summary>
    ///  Enum STCCloudAuthorizationReason_t
    /// </summary>
    public enum STCCloudAuthorizationReason_t
    {

        StcFailed,


        StcUserAuthenticationRequired,


        StcUserReauthenticationRequired,


        StcUserRegistrationRequired,


        StcDeviceRegistrationRequired,


        StcApplicationRegistrationRequired,


        StcSessionCertificateRequired,


        StcCloudServiceConnectionRequired,


        /// <summary>
        /// The StcProgress members run from 8 to 14, after the requirement members at 1 to 7;
        /// StcErrorAuthorizationProcessExpired is 15, StcInvalidApiId 16 and StcInvalidApiKey 17,
        /// and inserting a member earlier shifts them all.
        /// </summary>
        StcProgressExistingCloudAuthorization,


        StcProgressUserRegistration,


        StcProgressDeviceRegistration,


        StcProgressApplicationRegistration,


        StcProgressCreateSessionCertificate,


        StcProgressAuthorizationCompleted,


        StcProgressApplicationRegistrationCompleted,


        StcErrorAuthorizationProcessExpired,


        StcInvalidApiId,


        StcInvalidApiKey
    }
    #endregion
}
