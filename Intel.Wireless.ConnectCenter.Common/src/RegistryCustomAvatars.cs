/*
 * Keeps a per-user list of custom avatar file paths under the current user's registry key, storing
 * each path as a value name with empty string data. Avatars rebuilds the list on every read, and
 * AddAvatar and RemoveAvatar write or delete single values.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Microsoft.Win32;

namespace Intel.Wireless.ConnectCenter.Common
{
    public static class RegistryCustomAvatars
    {
        public const string REGISTRY_SUBKEY_CUSTOMAVATARS = @"SOFTWARE\Intel\ConnectCenter\CustomAvatars";

        public static List<string> Avatars
        {
            get
            {
                List<string> avatars = new List<string>();

                using (RegistryKey subKey = Registry.CurrentUser.OpenSubKey(REGISTRY_SUBKEY_CUSTOMAVATARS))
                {
                    if (subKey != null)
                    {
                        string[] valueNames = subKey.GetValueNames();
                        foreach (string avatarPath in valueNames)
                        {
                            // Paths whose files are gone are skipped but stay in the registry, so
                            // they reappear if the file returns.
                            if (File.Exists(avatarPath) && !avatars.Contains(avatarPath))
                            {
                                avatars.Add(avatarPath);
                            }
                        }
                    }
                }

                return avatars;
            }
        }

        public static void AddAvatar(string avatarPath)
        {
            // Because Avatars drops missing files, a stored path whose file is gone is written
            // again; SetValue simply overwrites that value.
            if (!Avatars.Contains(avatarPath))
            {
                RegistryKey subKey = Registry.CurrentUser.OpenSubKey(REGISTRY_SUBKEY_CUSTOMAVATARS, true);
                if (subKey == null)
                {
                    subKey = Registry.CurrentUser.CreateSubKey(REGISTRY_SUBKEY_CUSTOMAVATARS, RegistryKeyPermissionCheck.Default);
                }
                subKey.SetValue(avatarPath, "", RegistryValueKind.String);
                subKey.Close();
            }
        }

        public static void RemoveAvatar(string avatarPath)
        {
            using RegistryKey subKey = Registry.CurrentUser.OpenSubKey(REGISTRY_SUBKEY_CUSTOMAVATARS, true);
            // The stored data is an empty string, not null, so GetValue is non-null for any stored
            // path and null only when it was never stored.
            if (subKey != null && subKey.GetValue(avatarPath) != null)
            {
                subKey.DeleteValue(avatarPath);
            }
        }
    }
}
