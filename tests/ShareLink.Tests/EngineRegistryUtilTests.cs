/*
 * Checks RegistryUtil's reads and writes under the current user's key. The first test deletes the
 * key tree and expects defaults: the machine name as user name, a save path under the user
 * profile, no last active date, the tutorial due, and every flag off. It also expects the ids to
 * be made on the first read and kept after that. The second test writes each setting and reads it
 * back, turning flags off again afterwards.
 */
using System;
using Microsoft.Win32;
using ShareLink.Utility;
using Xunit;

namespace ShareLink.Tests
{
    [Collection("Engine")]
    public class EngineRegistryUtilTests
    {
        [Fact]
        public void ValuesNeverStoredReadAsDefaults()
        {
            // Passing false means a missing key raises no error.
            Registry.CurrentUser.DeleteSubKeyTree("SOFTWARE\\BRIVERIA\\ShareLink", false);

            Assert.Equal(Environment.MachineName, RegistryUtil.getUserName());
            Assert.StartsWith(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), RegistryUtil.GetSaveFilePath());
            Assert.Null(RegistryUtil.getLastActiveDate());
            Assert.True(RegistryUtil.ShouldShowTutorial());
            Assert.False(RegistryUtil.IsDebuggingMode());
            Assert.False(RegistryUtil.HasAlphaStage());
            Assert.False(RegistryUtil.ShouldReset());

            // The ids are made once and kept
            string uid = RegistryUtil.GetUserID();
            string sid = RegistryUtil.getSessionID();
            Assert.False(string.IsNullOrEmpty(uid));
            // The user id and the session id are made separately and must differ.
            Assert.NotEqual(uid, sid);
            Assert.Equal(uid, RegistryUtil.GetUserID());
            Assert.Equal(sid, RegistryUtil.getSessionID());
        }

        [Fact]
        public void StoredValuesReadBack()
        {
            RegistryUtil.setUserName("Kitchen PC");
            Assert.Equal("Kitchen PC", RegistryUtil.getUserName());

            RegistryUtil.setSaveFilePath("/tmp/received");
            Assert.Equal("/tmp/received", RegistryUtil.GetSaveFilePath());

            RegistryUtil.setActiveDate();
            // The active date is stored as text that DateTime.Parse reads back, and it must be
            // within a minute of now.
            Assert.True((DateTime.Now - DateTime.Parse(RegistryUtil.getLastActiveDate())).TotalMinutes < 1);

            RegistryUtil.SetTutorialShown();
            Assert.False(RegistryUtil.ShouldShowTutorial());

            RegistryUtil.SetShouldReset(true);
            Assert.True(RegistryUtil.ShouldReset());
            RegistryUtil.SetShouldReset(false);
            Assert.False(RegistryUtil.ShouldReset());

            RegistryUtil.EnableAlphaStage(true);
            Assert.True(RegistryUtil.HasAlphaStage());
            // Turned off again so later tests find the flag unset.
            RegistryUtil.EnableAlphaStage(false);

            RegistryUtil.EnableDebuggingMode(true);
            Assert.True(RegistryUtil.IsDebuggingMode());
            RegistryUtil.EnableDebuggingMode(false);
            Assert.False(RegistryUtil.IsDebuggingMode());
        }
    }
}
