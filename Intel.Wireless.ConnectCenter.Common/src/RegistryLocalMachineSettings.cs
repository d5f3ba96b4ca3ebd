using System;
using Microsoft.Win32;

namespace Intel.Wireless.ConnectCenter.Common
{
    /// <summary>
    /// Reads product install and version values from HKEY_LOCAL_MACHINE. Every getter opens its key
    /// afresh on each call and returns a default instead of throwing when the key or value is
    /// absent.
    /// </summary>
    public static class RegistryLocalMachineSettings
    {
        //GUID of Dashboard gadget
        private static string REGISTRY_SUBKEY_GADGET = @"SOFTWARE\Intel\STC\Gadgets\";

        //Intel Generic API
        private static string REGISTRY_SUBKEY_STC = @"SOFTWARE\Intel\STC\";
        /// <summary>
        /// Holds the driver build number under the value name "TIC", separate from the STC key used
        /// for version and install location.
        /// </summary>
        private static string REGISTRY_SUBKEY_WIFI = @"SOFTWARE\Intel\Wireless\Install";
        private static string REGISTRY_VALUE_WIFIBUILDNUMBER = "TIC";
        private static string REGISTRY_VALUE_CCFVERSION = "CCFVersion";

        private static string REGISTRY_VALUE_NOUIINTEGRATION = "NoUIIntegration";
        private static string REGISTRY_VALUE_INSTALLLOCATION = "InstallLocation";

        /// <summary>
        /// Getter for TIC, Intel Centrino Wireless Driver build number
        /// looked up from the registry.
        /// </summary>
        /// <remarks>If the registry key or value is missing return
        /// an empty string.</remarks>
        public static string WiFiBuildNumber
        {
            get
            {
                // The key is reopened on every property read, so a value changed by an installer
                // is seen on the next read without restarting.
                using RegistryKey WifiRegSubKey = Registry.LocalMachine.OpenSubKey(REGISTRY_SUBKEY_WIFI);
                if (WifiRegSubKey != null
                    && WifiRegSubKey.GetValue(REGISTRY_VALUE_WIFIBUILDNUMBER) != null)
                {
                    // Convert.ToString turns a DWORD or string value into text, so either registry
                    // type yields a usable result.
                    return Convert.ToString(WifiRegSubKey.GetValue(REGISTRY_VALUE_WIFIBUILDNUMBER));
                }
                else
                {
                    return string.Empty;
                }
            }
        }

        /// <summary>
        /// Getter for CCFProductVersion looked up from the registry.
        /// </summary>
        /// <remarks>If the registry key or value is missing return
        /// an empty string.</remarks>
        public static string CCFProductVersion
        {
            get
            {
                // The same STC key also holds InstallLocation; both getters read it independently.
                using RegistryKey StcRegSubKey = Registry.LocalMachine.OpenSubKey(REGISTRY_SUBKEY_STC);
                if (StcRegSubKey != null
                    && StcRegSubKey.GetValue(REGISTRY_VALUE_CCFVERSION) != null)
                {
                    return Convert.ToString(StcRegSubKey.GetValue(REGISTRY_VALUE_CCFVERSION));
                }
                else
                {
                    return string.Empty;
                }
            }
        }

        /// <summary>
        /// Getter for NoUIIntegration IPCPT entry.
        /// </summary>
        /// <remarks>If the registry key or value is missing return
        /// 0 which means UI Integration is enabled.</remarks>
        public static int NoUIIntegration(string strGuid)
        {
            // strGuid is appended directly to the gadgets path, which already ends with a
            // backslash, so pass the bare GUID with no leading separator.
            using RegistryKey GadgetRegSubKey = Registry.LocalMachine.OpenSubKey(REGISTRY_SUBKEY_GADGET + strGuid);
            if (GadgetRegSubKey != null && GadgetRegSubKey.GetValue(REGISTRY_VALUE_NOUIINTEGRATION) != null)
            {
                // Convert.ToInt32 accepts a DWORD or a numeric string; a non-numeric string value
                // throws FormatException to the caller.
                return Convert.ToInt32(GadgetRegSubKey.GetValue(REGISTRY_VALUE_NOUIINTEGRATION));
            }
            else
            {
                // A missing key or value counts as 0, meaning integration stays enabled by
                // default.
                return 0;
            }
        }

        /// <summary>
        /// Getter for InstallLocation IPCPT entry.
        /// </summary>
        /// <remarks>If the registry key or value is missing return
        /// string.Empty.</remarks>
        public static string InstallLocation
        {
            get
            {
                // Callers append file names straight onto this value, so it must end with a path
                // separator to form a valid path.
                RegistryKey StcRegSubKey = Registry.LocalMachine.OpenSubKey(REGISTRY_SUBKEY_STC);
                if (StcRegSubKey != null && StcRegSubKey.GetValue(REGISTRY_VALUE_INSTALLLOCATION) != null)
                {
                    return Convert.ToString(StcRegSubKey.GetValue(REGISTRY_VALUE_INSTALLLOCATION));
                }
                else
                {
                    return string.Empty;
                }
            }
        }
    }
}
