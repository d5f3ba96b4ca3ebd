/*
 * Sends trace messages to either the .NET Trace listeners or a per-user log file, and can also
 * copy them to the agent log through the STC API. Registry settings under the current user's hive
 * choose between the two writers. The first Event or Exception call runs SetupLogging under a
 * lock. It reads the provider, the default and per-module levels, the formatting flags, the file
 * name and the rotation limits into static fields that every later call only reads. LogEvent then
 * picks the level for the message's module, drops messages more detailed than that level, adds a
 * timestamp and optional process and caller columns, and passes the text to the chosen writer. The
 * file writer renames the log to a numbered copy when a line or size limit is reached, and keeps
 * the next copy index in the registry. TRACE is defined so that the System.Diagnostics.Trace calls
 * here are compiled in.
 */
#define TRACE

using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Security.Permissions;
using System.Text.RegularExpressions;
using System.Threading;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using Microsoft.Win32;
using Intel.STC.Api;
using System.Windows.Forms;
using System.Reflection;


namespace Intel.Wireless.ConnectCenter.Common
{
    // Static class for all logging and tracing operations
    public static class Logging
    {
        /// <summary>
        /// Name of the HIPY Tracing Windows Registry Sub-Key
        /// </summary>
        private const string REGISTRY_CONNECTCENTER_SUBKEY = @"SOFTWARE\Intel\ConnectCenter\Traces";
        /// <summary>
        /// Names of values read under REGISTRY_CONNECTCENTER_SUBKEY in HKEY_CURRENT_USER. A missing
        /// or empty TraceProvider, or exactly "DotNet", selects System.Diagnostics.Trace; any other
        /// string selects the log file.
        /// </summary>
        private const string REGISTRY_TRACEPROVIDER_VALUE = @"TraceProvider";
        /// <summary>
        /// Level values are integers cast to TraceLevel, where 0 is Off, 1 Error, 2 Warning, 3 Info
        /// and 4 Verbose; a missing module value falls back to the default level.
        /// </summary>
        private const string REGISTRY_TRACELEVELDEFAULT_VALUE = @"TraceLevelDefault";
        private const string REGISTRY_TRACELEVELAPP_VALUE = @"TraceLevelApp";
        private const string REGISTRY_TRACELEVELSTC_VALUE = @"TraceLevelSTC";
        private const string REGISTRY_TRACELEVELCLOUD_VALUE = @"TraceLevelCloud";
        private const string REGISTRY_TRACELEVELPEOPLE_VALUE = @"TraceLevelPeople";
        private const string REGISTRY_TRACELEVELCROWD_VALUE = @"TraceLevelCrowd";
        private const string REGISTRY_TRACELEVELGADGETS_VALUE = @"TraceLevelGadgets";
        private const string REGISTRY_TRACELEVELOPTIONS_VALUE = @"TraceLevelOptions";
        private const string REGISTRY_TRACELEVELFILETRANSFER_VALUE = @"TraceLevelFileTransfer";
        private const string REGISTRY_TRACELEVELCHAT_VALUE = @"TraceLevelChat";
        /// <summary>
        /// Read with Convert.ToBoolean, so an integer value counts as true when nonzero and a
        /// string value must read True or False.
        /// </summary>
        private const string REGISTRY_INCLUDEMODULEINFO_VALUE = @"IncludeMethodInfo";
        private const string REGISTRY_INCLUDEPROCESSINFO_VALUE = @"IncludeProcessInfo";
        /// <summary>
        /// Only used by the file provider; the user name is inserted before a .log or .txt ending,
        /// so each user writes a separate file.
        /// </summary>
        private const string REGISTRY_LOGFILENAME_VALUE = @"LogFileName";
        /// <summary>
        /// A line count or byte size at or above a positive limit triggers rotation, but only when
        /// MaxRotatedLogs is also positive.
        /// </summary>
        private const string REGISTRY_MAXLINECOUNT_VALUE = @"MaxLineCount";
        private const string REGISTRY_MAXLOGFILESIZE_VALUE = @"MaxLogFileSize";
        private const string REGISTRY_MAXROTATEDLOGS_VALUE = @"MaxRotatedLogs";
        /// <summary>
        /// Written back by the logger after each rotation, so the copy numbering continues across
        /// threads, processes and restarts.
        /// </summary>
        private const string REGISTRY_CURRENTROTATEDLOGINDEX_VALUE = @"CurrentRotatedLogIndex";

        /// <summary>
        /// Default name used when LogFileName is absent; the user name is appended before the
        /// extension, giving ICCDash_&lt;user&gt;.log.
        /// </summary>
        private const string REGISTRY_LOGFILENAME = @"ICCDash.log";
        /// <summary>
        /// Default folder prepended when the file name has no directory part; it must keep its
        /// trailing backslash because SetupLogging joins it by plain concatenation.
        /// </summary>
        private const string REGISTRY_LOGFILEPATH = @"C:\Intel\Logs\ConnectCenter\";
        /// <summary>
        /// Compared with String.Equals, which is ordinal and case-sensitive, so "dotnet" in lower
        /// case selects the file provider.
        /// </summary>
        private const string REGISTRY_DOTNETTRACE = @"DotNet";

