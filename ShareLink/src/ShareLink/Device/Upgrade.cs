using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Runtime.Serialization;
using System.Threading;
using ShareLink.Dialog;
using ShareLink.Utility;

namespace ShareLink.Device
{
    /// <summary>
    /// Software update: asks the update server (the UpgradeUrl setting) for the newest version,
    /// downloads its installer and starts it.
    /// </summary>
    public static class Upgrade
    {
        private const string TAG = "Upgrade";

        /// <summary>
        /// The update server's answer, as JSON: {"Version":"1.2.0","Url":"http://host/setup.exe"}.
        /// </summary>
        [DataContract]
        public class UpgradeInfo
        {
            [DataMember]
            public string Version;
            [DataMember]
            public string Url;
        }

        /// <summary>
        /// Set by CheckforUpgrade when a newer version is found; StartUpgrade downloads it.
        /// </summary>
        private static UpgradeInfo Latest;
        private static volatile bool StopDownload;

        /// <summary>
        /// Shows confirmDialog when the server names a version newer than this product's. With
        /// inBackground the check runs on its own thread, so a slow server does not hold the UI.
        /// </summary>
        public static void CheckforUpgrade(bool inBackground, CommonDialog confirmDialog)
        {
            Run(inBackground, () =>
            {
                string answer;
                using (WebClient client = new WebClient())
                {
                    answer = client.DownloadString(Properties.Settings.Default.UpgradeUrl);
                }
                UpgradeInfo latest = JsonConvertor.Deserialize<UpgradeInfo>(answer);
                BRIVERIADebug.WriteLine(TAG, "latest " + latest.Version + ", this " + SystemUtil.GetProductVersion());
                if (IsNewer(latest.Version, SystemUtil.GetProductVersion()))
                {
                    Latest = latest;
                    confirmDialog.Show();
                }
            });
        }

        /// <summary>
        /// Downloads the installer found by CheckforUpgrade into the temp folder, showing its
        /// progress in progressDialog, and starts it. StopDownloadUpgrade ends the download.
        /// </summary>
        public static void StartUpgrade(bool inBackground, CommonDialog progressDialog)
        {
            UpgradeInfo latest = Latest;
            if (latest == null)
            {
                return;
            }
            StopDownload = false;
            Run(inBackground, () =>
            {
                string installer = Path.Combine(Path.GetTempPath(), Path.GetFileName(new Uri(latest.Url).LocalPath));
                using (WebResponse response = WebRequest.Create(latest.Url).GetResponse())
                using (Stream source = response.GetResponseStream())
                using (FileStream target = File.Create(installer))
                {
                    // The dialog adds progress to what an earlier download left, so it starts from 0.
                    progressDialog.AddProgress(-progressDialog.ProgressValue);
                    progressDialog.SetContent(SystemUtil.GetString("STR_DOWNLOADING"), response.ContentLength);
                    progressDialog.Show();

                    byte[] buffer = new byte[64 * 1024];
                    int read;
                    while (!StopDownload && (read = source.Read(buffer, 0, buffer.Length)) > 0)
                    {
                        target.Write(buffer, 0, read);
                        progressDialog.AddProgress(read);
                    }
                }

                if (StopDownload)
                {
                    BRIVERIADebug.WriteLine(TAG, "download stopped");
                    File.Delete(installer);
                    return;
                }
                progressDialog.Hide();
                Process.Start(installer);
            });
        }

        public static void StopDownloadUpgrade()
        {
            StopDownload = true;
        }

        /// <summary>
        /// Compares the numeric part of two versions ("1.2.0+build" and "1.2.0-beta" read as 1.2.0).
        /// </summary>
        private static bool IsNewer(string latest, string current)
        {
            Version latestVersion, currentVersion;
            return Version.TryParse(NumericPart(latest), out latestVersion)
                && Version.TryParse(NumericPart(current), out currentVersion)
                && latestVersion > currentVersion;
        }

        private static string NumericPart(string version)
        {
            int end = (version ?? "").IndexOfAny(new char[] { '+', '-', ' ' });
            return end < 0 ? version : version.Substring(0, end);
        }

        private static void Run(bool inBackground, Action job)
        {
            ThreadStart work = () =>
            {
                try
                {
                    job();
                }
                catch (Exception ex)
                {
                    BRIVERIADebug.WriteLine(LogType.Warning, TAG, ex.ToString());
                }
            };
            if (inBackground)
            {
                new Thread(work).Start();
            }
            else
            {
                work();
            }
        }
    }
}
