using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Management;
using System.Net.NetworkInformation;
using System.Security.Cryptography;
using System.Text;
using Microsoft.Win32;

namespace ShareLinkService
{
    public static class SystemUtil
    {
        static string TAG = "SystemUtil";
        public static string LocalDataPath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.LocalApplicationData) + "\\Share Link";
        //  reg file
        static string REGISTRY_SUB_KEY = "SOFTWARE\\\\BRIVERIA\\\\ShareLink";
        static string REGISTRY_KEYVALUE_DEBUG = "SaveDebugLog";
        static string REGISTRY_ALPHA_STAGE = "AlphaStage";
        //  Device id path
        static string DeviceIDPath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.ProgramFilesX86) + "\\BRIVERIA\\Share Link\\DeviceID";

        /// <summary>
        /// Returns the baseboard serial followed by the ProcessorID of CPU0, with no separator. A
        /// missing serial adds nothing, so the result is then the processor ID alone. WMI errors
        /// are not caught here.
        /// </summary>
        public static string getHardWareID()
        {
            ManagementObjectSearcher st = new ManagementObjectSearcher("select * from  Win32_Processor");
            ManagementObject mo = new ManagementObject("Win32_Processor.DeviceID='CPU0'");

            string baseBoardSerial = "";

            ManagementScope scope = new ManagementScope("\\\\" + System.Environment.MachineName + "\\root\\cimv2");
            // Connects explicitly to the local machine's root\cimv2 namespace before reading the
            // baseboard object.
            scope.Connect();
            ManagementObject wmiClass = new ManagementObject(scope, new ManagementPath("Win32_BaseBoard.Tag=\"Base Board\""), new ObjectGetOptions());
            foreach (PropertyData propertyData in wmiClass.Properties)
            {
                if (propertyData.Name == "SerialNumber")
                {
                    baseBoardSerial = Convert.ToString(propertyData.Value);
                }
            }

            return baseBoardSerial + mo.GetPropertyValue("ProcessorID").ToString();
        }

        /// <summary>
        /// Return product version;
        /// </summary>
        /// <returns></returns>
        public static string GetProductVersion()
        {
            System.Reflection.Assembly executingAssembly;
            executingAssembly = System.Reflection.Assembly.GetExecutingAssembly();
            System.Diagnostics.FileVersionInfo AssemblyInfo = System.Diagnostics.FileVersionInfo.GetVersionInfo(executingAssembly.Location);

            return AssemblyInfo.ProductVersion;
        }

        /// <summary>
        /// get display language
        /// </summary>
        /// <returns></returns>
        public static string GetDisplayLanguage()
        {


            CultureInfo culture = CultureInfo.InstalledUICulture;
            Console.WriteLine("Installed Language Info:{0}", culture.Name);


            culture = CultureInfo.CurrentCulture;
            Console.WriteLine("Current Language Info: {0}", culture.Name);

            // Lowercased UI culture name, e.g. "en-US" becomes "en-us". The two console lines
            // above only log and do not affect the result.
            String sLanguage = CultureInfo.CurrentUICulture.Name.ToLower();

            return sLanguage;
        }

        /// <summary>
        /// Get device id from cache or hardware id;
        /// the hardware id may be different and lead to different device id. it shuold be cached;
        /// </summary>
        /// <returns></returns>
        public static string GetDeviceID()
        {
            // The saved file takes priority because the hardware ID can change between runs.
            string sDeviceID = null;
            //  read device id in Share Link file folder (program files);
            try
            {
                // Only the first line is used. A missing or unreadable file is ignored, and the ID
                // falls back to hardware.
                using (StreamReader sr = new StreamReader(DeviceIDPath, Encoding.UTF8))
                {
                    sDeviceID = sr.ReadLine();
                }
            }
            catch { }
            //  if no exist or empty file, get id from hardware id,;
            if (sDeviceID == null || sDeviceID.Length == 0)
                sDeviceID = getHardWareID();

            return sDeviceID;
        }

        /// <summary>
        /// Get local debugging mode
        /// If value is 1, put to debugging mode
        /// </summary>

        public static bool IsDebuggingMode()
        {
            int iModeKey = RegReadDwordVal(REGISTRY_KEYVALUE_DEBUG, 0);

            // Only exactly 1 enables the mode. A missing value, 0, or any other number gives
            // false.
            if (1 != iModeKey)
                return false;

            return true;
        }
        /// <summary>
        /// Get a registry value of dword
        /// </summary>
        /// <param name="KeyName"></param>
        /// <returns></returns>
        private static int RegReadDwordVal(string KeyName, int idefault)
        {
            try
            {
                RegistryKey regKey = Registry.CurrentUser.OpenSubKey(REGISTRY_SUB_KEY);
                if (null == regKey)
                    return idefault;

                // A value of another type fails the cast, and the catch returns the default.
                object val = regKey.GetValue(KeyName, idefault);

                regKey.Close();

                return (int)val;
            }
            catch (Exception)
            {
                return idefault;
            }
        }

        /// <summary>
        /// Get state of alpha stage 
        /// If value is 1, put to alpha stage
        /// </summary>
        public static bool HasAlphaStage()
        {
            int iModeKey = RegReadDwordVal(REGISTRY_ALPHA_STAGE, 0);

            if (1 != iModeKey)
                return false;

            return true;
        }
    }
}
