/*
 * Unrelated static helpers: an assembly resolver loading two assembly families from the registered
 * install folder, UTF-8 byte-limited truncation, a network-up test, an OS version test, and a
 * string lookup in a XAML dictionary that is loaded on first use and cached in _StringsTable.
 */
using System;
using System.IO;
using System.Reflection;
using System.Resources;
using System.Text;
using System.Windows;

using Intel.Wireless.ConnectCenter.Common;
using System.Diagnostics;
using System.Net.NetworkInformation;

namespace Intel.Wireless.ConnectCenter.Common
{
    public static class Utilities
    {
       static ResourceDictionary _StringsTable;

        public static Assembly OnAssemblyResolve(Object sender, ResolveEventArgs args)
        {
            Assembly assem = null;
            try
            {
                // Keeps the simple name before the first comma; a name without a comma makes
                // Substring throw, which the last catch logs before returning null.
                string assemblyName = args.Name.Substring(0, args.Name.IndexOf(","));
                if (assemblyName.ToLowerInvariant().StartsWith("interop.brideno")
                    || assemblyName.ToLowerInvariant().StartsWith("stcapi_clr"))
                {
                    string strBinaryPath = RegistryLocalMachineSettings.InstallLocation;
                    // The install location is joined by plain concatenation, so it must already
                    // end with a separator; other names return null and resolution fails as usual.
                    assem = Assembly.LoadFrom(strBinaryPath + assemblyName + ".dll");
                }
            }
            catch (FileLoadException ex)
            {
                Logging.Event(TraceModule.App, TraceLevel.Error, string.Format("OnAssemblyResolve failed: {0} ", ex.Message), false);
            }
            catch (FileNotFoundException ex)
            {
                Logging.Event(TraceModule.App, TraceLevel.Error, string.Format("OnAssemblyResolve failed: {0} ", ex.Message), false);
            }
            catch (Exception ex)
            {
                Logging.Event(TraceModule.App, TraceLevel.Error, string.Format("OnAssemblyResolve failed: {0} ", ex.Message), false);
            }

            return assem;
        }


        public static string GetTheFirstXNumberOfBytesFromString(int numBytes, string str)
        {
            StringBuilder b = new StringBuilder();
            foreach (Char c in str)
            {
                Encoding e = Encoding.UTF8;
                // The extra 1 caps the result at numBytes minus one bytes: with 5 and "héllo", h
                // (1), é (2) and l fit for 4 bytes, the next l would make 6, so "hél" is returned.
                if ((e.GetByteCount(Convert.ToString(c)) + e.GetByteCount(b.ToString()) + 1) > numBytes)
                {
                    return b.ToString();
                }
                b.Append(c);
            }
            return b.ToString();
        }

        public static bool IsInternetAvailable()
        {
            bool result = false;
            NetworkInterface[] nii = NetworkInterface.GetAllNetworkInterfaces();
            foreach (NetworkInterface ni in nii)
            {
                // One interface that is up and neither loopback nor tunnel is enough; this
                // reflects link state only, not reachability of any host.
                if (ni.NetworkInterfaceType != NetworkInterfaceType.Loopback
                    && ni.NetworkInterfaceType != NetworkInterfaceType.Tunnel
                    && ni.OperationalStatus == OperationalStatus.Up)
                {
                    result = true;
                }
            }
            return result;
        }

        public static bool IsWin8orLater()
        {
            OperatingSystem os = Environment.OSVersion;
            // Version 6.1 gives 6.1 and is rejected, 6.2 gives 6.2 and is accepted; the small
            // margin over 6.1 absorbs floating-point error.
            double verNum = os.Version.Major + (os.Version.Minor / 10d);
            if (verNum > 6.1001)
            {
                return true;
            }
            return false;
        }

        ///
        /// Gets a string from a Strings.xaml resource file instead of a resx resource
        ///
        public static string GetStringFromStringXaml( string key )
        {
            // we read the first time so we can cache the strings
            if (_StringsTable == null)
            {
                _StringsTable = new ResourceDictionary();
                _StringsTable.Source = new System.Uri("/ICCCommon;component/Resources/Strings.xaml", UriKind.Relative);
            }

            // A missing key or a non-string value yields null.
            return _StringsTable[key] as string;
        }
    }
}
