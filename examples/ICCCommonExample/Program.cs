using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Threading;
using Intel.Wireless.ConnectCenter.Common;
using Microsoft.Win32;

namespace ICCCommonExample
{
    /// <summary>
    /// Shows the ICCCommon jobs that run without WPF or the platform: a log written through
    /// Logging, per-user settings and custom avatars kept in the registry, a folder check and a
    /// localised file found through the culture fallback.
    /// </summary>
    class Program
    {
        static void Main(string[] args)
        {
            string folder = Path.Combine(Path.GetTempPath(), "ICCCommonExample");
            Directory.CreateDirectory(folder);

            // Logging: a per-user log file at Info level, as the Traces key sets it.
            using (RegistryKey traces = Registry.CurrentUser.CreateSubKey(@"SOFTWARE\Intel\ConnectCenter\Traces"))
            {
                traces.SetValue("TraceProvider", "File");
                traces.SetValue("TraceLevelDefault", (int)TraceLevel.Info);
                traces.SetValue("LogFileName", Path.Combine(folder, "Example.log"));
            }
            Logging.Event(TraceModule.App, TraceLevel.Info, "The example has started.");
            Logging.Event(TraceModule.App, TraceLevel.Verbose, "Left out: above the Info level.");
            string log = Path.Combine(folder, "Example_" + Environment.UserName + ".log");
            Console.WriteLine("Log {0}:", log);
            Console.Write(File.ReadAllText(log));

            // Settings of the current user.
            RegistryCurrentUserSettings.DoNotDisturb = true;
            RegistryCurrentUserSettings.FileTransferLastPathLocation = folder;
            Console.WriteLine("Do not disturb: {0}; last transfer folder: {1}",
                RegistryCurrentUserSettings.DoNotDisturb, RegistryCurrentUserSettings.FileTransferLastPathLocation);

            // Custom avatars: only stored files that still exist are listed.
            string avatar = Path.Combine(folder, "MyAvatar.png");
            File.WriteAllBytes(avatar, new byte[0]);
            RegistryCustomAvatars.AddAvatar(avatar);
            RegistryCustomAvatars.AddAvatar(Path.Combine(folder, "Deleted.png"));
            Console.WriteLine("Custom avatars: {0}", string.Join(", ", RegistryCustomAvatars.Avatars));

            // Folder check.
            Console.WriteLine("Folder {0}: {1}", folder, FolderVerifier.IsFolderValid(folder));
            Console.WriteLine("Folder {0}: {1}", "/proc", FolderVerifier.IsFolderValid("/proc"));

            // Localised file: fr-CA falls back to the fr folder beside the program.
            Thread.CurrentThread.CurrentUICulture = new CultureInfo("fr-CA");
            string readme = L10N.FindResourceFileUsingFallback("Readme.txt");
            Console.WriteLine("Readme for fr-CA: {0}", readme);
            Console.Write(File.ReadAllText(readme));
        }
    }
}
