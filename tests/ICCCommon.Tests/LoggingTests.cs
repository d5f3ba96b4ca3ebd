/*
 * Tests Logging's file provider through its registry key and a temporary folder. Configure writes
 * the provider, the file name and extra name/value pairs, then clears the private flag
 * s_bTraceReady so the next Event reads the settings again. The constructor deletes the Traces key
 * so that no earlier values leak in, and Dispose removes the folder. All tests share one registry
 * key and Logging's static state, so they depend on the assembly-wide ban on parallel runs.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using Intel.Wireless.ConnectCenter.Common;
using Microsoft.Win32;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ICCCommon.Tests
{
    /// <summary>
    /// Logging reads its settings from HKCU\SOFTWARE\Intel\ConnectCenter\Traces once per process;
    /// each test writes its own settings and lets the next trace read them again.
    /// </summary>
    public class LoggingTests : IDisposable
    {
        private const string TRACES_KEY = @"SOFTWARE\Intel\ConnectCenter\Traces";
        private readonly string _folder = Path.Combine(Path.GetTempPath(), "icclog-" + Guid.NewGuid().ToString("N"));

        public LoggingTests()
        {
            Directory.CreateDirectory(_folder);
            // Passing false means no exception when the key does not exist yet.
            Registry.CurrentUser.DeleteSubKeyTree(TRACES_KEY, false);
        }

        public void Dispose()
        {
            Directory.Delete(_folder, true);
        }

        private void Configure(string fileName, params object[] nameValuePairs)
        {
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(TRACES_KEY))
            {
                key.SetValue("TraceProvider", "File");
                key.SetValue("LogFileName", Path.Combine(_folder, fileName));
                // The extra arguments alternate name and value, so their count must be even.
                for (int i = 0; i < nameValuePairs.Length; i += 2)
                {
                    // SetValue picks the kind from the value's type: an int is stored as a DWord,
                    // a string as a String.
                    key.SetValue((string)nameValuePairs[i], nameValuePairs[i + 1]);
                }
            }
            // This must come after the key is written, or the next trace would reload the old
            // settings.
            typeof(Logging).GetField("s_bTraceReady", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);
        }

        private string[] LogFiles()
        {
            // The names are sorted so that the expected arrays can list them in a fixed order.
            return Directory.GetFiles(_folder).Select(Path.GetFileName).OrderBy(f => f).ToArray();
        }

        /// <summary>
        /// Single throws unless exactly one unrotated file exists.
        /// </summary>
        private string LiveLog()
        {
            // Rotated logs carry a ".NNN" index before the extension.
            return File.ReadAllText(Directory.GetFiles(_folder).Single(f => !Path.GetFileName(f).Contains(".00")));
        }

        [Fact]
        public void MessagesAboveTheDefaultLevelAreLeftOut()
        {
            // Warning is 2 in TraceLevel. Error (1) and Warning are kept, Info (3) is left out,
            // and so is the message sent through the overload that takes no level.
            Configure("levels.log", "TraceLevelDefault", (int)TraceLevel.Warning);

            Logging.Event(TraceLevel.Error, "error-message");
            Logging.Event(TraceLevel.Warning, "warning-message");
            Logging.Event(TraceLevel.Info, "info-message");
            Logging.Event("verbose-message");

            string log = LiveLog();
            Assert.Contains("error-message", log);
            Assert.Contains("warning-message", log);
            Assert.DoesNotContain("info-message", log);
            Assert.DoesNotContain("verbose-message", log);
            // The user name goes before the extension.
            Assert.Equal("levels_" + Environment.UserName + ".log", LogFiles().Single());
        }

        [Fact]
        public void AModuleLevelOverridesTheDefaultForThatModuleOnly()
        {
            // A default of Off (0) silences the App module and the message that has no module.
            // Only the Cloud module's own Verbose level lets its message through.
            Configure("modules.log", "TraceLevelDefault", (int)TraceLevel.Off, "TraceLevelCloud", (int)TraceLevel.Verbose);

            Logging.Event(TraceModule.Cloud, TraceLevel.Verbose, "cloud-message");
            Logging.Event(TraceModule.App, TraceLevel.Error, "app-message");
            Logging.Event(TraceLevel.Error, "no-module-message");

            string log = LiveLog();
            Assert.Contains("cloud-message", log);
            Assert.DoesNotContain("app-message", log);
            Assert.DoesNotContain("no-module-message", log);
        }

        [Theory]
        [InlineData(".log")]
        [InlineData(".txt")]
        public void AFullLogIsRotatedBesideTheLiveFileAndTheNextMessageKept(string extension)
        {
            // With two lines at most per file, the third message rotates the first two into a file
            // numbered .001, and at most three rotated files are kept.
            Configure("rotate" + extension, "TraceLevelDefault", (int)TraceLevel.Verbose, "MaxLineCount", 2, "MaxRotatedLogs", 3);

            Logging.Event("first");
            Logging.Event("second");
            Logging.Event("third");

            string user = Environment.UserName;
            // A '0' sorts before an 'l' or a 't', so the rotated name comes first for both
            // extensions.
            Assert.Equal(new[] { "rotate_" + user + ".001" + extension, "rotate_" + user + extension }, LogFiles());
            string rotated = File.ReadAllText(Path.Combine(_folder, "rotate_" + user + ".001" + extension));
            Assert.Contains("first", rotated);
            Assert.Contains("second", rotated);
            string live = LiveLog();
            Assert.Contains("third", live);
            Assert.DoesNotContain("first", live);
        }

        [Fact]
        public void TheMethodColumnNamesTheCallerOfEvent()
        {
            // IncludeMethodInfo is stored as the string "True" and not as a DWord.
            Configure("caller.log", "TraceLevelDefault", (int)TraceLevel.Verbose, "IncludeMethodInfo", "True");

            Logging.Event(TraceLevel.Info, "caller-message");

            // Columns are split on ": ". Index 1 is the source file path, 2 is the calling method
            // and 4 is the message; columns 0 and 3 are not checked.
            string[] columns = LiveLog().Split(new[] { ": " }, StringSplitOptions.None).Select(c => c.Trim()).ToArray();
            Assert.EndsWith("LoggingTests.cs", columns[1]);
            Assert.Equal("TheMethodColumnNamesTheCallerOfEvent", columns[2]);
            Assert.Equal("caller-message", columns[4].TrimEnd());
        }
    }
}