        /// <summary>
        /// Trace Properties
        /// </summary>
        private static bool s_bTraceReady = false;
        /// <summary>
        /// Set once by SetupLogging and only read afterwards. The process flag, the file name and
        /// the limits are loaded only on the file provider path, so with .NET tracing they keep
        /// these initial values.
        /// </summary>
        private static bool s_bUseDotNet = true;
        private static string s_sLogFilename = null;
        private static bool s_bIncludeModuleInfo = false;
        private static bool s_bIncludeProcessInfo = false;
        /// <summary>
        /// True when at least one module level is above Off; LogEvent then uses the message
        /// module's own level instead of the default.
        /// </summary>
        private static bool s_bUseTraceModules = false;
        private static TraceLevel s_eTraceLevelDefault = TraceLevel.Off;
        /// <summary>
        /// Per-module levels chosen in LogEvent by TraceModule; each one copies the default level
        /// when its registry value is missing.
        /// </summary>
        private static TraceLevel s_eTraceLevelApp = TraceLevel.Off;
        private static TraceLevel s_eTraceLevelSTC = TraceLevel.Off;
        private static TraceLevel s_eTraceLevelCloud = TraceLevel.Off;
        private static TraceLevel s_eTraceLevelPeople = TraceLevel.Off;
        private static TraceLevel s_eTraceLevelCrowd = TraceLevel.Off;
        private static TraceLevel s_eTraceLevelGadgets = TraceLevel.Off;
        private static TraceLevel s_eTraceLevelOptions = TraceLevel.Off;
        private static TraceLevel s_eTraceLevelFileTransfer = TraceLevel.Off;
        private static TraceLevel s_eTraceLevelChat = TraceLevel.Off;

        /// <summary>
        /// Use .Net Framework Trace instead of Dash Trace File??
        /// Depending on .config file, it will be set here
        /// </summary>
        private static TraceSwitch s_appTraceSwitch = new TraceSwitch("App_TraceSwitch", "App.Config file trace switch");
        /// <summary>
        /// Limits for the file provider; zero or a negative value turns the matching check off.
        /// </summary>
        private static long s_lMaxLineCount = -1;
        private static long s_lMaxLogFileSize = -1;
        private static long s_lMaxRotatedLogs = -1;

        // Setting defaults 
        private const long s_lDefaultMaxLineCount = -1;
        /// <summary>
        /// -1 keeps rotation off unless the registry supplies positive values.
        /// </summary>
        private const long s_lDefaultMaxLogFileSize = -1;
        private const long s_lDefaultMaxRotatedLogs = -1;

        /// <summary>
        /// Serializes setup, file writes with rotation, and Trace calls within this process only;
        /// other processes writing the same file or index are not covered.
        /// </summary>
        private static object _lockObj = new object();

        #region " Setup Log "
        /// <summary>
        /// Get Settings for tracing from registry
        /// This should be called once only
        /// </summary>
        /// <returns></returns>
        private static bool SetupLogging()
        {
            // Setup runs at most once per process; LogEvent calls this under the lock. Registry
            // edits made after the first trace therefore take effect only after a restart.
            if (!s_bTraceReady)
            {
                // The provider decides which settings matter. The .NET path reads only the levels
                // and the module flag, while the file path also reads the process flag, the file
                // name and the rotation limits.
                string sTraceProvider = GetTraceProviderSetting();
                if (String.IsNullOrEmpty(sTraceProvider) == true || sTraceProvider.Equals(REGISTRY_DOTNETTRACE) == true)
                {
                    s_bUseDotNet = true;
                    // With .NET tracing the default comes from the App_TraceSwitch in the
                    // application configuration file, not from TraceLevelDefault. It must be set
                    // before GetTraceLevelSettings runs, because that method copies it into
                    // modules that have no value.
                    s_eTraceLevelDefault = s_appTraceSwitch.Level;
                    s_bUseTraceModules = GetTraceLevelSettings();
                    s_bIncludeModuleInfo = GetIncludeModuleSetting();
                }
                else
                {
                    s_bUseDotNet = false;
                    // The registry integer is cast without a range check: 5 or more lets every
                    // message through, and a negative value drops every message.
                    s_eTraceLevelDefault = (TraceLevel)GetTraceLevelDefaultSetting();
                    // Runs after the default is stored, because modules without their own value
                    // copy it.
                    s_bUseTraceModules = GetTraceLevelSettings();
                    s_bIncludeModuleInfo = GetIncludeModuleSetting();
                    s_bIncludeProcessInfo = GetIncludeProcessSetting();
                    s_sLogFilename = GetLogFilenameSetting();
                    s_lMaxLineCount = GetMaxLineCountSetting();
                    s_lMaxLogFileSize = GetMaxLogFileSize();
                    s_lMaxRotatedLogs = GetMaxRotatedLogs();

                    // The log location is prepared only when something can be logged; with
                    // everything Off, no folder is created.
                    if (s_eTraceLevelDefault > (TraceLevel.Off) || s_bUseTraceModules == true)
                    {
                        try
                        {
                            // Without a LogFileName value, the default name gets the same user
                            // suffix here that GetLogFilenameSetting gives a registry name.
                            if (String.IsNullOrEmpty(s_sLogFilename))
                            {
                                s_sLogFilename = REGISTRY_LOGFILENAME;
                                s_sLogFilename = Regex.Replace(s_sLogFilename, ".log$", @"_" + SystemInformation.UserName + ".log");
                                s_sLogFilename = Regex.Replace(s_sLogFilename, ".txt$", @"_" + SystemInformation.UserName + ".txt");
                            }
                            // Example: a registry name D:\Logs\trace.log becomes
                            // D:\Logs\trace_<user>.log and keeps its folder. The default
                            // ICCDash_<user>.log has no folder, so it becomes
                            // C:\Intel\Logs\ConnectCenter\ICCDash_<user>.log.
                            string sDirName = Path.GetDirectoryName(s_sLogFilename);
                            if (String.IsNullOrEmpty(sDirName))
                            {
                                sDirName = REGISTRY_LOGFILEPATH;
                                s_sLogFilename = sDirName + s_sLogFilename;

                            }
                            // CreateDirectory also creates any missing parent folders.
                            if (Directory.Exists(sDirName) == false)
                            {
                                Directory.CreateDirectory(sDirName);
                            }
                        }
                        catch
                        {
                            // Only the default level is switched off here; module levels keep the
                            // values read above.
                            s_eTraceLevelDefault = TraceLevel.Off;
                        }
                    }
                }

                // Marked ready even after a failure above, so setup never runs again in this
                // process.
                s_bTraceReady = true;
            }



            // LogEvent ignores this value; it is true on every return.
            return s_bTraceReady;
        }

