/*
 * Stores per-user application settings as named values under HKEY_CURRENT_USER, each exposed as a
 * static property. Each getter opens its subkey read-only, and each setter opens it writable,
 * creating the subkey first when it is absent. Most values live under
 * REGISTRY_SUBKEY_CONNECTCENTER; IESecureProtocols uses the current user's Windows Internet
 * Settings key, and the read-only AgentLoggingMode uses the Traces subkey. Booleans are written as
 * DWORD 1 or 0 and integers as DWORD, while window position and size are written as text and
 * parsed back to double. A missing key or value yields a per-property default instead of an error,
 * and nothing is cached, so every get or set goes straight to the registry.
 */
using System;
using System.Windows;
using Microsoft.Win32;

namespace Intel.Wireless.ConnectCenter.Common
{
	/// <summary>
	/// The class is static, so every caller reads and writes the same registry values, and a value
	/// written by one caller is seen by the next read anywhere in the process.
	/// </summary>
	static public class RegistryCurrentUserSettings
	{
		//Registry settings location ConnectCenter.
		public static string REGISTRY_SUBKEY_CONNECTCENTER =
			@"SOFTWARE\Intel\ConnectCenter";

		//Registry settings location ConnectCenter\Traces.
		private const string REGISTRY_SUBKEY_CONNECTCENTER_TRACES = @"SOFTWARE\Intel\ConnectCenter\Traces";

		//Registry settings location STC.
		private static string REGISTRY_SUBKEY_STC =
			@"SOFTWARE\Intel\STC\";

		//Registry settings location Internet Settings.
		public static string REGISTRY_SUBKEY_INTERNETSETTINGS =
			@"SOFTWARE\Microsoft\Windows\CurrentVersion\Internet Settings";


		// Registry setting names
		public static string REGISTRY_VALUE_DONOTDISTURB = "DoNotDisturb";
		/// <summary>
		/// Each value name is looked up inside the subkey its property opens, so renaming one
		/// leaves data already saved under the old name unread.
		/// </summary>
		public static string REGISTRY_VALUE_ENABLESOUNDEFFECTS = "EnableSoundEffects";
		/// <summary>
		/// This value is read and written under REGISTRY_SUBKEY_INTERNETSETTINGS, not under the
		/// application's own subkey.
		/// </summary>
		public static string REGISTRY_VALUE_SECUREPROTOCOL = "SecureProtocols";
		public static string REGISTRY_VALUE_FILETRANSFERLASTPATHLOCATION = "FileTransferLastPathLocation";
		public static string REGISTRY_VALUE_DONTSHOWFILETRANSFERSENDINGVIEWPROMPT = "DontShowFileTransferSendingViewPrompt";
		public static string REGISTRY_VALUE_DONTSHOWFILETRANSFERSENDINGVIEWACTION = "DontShowFileTransferSendingViewAction";
		public static string REGISTRY_VALUE_DONTSHOWBLUETOOTHNEEDSTOBEUPDATED = "DontShowBluetoothNeedsToBeUpdated";
		public static string REGISTRY_VALUE_PEOPLEFILTER = "PeopleFilter";
		public static string REGISTRY_VALUE_PEOPLEVIEWSTYLE = "PeopleViewStyle";
		public static string REGISTRY_VALUE_APPVIEWSTYLE = "AppViewStyle";
		public static string REGISTRY_VALUE_RUNAPPLICATIONATSTARTUP = "RunApplicationAtStartup";
		public static string REGISTRY_VALUE_SHOWAPPLICATIONTRAYICON = "ShowApplicationTrayIcon";
		/// <summary>
		/// The location and size pairs are each stored as two separate text values, and their
		/// getters return a saved result only when both members of the pair exist.
		/// </summary>
		public static string REGISTRY_VALUE_APPSTARTUPLOCATIONX = "AppStartupLocationX";
		public static string REGISTRY_VALUE_APPSTARTUPLOCATIONY = "AppStartupLocationY";
		public static string REGISTRY_VALUE_APPSTARTUPSIZEWIDTH = "AppStartupSizeWidth";
		public static string REGISTRY_VALUE_APPSTARTUPSIZEHEIGHT = "AppStartupSizeHeight";
		/// <summary>
		/// This value is only read, from REGISTRY_SUBKEY_CONNECTCENTER_TRACES, by AgentLoggingMode.
		/// </summary>
		private static string REGISTRY_VALUE_AGENTLOGGINGMODE = "AgentLoggingMode";


