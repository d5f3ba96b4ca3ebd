/*
 * Gathers machine and application facts for the rest of the program: a hardware identifier from
 * WMI, the product version, the UI language, localized resource strings and a device ID.
 * GetDeviceID prefers the first line of a DeviceID file under the program folder and falls back to
 * getHardWareID when that read fails or is empty. OpenSavePathFolder opens the save folder that
 * RegistryUtil reports, on its own thread. The path fields are computed once, from special
 * folders.
 */
using System;
using System.Reflection;
using System.Windows;
using System.IO;
using System.Management;
using System.Diagnostics;
using System.Threading;
using System.Text;
using System.Globalization;

namespace ShareLink.Utility
{
    public static class SystemUtil
    {
        private const string TAG = "SystemUtil";
        /// <summary>
        /// LocalDataPath has no trailing backslash while APPPath ends with one, so callers joining
        /// names onto them must differ.
        /// </summary>
        public static string LocalDataPath = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + "\\Share Link";
        public static string APPPath = Environment.GetFolderPath(Environment.SpecialFolder.ProgramFilesX86) + "\\BRIVERIA\\Share Link\\";

        /// <summary>
        /// Returns the base board serial number followed directly by CPU0's ProcessorID, with no
        /// separator; if no SerialNumber property is found, the result is the processor ID alone.
        /// </summary>
        public static string getHardWareID()
        {
            string sMBName = string.Empty;
            ManagementObjectSearcher sSearcher = new ManagementObjectSearcher("select * from  Win32_Processor");
            ManagementObject sCPU = new ManagementObject("Win32_Processor.DeviceID='CPU0'");
            BRIVERIADebug.WriteLine(TAG, "CPu info");
            BRIVERIADebug.WriteLine(TAG, "CPU0 ID:\t" + sCPU.GetPropertyValue("ProcessorID").ToString());

            ManagementScope scope = new ManagementScope(@"\\" + Environment.MachineName + @"\root\cimv2");
            scope.Connect();

            // The board object is fetched by its Tag key through the scope connected above on the
            // local machine's cimv2 namespace.
            ManagementObject wmiClass = new ManagementObject(scope, new ManagementPath("Win32_BaseBoard.Tag=\"Base Board\""), new ObjectGetOptions());
            foreach (PropertyData propData in wmiClass.Properties)
            {
                if (propData.Name == "SerialNumber")
                {
                    // Convert.ToString turns a null property value into an empty string, so a
                    // board without a serial adds nothing to the result.
                    sMBName = Convert.ToString(propData.Value);
                }
            }
            BRIVERIADebug.WriteLine(TAG, "BaseBoard sn:\t" + sMBName);

            return sMBName + sCPU.GetPropertyValue("ProcessorID").ToString();
        }

        
        public static string GetProductVersion()
        {
            Assembly assembly = Assembly.GetExecutingAssembly();
            FileVersionInfo myFileVersionInfo = FileVersionInfo.GetVersionInfo(assembly.Location);
            return myFileVersionInfo.ProductVersion;
        }

        public static string GetDisplayLanguage()
        {
            CultureInfo iCI = CultureInfo.InstalledUICulture;
            BRIVERIADebug.WriteLine(TAG, "Installed Language Info: " + iCI.Name);

            iCI = CultureInfo.CurrentCulture;
            BRIVERIADebug.WriteLine(TAG, "Current Language Info: " + iCI.Name);

            // The returned name is lowercased, so a UI culture of "en-US" comes back as "en-us".
            string displayname = CultureInfo.CurrentUICulture.Name.ToLower();

            BRIVERIADebug.WriteLine(TAG, "Current UI Language Info: " + iCI.Name);
            return displayname;
        }

        public static void OpenSavePathFolder()
        {
            try
            {
                // The folder lookup, its creation and the Explorer launch run on a new thread, so
                // the try/catch here only covers starting the thread; the thread catches its own.
                Thread t = new Thread((ThreadStart)(() =>
                {
                    try
                    {
                        string path = RegistryUtil.GetSaveFilePath();
                        if (!Directory.Exists(path))
                        {
                            Directory.CreateDirectory(path);
                        }
                        Process.Start(path);
                    }
                    catch (Exception ex)
                    {
                        BRIVERIADebug.WriteLine(TAG, ex.ToString());
                    }
                }));
                t.Start();
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// FindResource throws when the key is missing, which yields an empty string here; a
        /// resource that exists but is not a string yields null through the as cast.
        /// </summary>
        public static string GetString(string key)
        {
            try
            {
                return (Application.Current.FindResource(key) as string);
            }
            catch (Exception ex)
            {
                BRIVERIADebug.WriteLine(TAG, ex.ToString());
                return "";
            }
        }
        private static string DeviceIDPath = Environment.GetFolderPath(Environment.SpecialFolder.ProgramFilesX86) + "\\BRIVERIA\\Share Link\\DeviceID";

        public static string GetDeviceID()
        {
            // A missing or unreadable file is swallowed below, leaving sn null so the hardware ID
            // is used.
            string sn = null;
            try
            {
                using (StreamReader sr = new StreamReader(SystemUtil.DeviceIDPath, Encoding.UTF8))
                {
                    sn = sr.ReadLine();
                }
            }
            catch { }

            // Nothing is cached, so each call with no stored ID repeats the WMI queries.
            if (sn == null || sn.Length == 0)
            {
                sn = SystemUtil.getHardWareID();

            }
            BRIVERIADebug.WriteLine(TAG, sn);
            return sn;
        }
    }
}
