/*
 * Keeps one process-wide list of open toast windows and decides, for each new toast, whether to
 * reject it, show it through a toast class loaded at run time, or show it as an ordinary WPF
 * window. AddToast checks the do-not-disturb setting and the duplicate rule under a lock on that
 * list, then adds the toast and tries ShowMetroToast. ShowMetroToast needs Windows 8 or later and
 * .NET 4.5, and loads the class from a DLL next to the executing assembly. ToastClosing takes a
 * toast off the list again, and the static Find* helpers scan the same list to place a window
 * beside or above the others.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using Intel.STC.Api;

namespace Intel.Wireless.ConnectCenter.Common
{
	public class ToastManager
	{
		private const string _sMetroAssemblyName = "ICCMetro.dll";
		private const string _sMetroToastClass = "Intel.Wireless.ConnectCenter.Metro.MetroToast";

		#region Public consts


		public static uint INVITE_TIMEOUT = 30000;
		public static uint BALLOON_NOTIFICATION_TIMEOUT = 10000;

		#endregion

		#region Public Methods

		/// <summary>
		/// When allowDuplicates is false, the new toast is rejected if any listed toast has the
		/// same ToastType.
		/// </summary>
		public void AddToast(ToastDialog objToast, bool allowDuplicates = true)
		{
			lock (_toastList)
			{
				bool shouldIRejectInvite = false;
				// A COMException while reading DoNotDisturb is treated as the setting being off.
				try
				{
					if (RegistryCurrentUserSettings.DoNotDisturb)
					{
						shouldIRejectInvite = true;
					}
				}
				catch (System.Runtime.InteropServices.COMException)
				{
					//Do Not Disturb value doesn't exits.
				}

				// Only file-transfer and invite toasts are rejected under do-not-disturb; every
				// other type still goes on to be shown.
				if (true == shouldIRejectInvite && (ToastTypeEnum.FileTransfer == objToast.ToastContent.ToastType || ToastTypeEnum.FriendSendInvite == objToast.ToastContent.ToastType || ToastTypeEnum.FriendReceiveInvite == objToast.ToastContent.ToastType))
				{
					Logging.WriteAgentLog(STCLoggingModule.LogModule_Application, STCLoggingLevel.LogLevel_Info, "'Do not disturb' is on, so the invite will be rejected.");
					objToast.RespondWithRejection();
				}
				else
				{
					// If allowDuplicates = false, only allow one of this ToastTypeEnum to appear at a time.
					if (!allowDuplicates)
					{
						foreach (ToastDialog toast in _toastList)
						{
							if (toast.ToastContent.ToastType == objToast.ToastContent.ToastType)
							{
								Logging.WriteAgentLog(STCLoggingModule.LogModule_Application, STCLoggingLevel.LogLevel_Warning, "This invite is a dupliate of one that is already being shown, so the invite will be rejected.");
								objToast.RespondWithRejection();
								return;
							}
						}
					}

					// The toast is listed before it is shown, so ToastClosing and the Find*
					// helpers can find it whichever way it is displayed.
					_toastList.Add(objToast);

					// When ShowMetroToast returns false, the toast is shown instead as a topmost
					// WPF window that does not take focus.
					if (!ShowMetroToast(objToast))
					{
						objToast.Topmost = true;
						objToast.ShowActivated = false; // Required to not raise ConnectCenter.
						objToast.Show();
					}
				}
			}
		}

		public void RemoveToast(ToastTypeEnum toastType)
		{
			ToastDialog foundToast = null;
			foreach (ToastDialog toast in _toastList)
			{
				if (toast.ToastContent.ToastType == toastType)
				{
					foundToast = toast;
				}
			}
			if (foundToast != null)
			{
				foundToast.RemoveToast();
				// The loop keeps the last match, and recursing rescans the whole list, so the
				// method returns only once no listed toast has this type.
				RemoveToast(toastType); //recursive to find all of this type
			}
		}

		public void RemoveToastUsingKey(Guid toastKey)
		{
			// A call from any other thread is passed to the UI dispatcher, and Invoke waits there
			// until the removal has run.
			if (Application.Current.Dispatcher.CheckAccess())
			{
				ToastDialog foundToast = null;

				foreach (ToastDialog toast in _toastList)
				{
					if (toast.ToastContent.ToastKey.Equals(toastKey))
					{

						foundToast = toast;
						break;
					}
				}
				if (foundToast != null)
				{
					foundToast.RemoveToast();
				}
			}
			else
			{
				Application.Current.Dispatcher.Invoke(new Action<Guid>(RemoveToastUsingKey), toastKey);
			}

		}

		public void ToastClosing(ToastDialog objToast)
		{
			lock (_toastList)
			{
				// This takes the same lock as AddToast, so adding and removing a toast never run
				// on the list at the same time.
				_toastList.Remove(objToast);
				objToast.Cleanup();
			}
		}

		#endregion

		#region Private Methods

		private IMetroToast LoadMetroToast()
		{
			IMetroToast metroToast = null;

			// Try to load the Metro toast DLL
			try
			{
				// The assembly is loaded once and then reused; if the file is missing, the field
				// stays null and the next call checks for the file again.
				if (null == _metroAssembly)
				{
					string sBaseFolder = System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location);
					string sPath = System.IO.Path.Combine(sBaseFolder, _sMetroAssemblyName);
					if (System.IO.File.Exists(sPath))
					{
						_metroAssembly = System.Reflection.Assembly.LoadFrom(sPath);
					}
				}
				if (null != _metroAssembly)
				{
					System.Type type = _metroAssembly.GetType(_sMetroToastClass);
					if (null != type)
					{
						metroToast = System.Activator.CreateInstance(type) as IMetroToast;
					}
				}
			}
			catch (System.Exception)
			{
				// Any failure while loading the assembly or creating the instance yields null,
				// which makes ShowMetroToast fall back to the WPF window.
				metroToast = null;
			}
			return metroToast;
		}



		private bool ShowMetroToast(ToastDialog objToast)
		{
			if (this.IsWin8orLater() && this.IsDotNet45orLater())
			{
				IMetroToast metroToast = LoadMetroToast();
				if (null != metroToast)
				{
					if (metroToast.ShowMetroToast(objToast.ToastContent))
					{
						objToast.ToastMetro = metroToast;
						return true;
					}
				}
			}
			return false;
		}

		//Uses the ToastManager's internal list of toasts to calculate a horizontal position that is left of all others.
		public static double FindLeftOfLeftMostToast(double right, Window toastToPosition)
		{
			// The start value 100000 lets any real Left replace it; for example, other toasts at
			// Left 900 and 1200 with right 1500 give 1500 - 900 = 600.
			double minLeft = 100000;
			Window leftMostToast = null;

			foreach (Window objWindow in _toastList)
			{
				if (objWindow.Left < minLeft && objWindow != toastToPosition)
				{
					minLeft = objWindow.Left;
					leftMostToast = objWindow;
				}
			}
			// With no other toast in the list, 0 is returned.
			if (leftMostToast == null) return 0;
			return (right - leftMostToast.Left);
		}

		//Uses the ToastManager's internal list of toasts to calculate a horizontal position that is right of all others.
		public static double FindRightOfRightMostToast(Window toastToPosition)
		{
			double maxLeft = 0;
			Window rightMostToast = null;

			foreach (Window objWindow in _toastList)
			{
				if (objWindow.Left > maxLeft && objWindow != toastToPosition)
				{
					maxLeft = objWindow.Left;
					rightMostToast = objWindow;
				}
			}
			if (rightMostToast == null) return 0;
			// For example, a toast at Left 400 with ActualWidth 300 gives 400 + 300 - 75 = 625.
			return (rightMostToast.Left + rightMostToast.ActualWidth - 75);
		}

		//Uses the ToastManager's internal list of toasts to calculate a vertical position that is above all others.
		public static double FindTopOfTopMostToast(double bottom, Window toastToPosition)
		{
			double minTop = 100000;
			Window topMostToast = null;

			foreach (Window objWindow in _toastList)
			{
				if (objWindow.Top < minTop && objWindow != toastToPosition)
				{
					minTop = objWindow.Top;
					topMostToast = objWindow;
				}
			}
			if (topMostToast == null) return 0;
			return (bottom - topMostToast.Top);
		}

		//Uses the ToastManager's internal list of toasts to calculate a vertical position that is below all others.
		public static double FindBottomOfBottomMostToast(Window toastToPosition)
		{
			double maxTop = 0;
			Window bottomMostToast = null;

			foreach (Window objWindow in _toastList)
			{
				if (objWindow.Top > maxTop && objWindow != toastToPosition)
				{
					maxTop = objWindow.Top;
					bottomMostToast = objWindow;
				}
			}

			if (bottomMostToast == null) return 0;
			return (bottomMostToast.Top + bottomMostToast.ActualHeight - 35);
		}

		//The toast notification is supported on Windows 8 or later.
		private bool IsWin8orLater()
		{
			OperatingSystem os = Environment.OSVersion;
			// For example, version 6.2 gives 6 + 0.2 = 6.2, which is above 6.1001, while 6.1 is
			// not.
			double versionNumber = os.Version.Major + (os.Version.Minor / 10.0);
			if (6.1001 < versionNumber)
			{//Win 8(6.2) or later
				return true;
			}
			return false;
		}

		private bool IsDotNet45orLater()
		{
			// System.Reflection.ReflectionContext was introduced in .NET 4.5.
			if (null != Type.GetType("System.Reflection.ReflectionContext", false))
				return true;
			else
				return false;
		}

		#endregion

		#region Private Members

		/// <summary>
		/// The list is static, so instance methods and the static Find* helpers all share it.
		/// </summary>
		private static readonly List<Window> _toastList = new List<Window>();
		private static ToastManager _singleton = null;

		/// <summary>
		/// This instance field caches the loaded assembly, so through Instance it is loaded at most
		/// once.
		/// </summary>
		System.Reflection.Assembly _metroAssembly;
		#endregion

		#region Constructors

		private ToastManager()
		{
			//constructor of a singleton
		}

		#endregion

		#region Public Properties

		public static ToastManager Instance
		{
			get
			{
				// The manager is created on the first access to Instance and then reused for every
				// later call.
				if (_singleton == null)
				{
					_singleton = new ToastManager();
				}

				return _singleton;
			}
		}

		#endregion
	}
}