		/// <summary>
		/// Defaults to false when the subkey or value is missing; ToastManager.AddToast reads this
		/// flag to reject file-transfer and invite toasts.
		/// </summary>
		public static bool DoNotDisturb
		{
            // The using declaration disposes the key when the getter returns, on either return
            // path.
            get
            {
                using RegistryKey currentUserKey = Registry.CurrentUser.OpenSubKey(RegistryCurrentUserSettings.REGISTRY_SUBKEY_CONNECTCENTER, false);
                if (currentUserKey == null || currentUserKey.GetValue(REGISTRY_VALUE_DONOTDISTURB) == null)
                {
                    return false;
                }

                // Convert.ToBoolean maps the stored DWORD to true for any nonzero number, so a
                // stored 1 reads as true and 0 as false; a text value would have to be "True" or
                // "False" text to convert.
                return Convert.ToBoolean(currentUserKey.GetValue(REGISTRY_VALUE_DONOTDISTURB));
            }

            set
            {
                // Opening with writable set to true is required, because SetValue on a key opened
                // read-only throws.
                RegistryKey currentUserKey = Registry.CurrentUser.OpenSubKey(RegistryCurrentUserSettings.REGISTRY_SUBKEY_CONNECTCENTER, true);
                if (currentUserKey == null)
                {
                    // CreateSubKey builds the whole path, parents included, so the first save on a
                    // profile that has never stored settings still succeeds.
                    currentUserKey = Registry.CurrentUser.CreateSubKey(RegistryCurrentUserSettings.REGISTRY_SUBKEY_CONNECTCENTER, Microsoft.Win32.RegistryKeyPermissionCheck.Default);
                }

                // The flag is stored as DWORD 1 or 0 rather than as text, so the getter's
                // Convert.ToBoolean receives a number.
                if (value == true)
                {
                    currentUserKey.SetValue(REGISTRY_VALUE_DONOTDISTURB, 1, RegistryValueKind.DWord);
                }
                else
                {
                    currentUserKey.SetValue(REGISTRY_VALUE_DONOTDISTURB, 0, RegistryValueKind.DWord);
                }
                currentUserKey.Close();
            }
		}


        /// <summary>
        /// Unlike DoNotDisturb, this flag defaults to true when unset, so sounds are enabled until
        /// a 0 is stored.
        /// </summary>
        public static bool EnableApplicationSoundEffects
        {
            get
            {
                RegistryKey currentUserKey = Registry.CurrentUser.OpenSubKey(RegistryCurrentUserSettings.REGISTRY_SUBKEY_CONNECTCENTER, false);
                if (currentUserKey == null || currentUserKey.GetValue(REGISTRY_VALUE_ENABLESOUNDEFFECTS) == null)
                {
                    return true;
                }

                return Convert.ToBoolean(currentUserKey.GetValue(REGISTRY_VALUE_ENABLESOUNDEFFECTS));
            }

            set
            {
                RegistryKey currentUserKey = Registry.CurrentUser.OpenSubKey(RegistryCurrentUserSettings.REGISTRY_SUBKEY_CONNECTCENTER, true);
                if (currentUserKey == null)
                {
                    currentUserKey = Registry.CurrentUser.CreateSubKey(RegistryCurrentUserSettings.REGISTRY_SUBKEY_CONNECTCENTER, Microsoft.Win32.RegistryKeyPermissionCheck.Default);
                }

                if (value == true)
                {
                    currentUserKey.SetValue(REGISTRY_VALUE_ENABLESOUNDEFFECTS, 1, RegistryValueKind.DWord);
                }
                else
                {
                    currentUserKey.SetValue(REGISTRY_VALUE_ENABLESOUNDEFFECTS, 0, RegistryValueKind.DWord);
                }
            }
        }

