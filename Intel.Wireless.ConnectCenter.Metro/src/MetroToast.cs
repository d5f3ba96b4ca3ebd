namespace Intel.Wireless.ConnectCenter.Metro
{
    using System;
    using System.IO;
    using System.Diagnostics;

    using Intel.Wireless.ConnectCenter.Common;
    using Intel.Wireless.ConnectCenter.Metro;
    using Windows.UI.Notifications;
    using Windows.Data.Xml.Dom;
    using Microsoft.WindowsAPICodePack.Taskbar;
    using System.Runtime.InteropServices.WindowsRuntime;

    /// <summary>
    /// Class to manage Metro 'toasts'
    /// </summary>
    public class MetroToast : IMetroToast
    {
        #region Constants
        /// <summary>
        /// Connect Center Metro tile has icon that opens the Dashboard
        /// </summary>
        const string _dashboardDesktopShortcutPath = @"\Microsoft\Windows\Start Menu\Programs\Intel Connect Center\IntelConnectCenter.lnk";
        /// <summary>
        /// Connect Center Metro tile has icon that opens the CCF Manager
        /// </summary>
        const string _ccfManagerShortcutPath = @"\Microsoft\Windows\Start Menu\Programs\Intel Connect Center\Intel CCF Manager.lnk";
        #endregion

        #region Members
        private IDesktopToast _toastDesktop;
        ToastNotification _toastMetro = null;
        ToastNotifier _toastNotifier = null;
        #endregion

        #region Methods
        /// <summary>
        /// Attempts to pull activation and population data from a Toast object, then builds a Toast notification based on that data.
        /// </summary>
        /// <param name="objToast">Toast object with properties describing the graphic and string data used in building the toast</param>
        /// <returns>Bool indicating if Toast portion of banner was shown</returns>
        public bool ShowMetroToast(IDesktopToast objToast)
        {
            if (objToast == null)
            {
                return false;
            }

            // Builds a full path under the all-users application data folder, since the constants
            // begin with a backslash.
            string strDesktopIconPath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.CommonApplicationData) + _dashboardDesktopShortcutPath;
            string strManagerIconPath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.CommonApplicationData) + _ccfManagerShortcutPath;

            // check that the desktop icons exist
            if (!File.Exists(strDesktopIconPath) && !File.Exists(strManagerIconPath))
            {
                // Both shortcuts missing means no toast; either one present is enough to continue.
                Logging.Event(TraceModule.ICCSystemTray, TraceLevel.Verbose, "Connect Center StartMenu shortcut does not exist.");
                return false;
            }

            // the toast message should only be made visible if Metro UI is currently visible
            if (MetroDetect.IsMetroVisible())
            {
                Logging.Event(TraceModule.ICCSystemTray, TraceLevel.Verbose, "Metro UI is visible.");

                // get a toast xml template, modify it based on the toast object, and create the actual Metro notification object
                XmlDocument toastXml = ToastNotificationManager.GetTemplateContent(ToastTemplateType.ToastImageAndText03);

                // set text values
                var stringElements = toastXml.GetElementsByTagName("text");
                // The ToastImageAndText03 template provides two text elements, so indexes 0 and 1
                // are the two lines filled here.
                stringElements[0].AppendChild(toastXml.CreateTextNode(objToast.ToastDescriptiveText));
                stringElements[1].AppendChild(toastXml.CreateTextNode(objToast.ToastActionText));

                // set image values
                string img_path = "file:///" + objToast.ToastTitleIconPath;

                var imageElements = toastXml.GetElementsByTagName("image");
                // The path gets a file URI prefix, so ToastTitleIconPath is expected to be an
                // absolute local path.
                imageElements[0].Attributes.GetNamedItem("src").NodeValue = img_path;

                // Kept so the event handlers can report the outcome back to this toast object.
                _toastDesktop = objToast;

                // create a Metro app notification based on the fully populated toast xml template
                _toastMetro = new ToastNotification(toastXml);

                if (_toastMetro != null)
                {
                    // auto-dismiss notifications will never trigger the Activated or Dismissed events
                    _toastMetro.Activated += ToastActivated;
                    // Handlers are attached before Show so no outcome is missed.
                    _toastMetro.Dismissed += ToastDismissed;
                    // Failure reports MetroToastDismissed rather than declined, so callers can
                    // tell an error from a user refusal.
                    _toastMetro.Failed += ToastFailed;

                    // create a ToastNotifier object based on the ApplicationId provided by the TaskbarManager
                    // this provides Metro with the reference it needs to determine which executable sent the notification request, since it's the C++ core
                    _toastNotifier = ToastNotificationManager.CreateToastNotifier(TaskbarManager.Instance.ApplicationId);

                    if (_toastNotifier != null)
                    {
                        // Reaching Show is the only path that returns true; every earlier exit
                        // returns false.
                        Logging.Event(TraceModule.ICCSystemTray, TraceLevel.Verbose, string.Format("Showing {0} Metro toast from {1}.", objToast.ToastTitleText, objToast.ToastUserName));

                        // show the metro toast
                        _toastNotifier.Show(_toastMetro);

                        return true;
                    }
                }
            }
            
            // Also reached when the app view is not visible, leaving the fields from any earlier
            // toast unchanged.
            return false;
        }

        /// <summary>
        /// Launch the desktop toast when a Metro Toast is clicked
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ToastActivated(ToastNotification sender, object e)
        {
            // Events of an earlier toast that a later ShowMetroToast replaced are not this toast's.
            if (sender != _toastMetro)
            {
                return;
            }

            // Clearing these first makes a later RemoveMetroToast return false for a toast that
            // has already finished.
            _toastMetro = null;
            _toastNotifier = null;

            if (_toastDesktop != null)
            {
                Logging.Event(TraceModule.ICCSystemTray, TraceLevel.Info, "User accepted the Metro toast.");

                _toastDesktop.MetroToastAccepted();
                // Cleared after notifying so each toast reports its outcome at most once.
                _toastDesktop = null;
            }
        }

        /// <summary>
        /// Toast was either hidden by the user dismissing the toast, the developer hiding the toast using ToastNotifier.Hide or the toast expires (based on the scenario and it's lifetime.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ToastDismissed(ToastNotification sender, ToastDismissedEventArgs e)
        {
            // Events of an earlier toast that a later ShowMetroToast replaced are not this toast's.
            if (sender != _toastMetro)
            {
                return;
            }

            // Each terminal event clears the same fields, so whichever event fires first ends the
            // toast's state.
            _toastMetro = null;
            _toastNotifier = null;

            if (_toastDesktop != null)
            {
                switch (e.Reason)
                {
                    // Hiding through RemoveMetroToast triggers this case, which only logs and does
                    // not call back as accepted or declined.
                    case ToastDismissalReason.ApplicationHidden:
                        Logging.Event(TraceModule.ICCSystemTray, TraceLevel.Info, "The MetroToast was hidden using ToastNotifier.Hide.");
                        break;
                    case ToastDismissalReason.UserCanceled:
                        Logging.Event(TraceModule.ICCSystemTray, TraceLevel.Info, "The MetroToast was dismissed by the user.");
                        _toastDesktop.MetroToastDeclined();
                        break;
                    // Expiry is treated like a user refusal.
                    case ToastDismissalReason.TimedOut:
                        Logging.Event(TraceModule.ICCSystemTray, TraceLevel.Info, "The Metro toast has timed out.");
                        _toastDesktop.MetroToastDeclined();
                        break;
                }

                // Cleared for every reason, including ones not listed in the switch.
                _toastDesktop = null;
            }
        }

        /// <summary>
        /// Metro toast has failed to load
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ToastFailed(ToastNotification sender, ToastFailedEventArgs e)
        {
            // Events of an earlier toast that a later ShowMetroToast replaced are not this toast's.
            if (sender != _toastMetro)
            {
                return;
            }

            _toastMetro = null;
            _toastNotifier = null;

            if (_toastDesktop != null)
            {
                Logging.Event(TraceModule.ICCSystemTray, TraceLevel.Error, "The Metro toast encountered an error.");
                _toastDesktop.MetroToastDismissed();
                _toastDesktop = null;
            }
        }

        /// <summary>
        /// Hides an active Metro toast notification
        /// </summary>
        /// <returns>Bool indicating whether the toast was hidden</returns>
        public bool RemoveMetroToast()
        {
            // Both fields are non-null only between a successful Show and the first Activated,
            // Dismissed or Failed event.
            if (_toastNotifier != null && _toastMetro != null)
            {
                try
                {
                    // programatically hide the previous toast
                    Logging.Event(TraceModule.ICCSystemTray, TraceLevel.Verbose, "Hiding Metro toast.");
                    // A successful hide is expected to raise Dismissed with ApplicationHidden,
                    // which clears the fields.
                    _toastNotifier.Hide(_toastMetro);
                    return true;
                }
                catch (Exception e)
                {
                    // Exceptions from Hide are logged and reported as false instead of
                    // propagating.
                    Logging.Exception(e);
                }
            }

            return false;
        }
        #endregion
    }
}