        /// <summary>
        /// Opens the key read-only and returns the value as text, or null when the key or value is
        /// missing, which SetupLogging treats as the .NET provider.
        /// </summary>
        private static string GetTraceProviderSetting()
        {
            RegistryKey rkConnectCenter = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(REGISTRY_CONNECTCENTER_SUBKEY, false);
            if (rkConnectCenter != null && rkConnectCenter.GetValue(REGISTRY_TRACEPROVIDER_VALUE) != null)
            {
                return Convert.ToString(rkConnectCenter.GetValue(REGISTRY_TRACEPROVIDER_VALUE));
            }

            return null;
        }

        /// <summary>
        /// Returns the raw integer, or 0 (Off) when absent; only the file provider path calls this.
        /// </summary>
        private static int GetTraceLevelDefaultSetting()
        {
            RegistryKey rkConnectCenter = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(REGISTRY_CONNECTCENTER_SUBKEY, false);
            if (rkConnectCenter != null && rkConnectCenter.GetValue(REGISTRY_TRACELEVELDEFAULT_VALUE) != null)
            {
                return Convert.ToInt32(rkConnectCenter.GetValue(REGISTRY_TRACELEVELDEFAULT_VALUE));
            }

            return (int)TraceLevel.Off;

        }

        /// <summary>
        /// Reads the per-module trace levels (missing ones use Default)
        /// Returns true if any module trace level is on
        /// </summary>
        /// <returns></returns>
        private static bool GetTraceLevelSettings()
        {
            // When the key is missing nothing is assigned, so the module fields keep their initial
            // Off values and the method returns false.
            RegistryKey rkConnectCenter = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(REGISTRY_CONNECTCENTER_SUBKEY, false);
            if (rkConnectCenter != null)
            {
                // Every module follows the same pattern: a missing value copies
                // s_eTraceLevelDefault, and a present value is cast from its integer. Example:
                // default 2 (Warning) with only TraceLevelChat = 4 gives Chat Verbose and every
                // other module Warning.
                if (rkConnectCenter.GetValue(REGISTRY_TRACELEVELAPP_VALUE) == null)
                {
                    s_eTraceLevelApp = s_eTraceLevelDefault;
                }
                else
                {
                    s_eTraceLevelApp = (TraceLevel)Convert.ToInt32(rkConnectCenter.GetValue(REGISTRY_TRACELEVELAPP_VALUE));
                }

                if (rkConnectCenter.GetValue(REGISTRY_TRACELEVELSTC_VALUE) == null)
                {
                    s_eTraceLevelSTC = s_eTraceLevelDefault;
                }
                else
                {
                    s_eTraceLevelSTC = (TraceLevel)Convert.ToInt32(rkConnectCenter.GetValue(REGISTRY_TRACELEVELSTC_VALUE));
                }

                if (rkConnectCenter.GetValue(REGISTRY_TRACELEVELCLOUD_VALUE) == null)
                {
                    s_eTraceLevelCloud = s_eTraceLevelDefault;
                }
                else
                {
                    s_eTraceLevelCloud = (TraceLevel)Convert.ToInt32(rkConnectCenter.GetValue(REGISTRY_TRACELEVELCLOUD_VALUE));
                }

                if (rkConnectCenter.GetValue(REGISTRY_TRACELEVELPEOPLE_VALUE) == null)
                {
                    s_eTraceLevelPeople = s_eTraceLevelDefault;
                }
                else
                {
                    s_eTraceLevelPeople = (TraceLevel)Convert.ToInt32(rkConnectCenter.GetValue(REGISTRY_TRACELEVELPEOPLE_VALUE));
                }

                if (rkConnectCenter.GetValue(REGISTRY_TRACELEVELCROWD_VALUE) == null)
                {
                    s_eTraceLevelCrowd = s_eTraceLevelDefault;
                }
                else
                {
                    s_eTraceLevelCrowd = (TraceLevel)Convert.ToInt32(rkConnectCenter.GetValue(REGISTRY_TRACELEVELCROWD_VALUE));
                }

                if (rkConnectCenter.GetValue(REGISTRY_TRACELEVELGADGETS_VALUE) == null)
                {
                    s_eTraceLevelGadgets = s_eTraceLevelDefault;
                }
                else
                {
                    s_eTraceLevelGadgets = (TraceLevel)Convert.ToInt32(rkConnectCenter.GetValue(REGISTRY_TRACELEVELGADGETS_VALUE));
                }

                if (rkConnectCenter.GetValue(REGISTRY_TRACELEVELOPTIONS_VALUE) == null)
                {
                    s_eTraceLevelOptions = s_eTraceLevelDefault;
                }
                else
                {
                    s_eTraceLevelOptions = (TraceLevel)Convert.ToInt32(rkConnectCenter.GetValue(REGISTRY_TRACELEVELOPTIONS_VALUE));
                }

                if (rkConnectCenter.GetValue(REGISTRY_TRACELEVELFILETRANSFER_VALUE) == null)
                {
                    s_eTraceLevelFileTransfer = s_eTraceLevelDefault;
                }
                else
                {
                    s_eTraceLevelFileTransfer = (TraceLevel)Convert.ToInt32(rkConnectCenter.GetValue(REGISTRY_TRACELEVELFILETRANSFER_VALUE));
                }

                if (rkConnectCenter.GetValue(REGISTRY_TRACELEVELCHAT_VALUE) == null)
                {
                    s_eTraceLevelChat = s_eTraceLevelDefault;
                }
                else
                {
                    s_eTraceLevelChat = (TraceLevel)Convert.ToInt32(rkConnectCenter.GetValue(REGISTRY_TRACELEVELCHAT_VALUE));
                }
            }

            //Sending back if any level is set properly
            if (s_eTraceLevelApp > (TraceLevel.Off) ||
                s_eTraceLevelSTC > (TraceLevel.Off) ||
                s_eTraceLevelCloud > (TraceLevel.Off) ||
                s_eTraceLevelPeople > (TraceLevel.Off) ||
                s_eTraceLevelCrowd > (TraceLevel.Off) ||
                s_eTraceLevelGadgets > (TraceLevel.Off) ||
                s_eTraceLevelOptions > (TraceLevel.Off) ||
                s_eTraceLevelFileTransfer > (TraceLevel.Off) ||
                s_eTraceLevelChat > (TraceLevel.Off))
            {
                // Any module above Off turns on per-module selection, including modules that only
                // inherited a nonzero default; when all are Off, LogEvent uses the default alone.
                return true;
            }
            return false;
        }

