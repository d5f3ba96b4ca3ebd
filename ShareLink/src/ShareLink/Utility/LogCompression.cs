using System;
using System.IO;
using System.IO.Compression;

namespace ShareLink.Utility
{
    /// <summary>
    /// Gathers the logs that BRIVERIADebug writes under SystemUtil.LocalDataPath for a bug report.
    /// </summary>
    public class LogCompression
    {
        private const string TAG = "LogCompression";
        private const string LOG_PATTERN = "*.log";

        /// <summary>
        /// Zips the log files into a new archive in the temp folder and returns its path; the
        /// caller deletes it.
        /// </summary>
        public string GetNeededLogs()
        {
            string archivePath = Path.Combine(Path.GetTempPath(), "ShareLinkLog_" + DateTime.Now.Ticks + ".zip");
            using (ZipArchive archive = ZipFile.Open(archivePath, ZipArchiveMode.Create))
            {
                if (Directory.Exists(SystemUtil.LocalDataPath))
                {
                    foreach (string log in Directory.GetFiles(SystemUtil.LocalDataPath, LOG_PATTERN))
                    {
                        // The current log is still open for writing, so it is read with sharing.
                        using (FileStream source = new FileStream(log, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                        using (Stream entry = archive.CreateEntry(Path.GetFileName(log)).Open())
                        {
                            source.CopyTo(entry);
                        }
                    }
                }
            }
            BRIVERIADebug.WriteLine(TAG, "logs saved to " + archivePath);
            return archivePath;
        }
    }
}
