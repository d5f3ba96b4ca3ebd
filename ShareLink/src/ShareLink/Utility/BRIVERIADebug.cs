/*
 * Each log line goes to Trace and, under a lock, to one shared StreamWriter. The writer is opened
 * on the first write, with AutoFlush on, and stays open until DeInit. The shorter overloads fill
 * in the Debug type or leave out the tag. Errors opening or writing the file are swallowed.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Text;

namespace ShareLink.Utility
{
    public enum LogType
    {
        Debug,
        Info,
        Warning,
        Error
    }

    /// <summary>
    /// Writes the application log under LocalDataPath. Debug lines are written only in debugging
    /// mode; the other types always are.
    /// </summary>
    public static class BRIVERIADebug
    {
        public static readonly string LogFilePath = SystemUtil.LocalDataPath + "\\ShareLink.log";
        private const long MAX_LOG_FILE_SIZE = 1024 * 1024 * 5; // 5 MB

        /// <summary>
        /// Read once, when the class is first used, so a later change to the setting is not seen by
        /// this process.
        /// </summary>
        private static readonly bool DebuggingMode = RegistryUtil.IsDebuggingMode();
        private static object locker = new object();
        private static StreamWriter Writer = null;

        public static void WriteLine(string tag, string msg)
        {
            WriteLine(LogType.Debug, tag, msg);
        }

        public static void WriteLine(LogType type, string msg)
        {
            WriteLine(type, null, msg);
        }

        public static void WriteLine(LogType type, string tag, string msg)
        {
            if (type == LogType.Debug && !DebuggingMode)
            {
                return;
            }

            // With a null tag, the tag and its space are left out, giving "<time> Info: msg".
            string line = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff") + " " + type
                + (tag == null ? "" : " " + tag) + ": " + msg;
            Trace.WriteLine(line);

            lock (locker)
            {
                try
                {
                    if (Writer == null)
                    {
                        Directory.CreateDirectory(SystemUtil.LocalDataPath);
                        // A log grown past the limit is started again.
                        bool append = !File.Exists(LogFilePath) || new FileInfo(LogFilePath).Length < MAX_LOG_FILE_SIZE;
                        // The size is checked only when the writer opens. A 6 MB file found then
                        // is overwritten (append false), but the file may still grow past 5 MB
                        // while it stays open.
                        Writer = new StreamWriter(LogFilePath, append, Encoding.UTF8);
                        Writer.AutoFlush = true;
                    }
                    Writer.WriteLine(line);
                }
                catch (Exception)
                {
                }
            }
        }

        /// <summary>
        /// Closes the log file; a later WriteLine opens it again.
        /// </summary>
        public static void DeInit()
        {
            lock (locker)
            {
                if (Writer != null)
                {
                    Writer.Close();
                    // Clearing the writer makes the next WriteLine reopen the file and check its
                    // size again.
                    Writer = null;
                }
            }
        }
    }
}