        /// <summary>
        /// Reads and writes the SecureProtocols DWORD in the current user's Windows Internet
        /// Settings key; an absent value reads as 0, the same as a stored 0.
        /// </summary>
        public static int IESecureProtocols
        {
            get
            {
                RegistryKey currentUserKey = Registry.CurrentUser.OpenSubKey(REGISTRY_SUBKEY_INTERNETSETTINGS, false);
                if (currentUserKey == null || currentUserKey.GetValue(REGISTRY_VALUE_SECUREPROTOCOL) == null)
                {
                    return 0;
                }

                return Convert.ToInt32(currentUserKey.GetValue(REGISTRY_VALUE_SECUREPROTOCOL));
            }

            set
            {
                RegistryKey currentUserKey = Registry.CurrentUser.OpenSubKey(REGISTRY_SUBKEY_INTERNETSETTINGS, true);
                if (currentUserKey == null)
                {
                    currentUserKey = Registry.CurrentUser.CreateSubKey(REGISTRY_SUBKEY_INTERNETSETTINGS, Microsoft.Win32.RegistryKeyPermissionCheck.Default);
                }

                // The int is written as a DWORD exactly as given, replacing any existing value in
                // full rather than combining with it.
                currentUserKey.SetValue(REGISTRY_VALUE_SECUREPROTOCOL, value, RegistryValueKind.DWord);
                currentUserKey.Close();
            }
        }

        /// <summary>
        /// Returns null, not an empty string, when nothing has been saved, so callers must check
        /// for null before using the result as a path.
        /// </summary>
        public static string FileTransferLastPathLocation
        {
            get
            {
                RegistryKey currentUserKey = Registry.CurrentUser.OpenSubKey(RegistryCurrentUserSettings.REGISTRY_SUBKEY_CONNECTCENTER, false);
                if (currentUserKey == null || currentUserKey.GetValue(REGISTRY_VALUE_FILETRANSFERLASTPATHLOCATION) == null)
                {
                    return null;
                }

                return Convert.ToString(currentUserKey.GetValue(REGISTRY_VALUE_FILETRANSFERLASTPATHLOCATION));
            }

            set
            {
                RegistryKey currentUserKey = Registry.CurrentUser.OpenSubKey(RegistryCurrentUserSettings.REGISTRY_SUBKEY_CONNECTCENTER, true);
                if (currentUserKey == null)
                {
                    currentUserKey = Registry.CurrentUser.CreateSubKey(RegistryCurrentUserSettings.REGISTRY_SUBKEY_CONNECTCENTER, Microsoft.Win32.RegistryKeyPermissionCheck.Default);
                }

                // The path is stored as REG_SZ text and comes back through Convert.ToString in the
                // getter.
                currentUserKey.SetValue(REGISTRY_VALUE_FILETRANSFERLASTPATHLOCATION, value, RegistryValueKind.String);
            }
        }

        /// <summary>
        /// Defaults to false when unset and is stored as DWORD 1 or 0.
        /// </summary>
        public static bool DontShowFileTransferSendingViewPrompt
        {
            get
            {
                RegistryKey currentUserKey = Registry.CurrentUser.OpenSubKey(RegistryCurrentUserSettings.REGISTRY_SUBKEY_CONNECTCENTER, false);
                if (currentUserKey == null || currentUserKey.GetValue(REGISTRY_VALUE_DONTSHOWFILETRANSFERSENDINGVIEWPROMPT) == null)
                {
                    return false;
                }

                return Convert.ToBoolean(currentUserKey.GetValue(REGISTRY_VALUE_DONTSHOWFILETRANSFERSENDINGVIEWPROMPT));
            }

            set
            {
                RegistryKey currentUserKey = Registry.CurrentUser.OpenSubKey(RegistryCurrentUserSettings.REGISTRY_SUBKEY_CONNECTCENTER, true);
                if (currentUserKey == null)
                {
                    currentUserKey = Registry.CurrentUser.CreateSubKey(RegistryCurrentUserSettings.REGISTRY_SUBKEY_CONNECTCENTER, Microsoft.Win32.RegistryKeyPermissionCheck.Default);
                }

                if (value == true)
                {
                    currentUserKey.SetValue(REGISTRY_VALUE_DONTSHOWFILETRANSFERSENDINGVIEWPROMPT, 1, RegistryValueKind.DWord);
                }
                else
                {
                    currentUserKey.SetValue(REGISTRY_VALUE_DONTSHOWFILETRANSFERSENDINGVIEWPROMPT, 0, RegistryValueKind.DWord);
                }
            }
        }

