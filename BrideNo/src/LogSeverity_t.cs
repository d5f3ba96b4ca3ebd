/*
 * Lists eight severities numbered 0 to 7, from LogSeverityDebugCallWrapper at 0 to
 * LogSeverityDebugPanic at 7; IServiceMonitor's GetLogSeverity and SetLogSeverity pass these
 * values, so the order must not change.
 */
using System;
using System.Runtime.CompilerServices;
using System.Security.Permissions;
using System.Runtime.InteropServices.CustomMarshalers;

namespace BrideNo
{
    #region LogSeverity_t
    /// <summary>
    ///  Enum LogSeverity_t
    /// </summary>
    public enum LogSeverity_t
    {

        LogSeverityDebugCallWrapper,


        LogSeverityDebugDefault,


        LogSeverityDebugInfo,


        LogSeverityDebugWarning,


        LogSeverityDebugError,


        LogSeverityDebugCritical,


        LogSeverityDebugException,


        LogSeverityDebugPanic
    }
    #endregion
}