        /// <summary>
        /// A missing key or value yields false, so the caller file and method columns are omitted
        /// unless set.
        /// </summary>
        private static bool GetIncludeModuleSetting()
        {
            RegistryKey rkConnectCenter = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(REGISTRY_CONNECTCENTER_SUBKEY, false);
            if (rkConnectCenter != null && rkConnectCenter.GetValue(REGISTRY_INCLUDEMODULEINFO_VALUE) != null)
            {
                return Convert.ToBoolean(rkConnectCenter.GetValue(REGISTRY_INCLUDEMODULEINFO_VALUE));
            }
            return false;
        }

        /// <summary>
        /// Process name, id and thread id are added only when this is true, and it is read only for
        /// the file provider.
        /// </summary>
        private static bool GetIncludeProcessSetting()
        {
            RegistryKey rkConnectCenter = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(REGISTRY_CONNECTCENTER_SUBKEY, false);
            if (rkConnectCenter != null && rkConnectCenter.GetValue(REGISTRY_INCLUDEPROCESSINFO_VALUE) != null)
            {
                return Convert.ToBoolean(rkConnectCenter.GetValue(REGISTRY_INCLUDEPROCESSINFO_VALUE));
            }
            return false;
        }

        /// <summary>
        /// Returns null when unset, so SetupLogging falls back to the default name.
        /// </summary>
        private static string GetLogFilenameSetting()
        {
            RegistryKey rkConnectCenter = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(REGISTRY_CONNECTCENTER_SUBKEY, false);
            if (rkConnectCenter != null && rkConnectCenter.GetValue(REGISTRY_LOGFILENAME_VALUE) != null)
            {
                string sTmpLogFilename = Convert.ToString(rkConnectCenter.GetValue(REGISTRY_LOGFILENAME_VALUE));
                // Update Log File so as not to trample on other users
                sTmpLogFilename = Regex.Replace(sTmpLogFilename, ".log$", @"_" + SystemInformation.UserName + ".log");
                // The $ anchor limits the change to the end of the name; names with any other
                // ending are kept as given, so all users share that file.
                sTmpLogFilename = Regex.Replace(sTmpLogFilename, ".txt$", @"_" + SystemInformation.UserName + ".txt");
                
                return sTmpLogFilename;
            }
            return null;
        }

        /// <summary>
        /// Returns -1 when the key or value is missing, which leaves the line check off.
        /// </summary>
        private static long GetMaxLineCountSetting()
        {
            long lMaxLineCount = s_lDefaultMaxLineCount;
            RegistryKey rkConnectCenter = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(REGISTRY_CONNECTCENTER_SUBKEY, false);
            if (rkConnectCenter != null)
            {
                Object objVal = rkConnectCenter.GetValue(REGISTRY_MAXLINECOUNT_VALUE);
                if (objVal != null)
                {
                    lMaxLineCount = Convert.ToInt64(objVal);
                }
            }
            return lMaxLineCount;
        }
        private static long GetMaxLogFileSize()
        {
            long lMaxLogFileSize = s_lDefaultMaxLogFileSize;
            RegistryKey rkConnectCenter = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(REGISTRY_CONNECTCENTER_SUBKEY, false);
            if (rkConnectCenter != null)
            {
                // Passing the default to GetValue makes a missing value read as -1, which leaves
                // the size check off.
                Object objVal = rkConnectCenter.GetValue(REGISTRY_MAXLOGFILESIZE_VALUE, s_lDefaultMaxLogFileSize);
                if (objVal != null)
                {
                    lMaxLogFileSize = Convert.ToInt64(objVal);
                }
            }
            return lMaxLogFileSize;
        }
        private static long GetMaxRotatedLogs()
        {
            long lMaxRotatedLogs = s_lDefaultMaxRotatedLogs;
            RegistryKey rkConnectCenter = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(REGISTRY_CONNECTCENTER_SUBKEY, false);
            if (rkConnectCenter != null)
            {
                // A missing value reads as -1, which leaves rotation off in LogEventToFile.
                Object objVal = rkConnectCenter.GetValue(REGISTRY_MAXROTATEDLOGS_VALUE, s_lDefaultMaxRotatedLogs);
                if (objVal != null)
                {
                    lMaxRotatedLogs = Convert.ToInt64(objVal);
                }
            }
            return lMaxRotatedLogs;
        }
        #endregion