        /// <summary>
        /// Unlike the prompt flag above, this one defaults to true when the value is missing.
        /// </summary>
        public static bool DontShowFileTransferSendingViewAction
        {
            get
            {
                RegistryKey currentUserKey = Registry.CurrentUser.OpenSubKey(RegistryCurrentUserSettings.REGISTRY_SUBKEY_CONNECTCENTER, false);
                if (currentUserKey == null || currentUserKey.GetValue(REGISTRY_VALUE_DONTSHOWFILETRANSFERSENDINGVIEWACTION) == null)
                {
                    return true;
                }

                return Convert.ToBoolean(currentUserKey.GetValue(REGISTRY_VALUE_DONTSHOWFILETRANSFERSENDINGVIEWACTION));
            }

            set
            {
                RegistryKey currentUserKey = Registry.CurrentUser.OpenSubKey(RegistryCurrentUserSettings.REGISTRY_SUBKEY_CONNECTCENTER, true);
                if (currentUserKey == null)
                {
                    currentUserKey = Registry.CurrentUser.CreateSubKey(RegistryCurrentUserSettings.REGISTRY_SUBKEY_CONNECTCENTER, Microsoft.Win32.RegistryKeyPermissionCheck.Default);
                }

                if (value == true)
                {
                    currentUserKey.SetValue(REGISTRY_VALUE_DONTSHOWFILETRANSFERSENDINGVIEWACTION, 1, RegistryValueKind.DWord);
                }
                else
                {
                    currentUserKey.SetValue(REGISTRY_VALUE_DONTSHOWFILETRANSFERSENDINGVIEWACTION, 0, RegistryValueKind.DWord);
                }
            }
        }

        /// <summary>
        /// Defaults to false when unset and is stored as DWORD 1 or 0, like the other flags.
        /// </summary>
        public static bool DontShowBluetoothNeedsToBeUpdated
        {
            get
            {
                RegistryKey currentUserKey = Registry.CurrentUser.OpenSubKey(RegistryCurrentUserSettings.REGISTRY_SUBKEY_CONNECTCENTER, false);
                if (currentUserKey == null || currentUserKey.GetValue(REGISTRY_VALUE_DONTSHOWBLUETOOTHNEEDSTOBEUPDATED) == null)
                {
                    return false;
                }

                return Convert.ToBoolean(currentUserKey.GetValue(REGISTRY_VALUE_DONTSHOWBLUETOOTHNEEDSTOBEUPDATED));
            }

            set
            {
                RegistryKey currentUserKey = Registry.CurrentUser.OpenSubKey(RegistryCurrentUserSettings.REGISTRY_SUBKEY_CONNECTCENTER, true);
                if (currentUserKey == null)
                {
                    currentUserKey = Registry.CurrentUser.CreateSubKey(RegistryCurrentUserSettings.REGISTRY_SUBKEY_CONNECTCENTER, Microsoft.Win32.RegistryKeyPermissionCheck.Default);
                }

                if (value == true)
                {
                    currentUserKey.SetValue(REGISTRY_VALUE_DONTSHOWBLUETOOTHNEEDSTOBEUPDATED, 1, RegistryValueKind.DWord);
                }
                else
                {
                    currentUserKey.SetValue(REGISTRY_VALUE_DONTSHOWBLUETOOTHNEEDSTOBEUPDATED, 0, RegistryValueKind.DWord);
                }
            }
        }

