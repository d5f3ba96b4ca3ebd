/*
 * Reads and writes this program's per-user settings; each public getter or setter is a thin
 * wrapper over four private helpers. Read opens the key read-only on every call and turns a
 * missing key, a missing value or any exception into null. ReadString and ReadDword then map null
 * or a value of the wrong kind to a default. Write creates the key when needed and swallows every
 * exception, so a failed write keeps the old value and the caller is never told. Nothing is cached
 * between calls.
 */
using System;
using Microsoft.Win32;

namespace ShareLink.Utility
{
    /// <summary>
    /// Settings kept under HKCU\SOFTWARE\BRIVERIA\ShareLink. A value never stored reads as its
    /// default; the ids are made once and kept.
    /// </summary>
    public static class RegistryUtil
    {
        private const string REGISTRY_SUB_KEY = "SOFTWARE\\BRIVERIA\\ShareLink";
        private const string REGISTRY_SAVE_FILE_PATH = "SaveFilePath";
        private const string REGISTRY_USER_ID = "UserID";
        private const string REGISTRY_SESSION_ID = "SessionID";
        private const string REGISTRY_USER_NAME = "UserName";
        private const string REGISTRY_KEYVALUE_DEBUG = "SaveDebugLog";
        private const string REGISTRY_ALPHA_STAGE = "AlphaStage";
        private const string REGISTRY_BETA_STAGE = "BetaStage";
        private const string REGISTRY_SHOULD_RESET = "ShouldReset";
        private const string REGISTRY_LAST_ACTIVE_DATE = "LastActiveDate";
        private const string REGISTRY_TUTORIAL_SHOWN = "TutorialShown";

        public static string GetSaveFilePath()
        {
            // The fallback is the user profile folder plus "\Downloads\Share Link". It is also
            // used when an empty string was stored, because ReadString treats empty as missing.
            return ReadString(REGISTRY_SAVE_FILE_PATH,
                Environment.GetFolderPath(Environment.SpecialFolder.UserProfile) + "\\Downloads\\Share Link");
        }

        public static void setSaveFilePath(string path)
        {
            Write(REGISTRY_SAVE_FILE_PATH, path, RegistryValueKind.String);
        }

        public static string GetUserID()
        {
            return ReadOrCreateID(REGISTRY_USER_ID);
        }

        public static string getSessionID()
        {
            // The session id goes through the same ReadOrCreateID as the user id, so once stored
            // it is returned on every later call and is not renewed per run.
            return ReadOrCreateID(REGISTRY_SESSION_ID);
        }

        public static string getUserName()
        {
            // With no stored name, the machine name is used.
            return ReadString(REGISTRY_USER_NAME, Environment.MachineName);
        }

        public static void setUserName(string name)
        {
            Write(REGISTRY_USER_NAME, name, RegistryValueKind.String);
        }

        /// <summary>
        /// Only exactly 1 turns a mode on.
        /// </summary>
        public static bool IsDebuggingMode()
        {
            // ReadDword gives 0 for a value stored as a string such as "1", so only a DWord of 1
            // counts here.
            return ReadDword(REGISTRY_KEYVALUE_DEBUG) == 1;
        }

        public static void EnableDebuggingMode(bool enable)
        {
            Write(REGISTRY_KEYVALUE_DEBUG, enable ? 1 : 0, RegistryValueKind.DWord);
        }

        public static bool HasAlphaStage()
        {
            return ReadDword(REGISTRY_ALPHA_STAGE) == 1;
        }

        public static void EnableAlphaStage(bool enable)
        {
            Write(REGISTRY_ALPHA_STAGE, enable ? 1 : 0, RegistryValueKind.DWord);
        }

        public static void EnableBetaStage(bool enable)
        {
            Write(REGISTRY_BETA_STAGE, enable ? 1 : 0, RegistryValueKind.DWord);
        }

        /// <summary>
        /// When set, the stored user name is pushed to the platform instead of taken from it.
        /// </summary>
        public static bool ShouldReset()
        {
            return ReadDword(REGISTRY_SHOULD_RESET) == 1;
        }

        public static void SetShouldReset(bool reset)
        {
            Write(REGISTRY_SHOULD_RESET, reset ? 1 : 0, RegistryValueKind.DWord);
        }

        /// <returns>Null until setActiveDate has run, else a date DateTime.Parse reads</returns>
        public static string getLastActiveDate()
        {
            return ReadString(REGISTRY_LAST_ACTIVE_DATE, null);
        }

        public static void setActiveDate()
        {
            Write(REGISTRY_LAST_ACTIVE_DATE, DateTime.Now.ToString("o"), RegistryValueKind.String);
        }

        public static bool ShouldShowTutorial()
        {
            // A missing value reads as 0, so the tutorial is shown until SetTutorialShown has
            // written 1.
            return ReadDword(REGISTRY_TUTORIAL_SHOWN) != 1;
        }

        public static void SetTutorialShown()
        {
            Write(REGISTRY_TUTORIAL_SHOWN, 1, RegistryValueKind.DWord);
        }

        private static string ReadOrCreateID(string name)
        {
            string id = ReadString(name, null);
            // An empty stored id is treated as missing as well. If Write fails, the new GUID is
            // still returned but not kept, so the next call makes a different one.
            if (string.IsNullOrEmpty(id))
            {
                id = Guid.NewGuid().ToString();
                Write(name, id, RegistryValueKind.String);
            }
            return id;
        }

        private static object Read(string name)
        {
            try
            {
                using (RegistryKey key = Registry.CurrentUser.OpenSubKey(REGISTRY_SUB_KEY))
                {
                    // OpenSubKey gives null when the subkey does not exist. GetValue gives null
                    // for a name that is not stored.
                    return key == null ? null : key.GetValue(name);
                }
            }
            catch (Exception)
            {
                // Any failure, such as a denied access, reads the same as a value never stored.
                return null;
            }
        }

        private static string ReadString(string name, string defaultValue)
        {
            string value = Read(name) as string;
            return string.IsNullOrEmpty(value) ? defaultValue : value;
        }

        private static int ReadDword(string name)
        {
            object value = Read(name);
            // A DWord comes back as a boxed int. A string, a QWord (a long) or null all give 0.
            return value is int ? (int)value : 0;
        }

        private static void Write(string name, object value, RegistryValueKind kind)
        {
            try
            {
                // CreateSubKey opens the key for writing and creates any missing part of the path
                // first.
                using (RegistryKey key = Registry.CurrentUser.CreateSubKey(REGISTRY_SUB_KEY))
                {
                    key.SetValue(name, value, kind);
                }
            }
            catch (Exception)
            {
            }
        }
    }
}