        #region " Logging "

        /// <summary>
        /// This is the main tracing engine
        /// Posts traces (sMsg) if eLevel is active
        /// eModule corresponds to a Trace Module which corresponds to a TraceLevel (if being used)
        /// If agent logging is enabled or bLogToAgent is set, the trace is also written to agent.log
        /// </summary>
        /// <param name="eModule"></param>
        /// <param name="eLevel"></param>
        /// <param name="sMsg"></param>
        /// <param name="bLogToAgent"></param>
        private static void LogEvent(TraceModule eModule, TraceLevel eLevel, string sMsg, bool bLogToAgent)
        {
            // If we haven't set up our config settings, do so now
            if (!s_bTraceReady)
            {
                // The first trace from any thread triggers setup. Calls that race here wait for
                // the lock, and SetupLogging's own check lets only the first one run it.
                lock (_lockObj)
                {
                    SetupLogging();
                }
            }

            // The default level applies to TraceModule.None, and to every module when per-module
            // selection is off.
            TraceLevel eLevelToUse = s_eTraceLevelDefault;

            // Example: default Off and TraceLevelApp = 3 turn this flag on. An App message at Info
            // is compared with 3 and passes, while a None message is compared with the default Off
            // and is dropped.
            if (s_bUseTraceModules)
            {
                // Get current TraceModule and set that as our TraceLevel
                switch (eModule)
                {
                    case TraceModule.App:
                        eLevelToUse = s_eTraceLevelApp;
                        break;
                    case TraceModule.STC:
                        eLevelToUse = s_eTraceLevelSTC;
                        break;
                    case TraceModule.Cloud:
                        eLevelToUse = s_eTraceLevelCloud;
                        break;
                    case TraceModule.People:
                        eLevelToUse = s_eTraceLevelPeople;
                        break;
                    case TraceModule.Crowd:
                        eLevelToUse = s_eTraceLevelCrowd;
                        break;
                    case TraceModule.Gadgets:
                        eLevelToUse = s_eTraceLevelGadgets;
                        break;
                    case TraceModule.Options:
                        eLevelToUse = s_eTraceLevelOptions;
                        break;
                    case TraceModule.FileTransfer:
                        eLevelToUse = s_eTraceLevelFileTransfer;
                        break;
                    case TraceModule.Chat:
                        eLevelToUse = s_eTraceLevelChat;
                        break;
                    // Modules without a case, such as None, keep the default level chosen above.
                    default:
                        break;
                }
            }

            //Checking if the verbosity given in the trace call and the configured level are matching
            try
            {
                // TraceLevel rises with detail, so a message passes when its level is at most the
                // configured one. A configured Warning (2) lets Error (1) and Warning (2) through
                // and drops Info (3) and Verbose (4).
                if (eLevelToUse >= eLevel)
                {
                    // Log to File?
                    if (s_bUseDotNet)
                    {
                        // PrepareLogEntry runs inside the try, so a failed permission demand or
                        // stack lookup there drops this message before any writer sees it.
                        LogEventWithDotNet(eLevel, PrepareLogEntry(sMsg));
                    }
                    else
                    {
                        LogEventToFile(PrepareLogEntry(sMsg));
                    }
                    // LOG To Agent?
                    if (bLogToAgent || RegistryCurrentUserSettings.AgentLoggingMode > 0)
                    {
                        // Default to Dash AppGuid
                        Guid appguid = STCAssist.DASHBOARD_GUID;
                        // In FTP?? -> set AppGuid to FTP Wrapper
                        if (EqualityComparer<TraceModule>.Default.Equals(eModule, TraceModule.FileTransfer))
                        {
                            // The application id follows the module: FileTransfer and Chat get
                            // their own ids, and every other module gets the dashboard id.
                            appguid = STCAssist.FTP_GUID;
                        }
                        // In Chat?? -> set AppGuid to Chat Wrapper
                        else if (EqualityComparer<TraceModule>.Default.Equals(eModule, TraceModule.Chat))
                        {
                            appguid = STCAssist.CHAT_GUID;
                        }
                        // First determine module of Trace --> match to STCLoggingModule
                        STCLoggingModule stcModule = STCLoggingModule.LogModule_Base;
                        // Cloud and Crowd map to their own agent modules, People and Gadgets both
                        // map to GUI, STC maps to API, and any other module maps to Base.
                        if (EqualityComparer<TraceModule>.Default.Equals(eModule, TraceModule.Cloud))
                        {
                            stcModule = STCLoggingModule.LogModule_Cloud;
                        }
                        else if (EqualityComparer<TraceModule>.Default.Equals(eModule, TraceModule.People))
                        {
                            // GUI expects People or Gadgets -- they are the same
                            stcModule = STCLoggingModule.LogModule_GUI;
                        }
                        else if (EqualityComparer<TraceModule>.Default.Equals(eModule, TraceModule.Gadgets))
                        {
                            // GUI expects People or Gadgets -- they have Gadgets have taken place of People
                            stcModule = STCLoggingModule.LogModule_GUI;
                        }
                        else if (EqualityComparer<TraceModule>.Default.Equals(eModule, TraceModule.Crowd))
                        {
                            stcModule = STCLoggingModule.LogModule_Crowd;
                        }
                        else if (EqualityComparer<TraceModule>.Default.Equals(eModule, TraceModule.STC))
                        {
                            stcModule = STCLoggingModule.LogModule_API;
                        }
                        else
                        {
                            stcModule = STCLoggingModule.LogModule_Base;
                        }
                        // Second determine level of Trace --> match to STCLoggingLevel
                        STCLoggingLevel stcLevel = STCLoggingLevel.LogLevel_Config;
                        // Error maps to Fatal, Warning to Warning, Info to Verbose, and any other
                        // level to Config.
                        if (EqualityComparer<TraceLevel>.Default.Equals(eLevel, TraceLevel.Error))
                        {
                            stcLevel = STCLoggingLevel.LogLevel_Fatal;
                        }
                        else if (EqualityComparer<TraceLevel>.Default.Equals(eLevel, TraceLevel.Warning))
                        {
                            stcLevel = STCLoggingLevel.LogLevel_Warning;
                        }
                        else if (EqualityComparer<TraceLevel>.Default.Equals(eLevel, TraceLevel.Info))
                        {
                            stcLevel = STCLoggingLevel.LogLevel_Verbose;
                        }
                        else
                        {
                            stcLevel = STCLoggingLevel.LogLevel_Config;
                        }
                        // Write to agent.log
                        Intel.STC.Api.STCLogging.WriteAgentLog(appguid, stcModule, stcLevel, sMsg, null, 0, null);
                    }
                }
            }
            catch
            {
                //Do Nothing
            }
        }