        /// <summary>
        /// PeopleFilter, PeopleViewStyle and AppViewStyle are plain DWORD integers that read as 0
        /// when unset; this class does not check their range.
        /// </summary>
        public static int PeopleFilter
        {
            get
            {
                RegistryKey currentUserKey = Registry.CurrentUser.OpenSubKey(RegistryCurrentUserSettings.REGISTRY_SUBKEY_CONNECTCENTER, false);
                if (currentUserKey == null || currentUserKey.GetValue(REGISTRY_VALUE_PEOPLEFILTER) == null)
                {
                    return 0;
                }

                return Convert.ToInt32(currentUserKey.GetValue(REGISTRY_VALUE_PEOPLEFILTER));
            }

            set
            {
                RegistryKey currentUserKey = Registry.CurrentUser.OpenSubKey(RegistryCurrentUserSettings.REGISTRY_SUBKEY_CONNECTCENTER, true);
                if (currentUserKey == null)
                {
                    currentUserKey = Registry.CurrentUser.CreateSubKey(RegistryCurrentUserSettings.REGISTRY_SUBKEY_CONNECTCENTER, Microsoft.Win32.RegistryKeyPermissionCheck.Default);
                }

                currentUserKey.SetValue(REGISTRY_VALUE_PEOPLEFILTER, value, RegistryValueKind.DWord);
            }
        }

        public static int PeopleViewStyle
        {
            get
            {
                RegistryKey currentUserKey = Registry.CurrentUser.OpenSubKey(RegistryCurrentUserSettings.REGISTRY_SUBKEY_CONNECTCENTER, false);
                if (currentUserKey == null || currentUserKey.GetValue(REGISTRY_VALUE_PEOPLEVIEWSTYLE) == null)
                {
                    return 0;
                }

                return Convert.ToInt32(currentUserKey.GetValue(REGISTRY_VALUE_PEOPLEVIEWSTYLE));
            }

            set
            {
                RegistryKey currentUserKey = Registry.CurrentUser.OpenSubKey(RegistryCurrentUserSettings.REGISTRY_SUBKEY_CONNECTCENTER, true);
                if (currentUserKey == null)
                {
                    currentUserKey = Registry.CurrentUser.CreateSubKey(RegistryCurrentUserSettings.REGISTRY_SUBKEY_CONNECTCENTER, Microsoft.Win32.RegistryKeyPermissionCheck.Default);
                }

                currentUserKey.SetValue(REGISTRY_VALUE_PEOPLEVIEWSTYLE, value, RegistryValueKind.DWord);
            }
        }

        public static int AppViewStyle
        {
            get
            {
                RegistryKey currentUserKey = Registry.CurrentUser.OpenSubKey(RegistryCurrentUserSettings.REGISTRY_SUBKEY_CONNECTCENTER, false);
                if (currentUserKey == null || currentUserKey.GetValue(REGISTRY_VALUE_APPVIEWSTYLE) == null)
                {
                    return 0;
                }

                return Convert.ToInt32(currentUserKey.GetValue(REGISTRY_VALUE_APPVIEWSTYLE));
            }

            set
            {
                RegistryKey currentUserKey = Registry.CurrentUser.OpenSubKey(RegistryCurrentUserSettings.REGISTRY_SUBKEY_CONNECTCENTER, true);
                if (currentUserKey == null)
                {
                    currentUserKey = Registry.CurrentUser.CreateSubKey(RegistryCurrentUserSettings.REGISTRY_SUBKEY_CONNECTCENTER, Microsoft.Win32.RegistryKeyPermissionCheck.Default);
                }

                currentUserKey.SetValue(REGISTRY_VALUE_APPVIEWSTYLE, value, RegistryValueKind.DWord);
            }
        }

