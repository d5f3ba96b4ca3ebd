/*
 * Checks FolderVerifier's four results and L10N's culture fallback on the real file system. Each
 * test works on a fresh GUID-named folder or file, so nothing left from other runs can match, and
 * removes it in a finally block. The fallback test also changes the thread's UI culture and puts
 * it back afterwards.
 */
using System;
using System.Globalization;
using System.IO;
using System.Threading;
using Intel.Wireless.ConnectCenter.Common;
using Xunit;

namespace ICCCommon.Tests
{
    public class FolderAndL10NTests
    {
        [Fact]
        public void FolderVerifierTellsEachOfItsFourResults()
        {
            string folder = Path.Combine(Path.GetTempPath(), "iccfolder-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            try
            {
                // An empty path is rejected before the file system is consulted.
                Assert.Equal(FolderVerifier.FolderStatusEnum.NotSpecified, FolderVerifier.IsFolderValid(""));
                Assert.Equal(FolderVerifier.FolderStatusEnum.DoesNotExist, FolderVerifier.IsFolderValid(Path.Combine(folder, "absent")));
                Assert.Equal(FolderVerifier.FolderStatusEnum.Ok, FolderVerifier.IsFolderValid(folder));
                // The probe file is deleted again.
                Assert.Empty(Directory.GetFiles(folder));
                // No file can be made in /proc, whoever runs the test.
                Assert.Equal(FolderVerifier.FolderStatusEnum.NotWriteable, FolderVerifier.IsFolderValid("/proc"));
            }
            finally
            {
                Directory.Delete(folder, true);
            }
        }

        [Fact]
        public void L10NFallsBackFromTheSpecificCultureToItsParent()
        {
            // L10N looks in culture-named folders beside the ICCCommon assembly, so the test files
            // go there and not into a temp folder.
            string baseFolder = Path.GetDirectoryName(typeof(L10N).Assembly.Location);
            string fileName = "l10n-" + Guid.NewGuid().ToString("N") + ".chm";
            string french = Path.Combine(Path.Combine(baseFolder, "fr"), fileName);
            string canadian = Path.Combine(Path.Combine(baseFolder, "fr-CA"), fileName);
            Directory.CreateDirectory(Path.GetDirectoryName(french));
            Directory.CreateDirectory(Path.GetDirectoryName(canadian));
            File.WriteAllText(french, "");
            // The UI culture belongs to the thread and would otherwise leak into later tests that
            // run on it.
            CultureInfo saved = Thread.CurrentThread.CurrentUICulture;
            try
            {
                Thread.CurrentThread.CurrentUICulture = new CultureInfo("fr-CA");
                // Only fr holds the file, so the search misses fr-CA and finds it in the parent
                // culture fr.
                Assert.Equal(french, L10N.FindResourceFileUsingFallback(fileName));

                File.WriteAllText(canadian, "");
                // Once the specific culture's folder holds the file, it wins over the parent.
                Assert.Equal(canadian, L10N.FindResourceFileUsingFallback(fileName));

                // No folder of the culture chain nor the neutral language holds it.
                Thread.CurrentThread.CurrentUICulture = new CultureInfo("de-DE");
                Assert.Null(L10N.FindResourceFileUsingFallback(fileName));
            }
            finally
            {
                // The fr and fr-CA folders stay in place; only the two files are deleted, and
                // File.Delete does not throw when a file is already absent.
                Thread.CurrentThread.CurrentUICulture = saved;
                File.Delete(french);
                File.Delete(canadian);
            }
        }
    }
}
