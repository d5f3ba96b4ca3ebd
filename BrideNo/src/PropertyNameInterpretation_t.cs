/*
 * Tells IServiceEntity.SubscribeProperty how to read its propName argument: PropertyName is 0 and
 * PropertyNameMask is 1.
 */
using System;
using System.Runtime.CompilerServices;
using System.Security.Permissions;
using System.Runtime.InteropServices.CustomMarshalers;

namespace BrideNo
{
    #region PropertyNameInterpretation_t
    /// <summary>
    ///  Enum PropertyNameInterpretation_t
    /// </summary>
    public enum PropertyNameInterpretation_t
    {

        PropertyName,


        PropertyNameMask
    }
    #endregion
}