        /// <summary>
        /// Defaults to true when unset; the setter only writes this flag and changes no other
        /// registry value.
        /// </summary>
        public static bool RunApplicationAtStartup
        {
            get
            {
                RegistryKey currentUserKey = Registry.CurrentUser.OpenSubKey(RegistryCurrentUserSettings.REGISTRY_SUBKEY_CONNECTCENTER, false);
                if (currentUserKey == null || currentUserKey.GetValue(REGISTRY_VALUE_RUNAPPLICATIONATSTARTUP) == null)
                {
                    return true;
                }

                return Convert.ToBoolean(currentUserKey.GetValue(REGISTRY_VALUE_RUNAPPLICATIONATSTARTUP));
            }

            set
            {
                RegistryKey currentUserKey = Registry.CurrentUser.OpenSubKey(RegistryCurrentUserSettings.REGISTRY_SUBKEY_CONNECTCENTER, true);
                if (currentUserKey == null)
                {
                    currentUserKey = Registry.CurrentUser.CreateSubKey(RegistryCurrentUserSettings.REGISTRY_SUBKEY_CONNECTCENTER, Microsoft.Win32.RegistryKeyPermissionCheck.Default);
                }

                if (value == true)
                {
                    currentUserKey.SetValue(REGISTRY_VALUE_RUNAPPLICATIONATSTARTUP, 1, RegistryValueKind.DWord);
                }
                else
                {
                    currentUserKey.SetValue(REGISTRY_VALUE_RUNAPPLICATIONATSTARTUP, 0, RegistryValueKind.DWord);
                }
            }
        }

        /// <summary>
        /// Defaults to true, so an unset value and a stored 1 read alike;
        /// ShowApplicationTrayIconSettingExists tells those two cases apart.
        /// </summary>
        public static bool ShowApplicationTrayIcon
        {
            get
            {
                RegistryKey currentUserKey = Registry.CurrentUser.OpenSubKey(RegistryCurrentUserSettings.REGISTRY_SUBKEY_CONNECTCENTER, false);
                if (currentUserKey == null || currentUserKey.GetValue(REGISTRY_VALUE_SHOWAPPLICATIONTRAYICON) == null)
                {
                    return true;
                }

                return Convert.ToBoolean(currentUserKey.GetValue(REGISTRY_VALUE_SHOWAPPLICATIONTRAYICON));
            }

            set
            {
                RegistryKey currentUserKey = Registry.CurrentUser.OpenSubKey(RegistryCurrentUserSettings.REGISTRY_SUBKEY_CONNECTCENTER, true);
                if (currentUserKey == null)
                {
                    currentUserKey = Registry.CurrentUser.CreateSubKey(RegistryCurrentUserSettings.REGISTRY_SUBKEY_CONNECTCENTER, Microsoft.Win32.RegistryKeyPermissionCheck.Default);
                }

                if (value == true)
                {
                    currentUserKey.SetValue(REGISTRY_VALUE_SHOWAPPLICATIONTRAYICON, 1, RegistryValueKind.DWord);
                }
                else
                {
                    currentUserKey.SetValue(REGISTRY_VALUE_SHOWAPPLICATIONTRAYICON, 0, RegistryValueKind.DWord);
                }
            }
        }

        /// <summary>
        /// Returns true only when the subkey exists and holds a ShowApplicationTrayIcon value of
        /// any kind; the stored value itself is not interpreted.
        /// </summary>
        public static bool ShowApplicationTrayIconSettingExists
        {
            get
            {
                RegistryKey currentUserKey = Registry.CurrentUser.OpenSubKey(RegistryCurrentUserSettings.REGISTRY_SUBKEY_CONNECTCENTER, false);
                if ((currentUserKey == null) || (currentUserKey.GetValue(REGISTRY_VALUE_SHOWAPPLICATIONTRAYICON) == null))
				    return false;
				
				return true;
            }
        }

