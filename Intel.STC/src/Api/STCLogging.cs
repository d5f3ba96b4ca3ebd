using System;
using System.Diagnostics;
using System.Text;
using System.Threading;

using BrideNo;

namespace Intel.STC.Api
{
    /// <summary>
    /// Writes log entries through the platform's logging agent. Logging never throws: when the
    /// agent cannot be reached, entries are dropped and StartAgent returns false.
    /// </summary>
    public static class STCLogging
    {
        /// <summary>
        /// Application GUID under which the API itself logs.
        /// </summary>
        public static readonly Guid FRAMEWORK_APP_GUID = new Guid("{6B1E3A52-0C7D-4F7A-9E64-2B8D5C31A0F9}");

        private static readonly object _lock = new object();
        private static STCAgent _agent = null;
        private static bool _agentFailed = false;

        /// <summary>
        /// The agent is created once; a failed creation is not retried.
        /// </summary>
        private static STCAgent GetAgent()
        {
            lock (_lock)
            {
                if (null == _agent && !_agentFailed)
                {
                    try
                    {
                        _agent = new STCAgent();
                    }
                    catch (Exception)
                    {
                        _agentFailed = true;
                    }
                }
                return _agent;
            }
        }

        public static bool StartAgent(Guid appGuid, string appName, STCLoggingMode mode, string path, int tag, STCLoggingLevel level)
        {
            try
            {
                STCAgent agent = GetAgent();
                if (null == agent)
                    return false;
                agent.StartAgent(appGuid.ToString("B"), appName, (int)mode, path, tag, (int)level, 1, Process.GetCurrentProcess().Id);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        public static void StopAgent(Guid appGuid)
        {
            try
            {
                STCAgent agent = GetAgent();
                if (null != agent)
                    agent.StopAgent(appGuid.ToString("B"));
            }
            catch (Exception) { }
        }

        public static void WriteAgentLog(Guid appGuid, STCLoggingModule module, STCLoggingLevel level, string message)
        {
            WriteAgentLog(appGuid, module, level, message, null, 0, null);
        }

        /// <summary>
        /// data, when given, goes with the entry as text together with its size and checkSum.
        /// </summary>
        public static void WriteAgentLog(Guid appGuid, STCLoggingModule module, STCLoggingLevel level, string message, byte[] data, int checkSum, string internalMsg)
        {
            try
            {
                STCAgent agent = GetAgent();
                if (null == agent)
                    return;
                string dataAsText = (null == data) ? null : Encoding.UTF8.GetString(data);
                agent.WriteLog(appGuid.ToString("B"), (int)module, (int)level, Process.GetCurrentProcess().Id,
                    Thread.CurrentThread.ManagedThreadId, message, (null == data) ? 0 : data.Length, checkSum, dataAsText, internalMsg);
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Diagnostic entries of the API itself.
        /// </summary>
        public static void DebugLogToAgent(Guid appGuid, STCLoggingModule module, STCLoggingLevel level, string message, int checkSum, byte[] data)
        {
            WriteAgentLog(appGuid, module, level, message, data, checkSum, null);
        }
    }
}
