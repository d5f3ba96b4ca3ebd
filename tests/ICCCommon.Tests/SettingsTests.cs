/*
 * Tests RegistryCurrentUserSettings and RegistryCustomAvatars against the real HKCU. The
 * constructor deletes the whole ConnectCenter subtree, so every test starts from the defaults;
 * this also wipes the Traces key that LoggingTests writes, which works only because tests are not
 * run in parallel. Each test first checks the values read back before anything is stored, then
 * writes and reads them again.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows;
using Intel.Wireless.ConnectCenter.Common;
using Microsoft.Win32;
using Xunit;

namespace ICCCommon.Tests
{
    public class SettingsTests
    {
        public SettingsTests()
        {
            // Passing false means no exception when the subtree is already absent.
            Registry.CurrentUser.DeleteSubKeyTree(@"SOFTWARE\Intel\ConnectCenter", false);
        }

        // The window position and size are left out: Mono's registry does not store a double
        // as a string value, as they are written.
        [Fact]
        public void CurrentUserSettingsGiveTheirDefaultsUntilStoredThenReadBack()
        {
            Assert.False(RegistryCurrentUserSettings.DoNotDisturb);
            Assert.True(RegistryCurrentUserSettings.EnableApplicationSoundEffects);
            // Whether the tray icon setting exists is tracked apart from its value. Writing false
            // below still makes it exist.
            Assert.False(RegistryCurrentUserSettings.ShowApplicationTrayIconSettingExists);
            // The point (-1, -1) and a null size stand for no stored location and no stored size.
            Assert.Equal(new Point(-1, -1), RegistryCurrentUserSettings.AppStartupLocation);
            Assert.Null(RegistryCurrentUserSettings.AppStartupSize);

            RegistryCurrentUserSettings.DoNotDisturb = true;
            RegistryCurrentUserSettings.EnableApplicationSoundEffects = false;
            RegistryCurrentUserSettings.FileTransferLastPathLocation = @"/home/user/Received";
            RegistryCurrentUserSettings.PeopleFilter = 3;
            RegistryCurrentUserSettings.ShowApplicationTrayIcon = false;

            Assert.True(RegistryCurrentUserSettings.DoNotDisturb);
            Assert.False(RegistryCurrentUserSettings.EnableApplicationSoundEffects);
            Assert.Equal(@"/home/user/Received", RegistryCurrentUserSettings.FileTransferLastPathLocation);
            Assert.Equal(3, RegistryCurrentUserSettings.PeopleFilter);
            Assert.True(RegistryCurrentUserSettings.ShowApplicationTrayIconSettingExists);
            Assert.False(RegistryCurrentUserSettings.ShowApplicationTrayIcon);
        }

        [Fact]
        public void CustomAvatarsListOnlyStoredFilesThatStillExist()
        {
            string folder = Path.Combine(Path.GetTempPath(), "iccavatars-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            try
            {
                string kept = Path.Combine(folder, "kept.png");
                string removed = Path.Combine(folder, "removed.png");
                string missing = Path.Combine(folder, "missing.png");
                File.WriteAllText(kept, "");
                File.WriteAllText(removed, "");

                // The subtree deleted in the constructor held the avatar list, so it starts empty.
                Assert.Empty(RegistryCustomAvatars.Avatars);

                RegistryCustomAvatars.AddAvatar(kept);
                RegistryCustomAvatars.AddAvatar(removed);
                // A path whose file does not exist is accepted but never listed, because Avatars
                // shows only files that still exist.
                RegistryCustomAvatars.AddAvatar(missing);
                // Adding the same path a second time still lists it once.
                RegistryCustomAvatars.AddAvatar(kept);
                // The listing order is not relied on, so it is sorted before comparing.
                Assert.Equal(new[] { kept, removed }, RegistryCustomAvatars.Avatars.OrderBy(a => a).ToArray());

                RegistryCustomAvatars.RemoveAvatar(removed);
                // Removing a path that is no longer stored raises no error.
                RegistryCustomAvatars.RemoveAvatar(removed);
                Assert.Equal(new[] { kept }, RegistryCustomAvatars.Avatars.ToArray());
            }
            finally
            {
                Directory.Delete(folder, true);
            }
        }
    }
}
