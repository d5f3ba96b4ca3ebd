/*
 * Lists three identifier kinds, numbered from 0 in declaration order: SessionIDType 0, UserIDType
 * 1, DeviceIDType 2.
 */
using System;
using System.Runtime.CompilerServices;
using System.Security.Permissions;
using System.Runtime.InteropServices.CustomMarshalers;

namespace BrideNo
{
    #region IdentifierType_t
    /// <summary>
    ///  Enum IdentifierType_t
    /// </summary>
    public enum IdentifierType_t
    {

        SessionIDType,


        UserIDType,


        DeviceIDType,
    }
    #endregion
}