        /// <summary>
        /// Prepares the log entry so that it's written in a consistent manner.
        /// </summary>
        /// <param name="msg">The message to log.</param>
        private static string PrepareLogEntry(string msg)
        {
            // Start new log message with current timestamp down to second.
            string buf = DateTime.Now.ToString("MM/dd/yy HH:mm:ss") + " : ";

            // Make sure we have permission to get to Unmanaged Code
            SecurityPermission securityPermission = new SecurityPermission(SecurityPermissionFlag.UnmanagedCode);
            // Demand walks the call stack and throws SecurityException if a caller lacks
            // unmanaged-code permission; the catch in LogEvent then drops the entry.
            securityPermission.Demand();

            // Include Process and Thread in message?
            if (s_bIncludeProcessInfo)
            {
                // Example: a process named App with id 1234 on managed thread 7 gives App(1234:7),
                // padded on the right to 18 characters.
                string sProcessInfo = String.Format("{0}({1}:{2})", Process.GetCurrentProcess().ProcessName, Process.GetCurrentProcess().Id, Thread.CurrentThread.ManagedThreadId);
                buf += String.Format("{0, -18} : ", sProcessInfo);
            }

            // Include Module and Method in message?
            if (s_bIncludeModuleInfo)
            {
                // Frame 0 is this method, frame 1 is LogEvent and frame 2 the public Event or
                // Exception wrapper, so 3 is its caller. Changing the call depth changes which
                // frame is reported.
                int callingFrameIndex = 3;
                // Passing true requests file and line data, which exists only when debug symbols
                // can be loaded; without symbols GetFileName is null and the caller columns are
                // skipped.
                StackFrame callFrame = new StackFrame(callingFrameIndex, true);

                if (callFrame != null && callFrame.GetFileName() != null)
                {
                    // Keeps only the file name; with no backslash, LastIndexOf returns -1 and
                    // Substring(0) keeps the whole string.
                    int index = callFrame.GetFileName().LastIndexOf(@"\");
                    string module = callFrame.GetFileName().Substring(index + 1);
                    // The module, method and line columns are left-aligned to 35, 35 and 5
                    // characters so entries line up in the file.
                    buf += String.Format("{0,-35}: {1,-35}: {2,-5}: ", module, callFrame.GetMethod().Name, callFrame.GetFileLineNumber());
                }
            }

            // Final shape: timestamp, optional process column, optional caller columns, then the
            // message unchanged.
            buf += msg;

            return buf;
        }

        /// <summary>
        /// Removes special characters from the message and returns the first line
        /// if multiple lines are present.
        /// </summary>
        /// <param name="oldMsg">Unclean message.</param>
        /// <returns>A cleaned message.</returns>
        private static string CleanupMsg(string oldMsg)
        {
            string newMsg = oldMsg;

            // First Shorten the message to avoid excessively long messages
            if (newMsg.Length >= 250)
            {
                // Get first 250 charcters only
                newMsg = newMsg.Substring(0, 250);
            }

            // Replace the backslash character
            if (newMsg.Contains(@"\"))
            {
                newMsg = newMsg.Replace(@"\", @"~");
            }

            // Replace any percent characters 
            if (newMsg.Contains("%"))
            {
                newMsg = newMsg.Replace("%", "~");
            }

            // Get first returned string if more than one present
            string[] stringsOut = Regex.Split(newMsg, "\r\n");
            if (stringsOut.Length > 1)
            {
                // Return first string
                return stringsOut[0];
            }

            stringsOut = Regex.Split(newMsg, "\r");
            if (stringsOut.Length > 1)
            {
                // Return first string
                return stringsOut[0];
            }

            stringsOut = Regex.Split(newMsg, "\n");
            if (stringsOut.Length > 1)
            {
                return stringsOut[0];
            }

            return newMsg;
        }

        /// <summary>
        /// returns a string used for an exception log message
        /// </summary>
        /// <param name="ex"></param>
        /// <returns></returns>
        private static string GetMessageForException(Exception ex)
        {
            // Recurses to the innermost exception and reports only its message and stack trace;
            // the text of the outer exceptions is not included.
            if (ex != null)
            {
                // Utilize the innermost (first) exception
                if (ex.InnerException != null)
                {
                    return GetMessageForException(ex.InnerException);
                }

                return String.Format("EXCEPTION CAUGHT: '{0}' {1}", ex.Message, ex.StackTrace);
            }

            // A null exception still produces an entry, so Exception(null) logs this placeholder.
            return "EXCEPTION CAUGHT: ?????";
        }

        /// <summary>
        /// Writes a message to the HIPY trace file.
        /// </summary>
        /// <param name="msg">String to write to the file.</param>
        private static void LogEventToFile(string sMsg)
        {
            try
            {
                // The limit check, rename and write share one lock, so two threads in this process
                // cannot rotate the same file twice.
                lock (_lockObj)
                {
                    // Always appends; a fresh file starts only because rotation has moved the old
                    // one away and the writer then creates it anew.
                    bool append = true;
                    // Rotation runs only with a positive MaxRotatedLogs; with the default -1 the
                    // file grows without limit.
                    if (s_lMaxRotatedLogs > 0)
                    {               
                        // Determine if exceeding log size
                        if (( (s_lMaxLineCount > 0) && (GetLineCount() >= s_lMaxLineCount) ) ||
                            ( (s_lMaxLogFileSize > 0) && (GetLogFileSize() >= s_lMaxLogFileSize) )
                            )
                        {
                            // Example: with MaxRotatedLogs 3 and MaxLineCount 1000, once the file
                            // holds 1000 newline characters the next write renames it to the next
                            // numbered copy and this entry starts a new file. With a line limit
                            // set, each write reads the whole file to count lines.
                            string newLogFile = GetNextRotatedLogName();
                            if (File.Exists(newLogFile))
                            {
                                // File.Move fails when the target exists, so the older copy with
                                // this index is deleted first; this keeps the number of copies
                                // within the limit.
                                File.Delete(newLogFile);
                            }
                            // The file exists at this point: both limit checks return 0 for a
                            // missing file, so a positive limit cannot be met without one.
                            File.Move(s_sLogFilename, newLogFile);
                        }
                    }

                    // Opened and closed for each entry, so the file is not held between writes and
                    // the next rotation can rename it.
                    TextWriter tw = new StreamWriter(s_sLogFilename, append);
                    tw.WriteLine(sMsg);
                    tw.Flush();
                    tw.Close();
                }
            }
            catch
            {
                //Do Nothing
            }
        }

        private static string GetNextRotatedLogName()
        {
            // Example with MaxRotatedLogs 3: a stored 0 gives 1, 1 gives 2, and 2 gives 3, which
            // wraps to 0. With nothing stored, the first copy gets index 1.
            int newRotatedLogIndex = LoadCurrentRotatedLogIndex();
            newRotatedLogIndex++;
            // With a limit of 1, every rotation gets index 0, so only one copy is kept.
            if (newRotatedLogIndex >= s_lMaxRotatedLogs)
            {
                // wrap
                newRotatedLogIndex = 0;
            }

            // Save off the newRotatedLogIndex for subsequent tasks/threads/processes
            SaveCurrentRotatedLogIndex(newRotatedLogIndex);

            // The index goes before the extension, whatever it is. For example, index 2 turns
            // "ICCDash_bob.log" into "ICCDash_bob.002.log" and "ICCDash_bob.txt" into
            // "ICCDash_bob.002.txt".
            return Path.ChangeExtension(s_sLogFilename, newRotatedLogIndex.ToString("d3") + Path.GetExtension(s_sLogFilename));
        }

        /// <summary>
        /// Returns 0 when the key or value is missing.
        /// </summary>
        private static int LoadCurrentRotatedLogIndex()
        {
            int rotatedLogIndex = 0;
            RegistryKey rkConnectCenter = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(REGISTRY_CONNECTCENTER_SUBKEY, false);
            if (rkConnectCenter != null)
            {
                Object objVal = rkConnectCenter.GetValue(REGISTRY_CURRENTROTATEDLOGINDEX_VALUE);
                if (objVal != null)
                {
                    rotatedLogIndex = Convert.ToInt32(objVal);
                }
            }
            return rotatedLogIndex;
        }

        private static void SaveCurrentRotatedLogIndex(int index)
        {
            // Opens the key for writing; if the key is missing nothing is saved, and the next load
            // returns 0 again.
            RegistryKey rkConnectCenter = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(REGISTRY_CONNECTCENTER_SUBKEY, true);
            if (rkConnectCenter != null)
            {
                rkConnectCenter.SetValue(REGISTRY_CURRENTROTATEDLOGINDEX_VALUE, index);
            }
        }

        /// <summary>
        /// Counts newline characters in chunks of 32K characters, so a final line without a newline
        /// is not counted. A missing file gives 0, and any read error returns the count reached so
        /// far.
        /// </summary>
        private static long GetLineCount()
        {
            long lLines = 0;
            try
            {
                FileInfo logFile = new FileInfo(s_sLogFilename);
                if (logFile != null)
                {
                    using (StreamReader sr = logFile.OpenText())
                    {
                        if (sr != null)
                        {
                            int iCount = 0;
                            Char[] buf = new Char[1024 * 32];
                            while ((iCount = sr.Read(buf, 0, buf.Length)) > 0)
                            {
                                for (int i = 0; i < iCount; ++i)
                                {
                                    if (buf[i] == '\n')
                                        ++lLines;
                                }
                            }
                        }
                    }
                }
            }
            catch
            {
            }
            return lLines;
        }
        /// <summary>
        /// Returns the length in bytes, or 0 for a missing file, because FileInfo.Length throws
        /// then and the catch keeps 0.
        /// </summary>
        private static long GetLogFileSize()
        {
            long lSize = 0;
            try
            {
                FileInfo logFile = new FileInfo(s_sLogFilename);
                if (logFile != null)
                {
                    lSize = logFile.Length;
                }
            }
            catch
            {
            }
            return lSize;
        }
        /// <summary>
        /// Error and Warning go to their own Trace methods and every other level to
        /// TraceInformation; these calls compile only because TRACE is defined at the top of the
        /// file.
        /// </summary>
        private static void LogEventWithDotNet(TraceLevel eLevel, string sMsg)
        {
            try
            {
                lock (_lockObj)
                {
                    switch (eLevel)
                    {
                        case TraceLevel.Error:
                            System.Diagnostics.Trace.TraceError(sMsg);
                            break;
                        case TraceLevel.Warning:
                            System.Diagnostics.Trace.TraceWarning(sMsg);
                            break;
                        default:
                            System.Diagnostics.Trace.TraceInformation(sMsg);
                            break;
                    }
                    // Flushes the listeners after each entry, so output already written survives
                    // if the process ends.
                    System.Diagnostics.Trace.Flush();
                }
            }
            catch
            {
                //Do Nothing
            }
        }

        #endregion

        // Write logs to the agent.log with Framework GUID using module and level specified
        public static void WriteAgentLog(STCLoggingModule logModule, STCLoggingLevel logSeverity, string sMsg)
        {
            // Writes straight to the agent log with the framework id, with no setup and no level
            // check.
            STCLogging.WriteAgentLog(STCAssist.FRAMEWORK_GUID, logModule, logSeverity, sMsg, null, 0, null);
        }

        // Write Other App logs to the agent.log with passed-in AppGUID, module and level specified
        public static void WriteAgentLog(Guid appGuid, STCLoggingModule logModule, STCLoggingLevel logSeverity, string sMsg)
        {
            // Same direct write as above, with the caller's application id instead of the
            // framework id.
            STCLogging.WriteAgentLog(appGuid, logModule, logSeverity, sMsg, null, 0, null);
        }

        /// <summary>
        /// Sends an Event Log to the HIPY trace file only if the current TraceModule level is greater or equal than eLevel
        /// </summary>
        /// <param name="eModule"></param>
        /// <param name="eLevel"></param>
        /// <param name="sMsg"></param>
        /// <param name="bLogToAgent"></param>
        public static void Event(TraceModule eModule, TraceLevel eLevel, string sMsg, bool bLogToAgent = false)
        {
            // Each public overload calls LogEvent directly, so its caller stays three frames above
            // PrepareLogEntry, which the caller columns depend on.
            LogEvent(eModule, eLevel, sMsg, bLogToAgent);
        }
        public static void Event(TraceLevel eLevel, string sMsg, bool bLogToAgent = false)
        {
            // Messages without a module always use the default level, even when per-module levels
            // are set.
            LogEvent(TraceModule.None, eLevel, sMsg, bLogToAgent);
        }
        // Default Verbose Trace
        public static void Event(string sMsg, bool bLogToAgent = false)
        {
            // Verbose is the most detailed level, so this logs only when the configured level is
            // Verbose or higher.
            LogEvent(TraceModule.None, TraceLevel.Verbose, sMsg, bLogToAgent);
        }

        /// <summary>
        /// Sends an Exception event to the HIPY trace file.
        /// </summary>
        /// <param name="eModule"></param>
        /// <param name="eLevel"></param>
        /// <param name="ex"></param>
        /// <param name="bLogToAgent"></param>
        public static void Exception(TraceModule eModule, TraceLevel eLevel, Exception ex, bool bLogToAgent = false)
        {
            // The message is built before the level check, so the exception chain is walked even
            // when the entry is then dropped.
            string sMsg = GetMessageForException(ex);
            LogEvent(eModule, eLevel, sMsg, bLogToAgent);
        }
        public static void Exception(TraceLevel eLevel, Exception ex, bool bLogToAgent = false)
        {
            string sMsg = GetMessageForException(ex);
            LogEvent(TraceModule.None, eLevel, sMsg, bLogToAgent);
        }
        // Default Error Trace
        public static void Exception(Exception ex, bool bLogToAgent = false)
        {
            string sMsg = GetMessageForException(ex);
            // Error is the least detailed level, so this passes whenever the configured level is
            // anything above Off.
            LogEvent(TraceModule.None, TraceLevel.Error, sMsg, bLogToAgent);
        }

    }
}