        /// <summary>
        /// Returns (-1, -1) when no complete location is saved, so callers can test for that pair
        /// instead of a null.
        /// </summary>
        public static Point AppStartupLocation
        {
            get
            {
                using RegistryKey currentUserKey = Registry.CurrentUser.OpenSubKey(RegistryCurrentUserSettings.REGISTRY_SUBKEY_CONNECTCENTER, false);
                // Both coordinates must exist, so a saved X without a saved Y counts as no saved
                // location.
                if (currentUserKey == null || currentUserKey.GetValue(REGISTRY_VALUE_APPSTARTUPLOCATIONX) == null || currentUserKey.GetValue(REGISTRY_VALUE_APPSTARTUPLOCATIONY) == null)
                {
                    return new Point(-1, -1);
                }

                return new Point(Convert.ToDouble(currentUserKey.GetValue(REGISTRY_VALUE_APPSTARTUPLOCATIONX)),
                                 Convert.ToDouble(currentUserKey.GetValue(REGISTRY_VALUE_APPSTARTUPLOCATIONY)));
            }

            set
            {
                RegistryKey currentUserKey = Registry.CurrentUser.OpenSubKey(RegistryCurrentUserSettings.REGISTRY_SUBKEY_CONNECTCENTER, true);
                if (currentUserKey == null)
                {
                    currentUserKey = Registry.CurrentUser.CreateSubKey(RegistryCurrentUserSettings.REGISTRY_SUBKEY_CONNECTCENTER, Microsoft.Win32.RegistryKeyPermissionCheck.Default);
                }

                // With RegistryValueKind.String, SetValue stores the double's text form, which
                // keeps fractional coordinates that a DWORD could not hold.
                currentUserKey.SetValue(REGISTRY_VALUE_APPSTARTUPLOCATIONX, value.X, RegistryValueKind.String);
                currentUserKey.SetValue(REGISTRY_VALUE_APPSTARTUPLOCATIONY, value.Y, RegistryValueKind.String);
                currentUserKey.Close();
            }
        }

        /// <summary>
        /// Returns null when either the width or the height is missing, unlike AppStartupLocation's
        /// (-1, -1) result for a missing location.
        /// </summary>
        public static Nullable<Size> AppStartupSize
        {
            get
            {
                RegistryKey currentUserKey = Registry.CurrentUser.OpenSubKey(RegistryCurrentUserSettings.REGISTRY_SUBKEY_CONNECTCENTER, false);
                if (currentUserKey == null || currentUserKey.GetValue(REGISTRY_VALUE_APPSTARTUPSIZEWIDTH) == null || currentUserKey.GetValue(REGISTRY_VALUE_APPSTARTUPSIZEHEIGHT) == null)
                {
                    // A lone width or a lone height is treated the same as no saved size.
                    return null;
                }

                return new Nullable<Size>(new Size(Convert.ToDouble(currentUserKey.GetValue(REGISTRY_VALUE_APPSTARTUPSIZEWIDTH)),
                                                   Convert.ToDouble(currentUserKey.GetValue(REGISTRY_VALUE_APPSTARTUPSIZEHEIGHT))));
            }

            set
            {
                // Assigning null is ignored; nothing is written or deleted, so any previously
                // saved size is kept.
                if (value != null)
                {
                    RegistryKey currentUserKey = Registry.CurrentUser.OpenSubKey(RegistryCurrentUserSettings.REGISTRY_SUBKEY_CONNECTCENTER, true);
                    if (currentUserKey == null)
                    {
                        currentUserKey = Registry.CurrentUser.CreateSubKey(RegistryCurrentUserSettings.REGISTRY_SUBKEY_CONNECTCENTER, Microsoft.Win32.RegistryKeyPermissionCheck.Default);
                    }

                    currentUserKey.SetValue(REGISTRY_VALUE_APPSTARTUPSIZEWIDTH, value.Value.Width, RegistryValueKind.String);
                    currentUserKey.SetValue(REGISTRY_VALUE_APPSTARTUPSIZEHEIGHT, value.Value.Height, RegistryValueKind.String);
                    currentUserKey.Close();
                }
            }
        }

        /// <summary>
        /// This property is read-only and returns 0 when the Traces subkey or the value is missing.
        /// </summary>
        public static int AgentLoggingMode
        {
            get
            {
                // Opens the Traces subkey rather than REGISTRY_SUBKEY_CONNECTCENTER.
                RegistryKey currentUserKey = Registry.CurrentUser.OpenSubKey(REGISTRY_SUBKEY_CONNECTCENTER_TRACES, false);
                if (currentUserKey == null || currentUserKey.GetValue(REGISTRY_VALUE_AGENTLOGGINGMODE) == null)
                {
                    return 0;
                }

                return Convert.ToInt32(currentUserKey.GetValue(REGISTRY_VALUE_AGENTLOGGINGMODE));
            }
        }
	}
}
