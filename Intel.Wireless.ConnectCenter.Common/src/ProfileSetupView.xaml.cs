/*
 * Drives a three-page wizard that collects a user name, an avatar and a device name. The host
 * dialog sets ParentWindow, which builds an avatar picker that fits the dialog style and places it
 * on the avatar page. BeginProfileSetupProcess then prefills the fields and shows the first page.
 * Next and Back go through NavigateToPage, which records _currentPage and calls
 * UpdateButtonsStates. Text and avatar changes also rerun that method so each page gates its own
 * forward button. Done writes the values through STCAssist when no profile is configured yet, then
 * asks the parent to finish.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Security.Principal;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Input;
using System.Windows.Controls;
using System.Windows.Threading;
using System.Windows.Media.Imaging;
using System.Windows.Markup;
using Intel.Wireless.ConnectCenter.Common;

namespace Intel.Wireless.ConnectCenter.Common
{
    public partial class ProfileSetupView : UserControl
    {
        /// <summary>
        /// Path of the latest avatar chosen in the picker. It is empty until the user picks one and
        /// is cleared again once Done has saved it.
        /// </summary>
        private string _avatarPath = string.Empty;

        private enum ProfileSetupPage
        {
            SetNamePage,
            SetAvatarPage,
            SetDevicePage
        }

        /// <summary>
        /// The page now shown; the Next, Back and button-state logic all branch on it.
        /// </summary>
        ProfileSetupPage _currentPage;
        /// <summary>
        /// Stays null until ParentWindow is set, so ParentWindow must be assigned before
        /// BeginProfileSetupProcess or any page navigation touches the picker.
        /// </summary>
        IAvatarPicker _avatarPicker;
        RegistrationDialogView _ParentWindow;
        public RegistrationDialogView ParentWindow
        {
            get { return _ParentWindow; }
            set
            {
                // The value must not be null, since its DlgStyle is read below.
                _ParentWindow = value;

                // Remove the AvatarPicker from Parent Window
                if (_avatarPicker != null)
                {
                    // Removing the previous picker keeps exactly one picker on the page when
                    // ParentWindow is assigned more than once.
                    SetAvatarPage.Children.Remove((UserControl)_avatarPicker);
                }

                // If icc dashboard, use avatar picker; otherwise use avatar picker ccfmanager
                if (RegistrationDlgStyle.DLGSTYLE_ICC == _ParentWindow.DlgStyle)
                {
                    // The ICC style gets AvatarPicker; every other style gets
                    // AvatarPickerCCFManager.
                    _avatarPicker = new AvatarPicker();
                }
                else
                {
                    _avatarPicker = new AvatarPickerCCFManager();
                }

                // Add change handler
                _avatarPicker.SelectionChanged += OnAvatarSelectionChanged;
                // Both picker types must be UserControls for this cast and for the Remove above.
                SetAvatarPage.Children.Add((UserControl)_avatarPicker);
            
            }
        }

        // Constructor
        public ProfileSetupView()
        {
            InitializeComponent();

            // Length restrictions
            UserNameTextBox.MaxLength = 32;
            // Both names are capped at 32 characters as typed.
            DeviceNameTextBox.MaxLength = 32;
        }

        public void BeginProfileSetupProcess()
        {
            Logging.Event(TraceModule.Cloud, TraceLevel.Verbose, "<!> PROFILESETUP - BeginProfileSetupProcess.");
           
            // When a profile is already configured, nothing is prefilled and the picker is not put
            // in registration mode. The wizard still starts on the name page.
            if (!STCAssist.Instance.IsProfileConfigured)
            {
                // Get STC user name
                UserNameTextBox.Text = STCAssist.Instance.UserName;
                if (string.IsNullOrEmpty(UserNameTextBox.Text))
                {
                    // Try get OS user name
                    UserNameTextBox.Text = Regex.Replace(WindowsIdentity.GetCurrent().Name, @".+\\", "");
                }

                // Get STC device name
                DeviceNameTextBox.Text = STCAssist.Instance.DeviceName;
                if (string.IsNullOrEmpty(DeviceNameTextBox.Text))
                {
                    // Try get OS device name
                    DeviceNameTextBox.Text = System.Windows.Forms.SystemInformation.ComputerName;
                }

                // Get saved avatar
                _avatarPicker.AvatarBI = STCAssist.Instance.Avatar;
                // Registration mode is switched back off in OnDoneButtonClicked.
                _avatarPicker.ForRegistration = true;       // Enable (i.e. diable Edit button)
            }

            NavigateToPage(ProfileSetupPage.SetNamePage);
        }

        private void OnAvatarSelectionChanged(string avatarPath)
        {
            // Changes raised before the control is loaded are ignored. NavigateToPage refreshes
            // the buttons anyway once a page is shown.
            if (!IsLoaded) return;

            Logging.Event(TraceModule.Cloud, TraceLevel.Verbose, "<!> PROFILESETUP - OnAvatarSelectionChanged - New avatar is selected.");
            _avatarPath = avatarPath;
            UpdateButtonsStates();
        }

        private void OnUserNameTextChanged(object sender, TextChangedEventArgs e)
        {
            if (!IsLoaded) return;

            Logging.Event(TraceModule.Cloud, TraceLevel.Verbose, "<!> PROFILESETUP - OnUserNameTextChanged - Name is entered.");
            UpdateButtonsStates();
        }

        private void OnDeviceNameTextChanged(object sender, TextChangedEventArgs e)
        {
            if (!IsLoaded) return;

            Logging.Event(TraceModule.Cloud, TraceLevel.Verbose, "<!> PROFILESETUP - OnDeviceNameTextChanged - Name is entered.");
            UpdateButtonsStates();
        }

        private void OnNextButtonClicked(object sender, RoutedEventArgs e)
        {
            // The device page shows no Next button, so it falls through to the no-op default.
            switch (_currentPage)
            {
                case ProfileSetupPage.SetNamePage:
                    NavigateToPage(ProfileSetupPage.SetAvatarPage);
                    break;

                case ProfileSetupPage.SetAvatarPage:
                    // The picker is closed whenever the avatar page is left, by Next or by Back.
                    // It is reopened by LoadPopUp each time the page is entered.
                    _avatarPicker.Close();
                    NavigateToPage(ProfileSetupPage.SetDevicePage);
                    break;
                
                default:
                    break;
            }
        }

        private void OnBackButtonClicked(object sender, RoutedEventArgs e)
        {
            switch (_currentPage)
            {
                case ProfileSetupPage.SetAvatarPage:
                    _avatarPicker.Close();
                    NavigateToPage(ProfileSetupPage.SetNamePage);
                    break;

                case ProfileSetupPage.SetDevicePage:
                    NavigateToPage(ProfileSetupPage.SetAvatarPage);
                    break;

                default:
                    break;
            }
        }

        private void OnDoneButtonClicked(object sender, RoutedEventArgs e)
        {
            // Done is disabled at once so a second click cannot queue a second save; the wait
            // cursor is shown on the parent.
            DoneButton.IsEnabled = false;
            ParentWindow.Cursor = Cursors.Wait;
            // Invoke at ContextIdle on the UI thread waits until higher-priority queued work, such
            // as drawing the disabled button and the wait cursor, has run. Only then are the
            // values saved.
            Dispatcher.Invoke(new Action(delegate
            {
                if (!STCAssist.Instance.IsProfileConfigured)
                {
                    // Save user name and device name
                    Logging.Event(TraceModule.Cloud, TraceLevel.Verbose, "<!> PROFILESETUP - OnDoneButtonClicked - ProfileSetupDone. Save profile name, device and avatar. Set ProfileSetupCompleted true.");
                    _avatarPicker.ForRegistration = false;    // return Manual avatar control to Edit button
                    // The avatar is saved only if one was picked and its file still exists;
                    // otherwise the stored avatar is left as it is.
                    if (!string.IsNullOrEmpty(_avatarPath) && File.Exists(_avatarPath))
                    {
                        STCAssist.Instance.SetAvatar(_avatarPath);
                        _avatarPath = string.Empty;
                    }

                    // The device name and user name are written even if empty, although the
                    // buttons only allow Done when the device name is filled in.
                    STCAssist.Instance.SetDeviceName(DeviceNameTextBox.Text);
                    STCAssist.Instance.SetUserName(UserNameTextBox.Text);
                }


                // Set ProfileSetupCompleted property to true
                _ParentWindow.RegistrationDone();
            }), DispatcherPriority.ContextIdle, null);
        }

        /// <summary>
        /// Every page and the bottom button row are hidden first, then only the target page and the
        /// row are shown again.
        /// </summary>
        private void NavigateToPage(ProfileSetupPage newPage)
        {
            // Hide all pages and navigation buttons
            SetNamePage.Visibility = Visibility.Collapsed;
            SetAvatarPage.Visibility = Visibility.Collapsed;
            SetDevicePage.Visibility = Visibility.Collapsed;
            ProfileButtonBottomRow.Visibility = Visibility.Collapsed;   // hide entire bottom row of navigation buttons

            switch (newPage)
            {
                case ProfileSetupPage.SetNamePage:
                    Logging.Event(TraceModule.Cloud, TraceLevel.Verbose, "<!> PROFILESETUP - NavigateToPage - Show set name page");
                    SetNamePage.Visibility = Visibility.Visible;
                    ProfileButtonBottomRow.Visibility = Visibility.Visible; // show bottom row of navigation buttons
                    UserNameTextBox.Focus();
                    break;

                case ProfileSetupPage.SetAvatarPage:
                    Logging.Event(TraceModule.Cloud, TraceLevel.Verbose, "<!> PROFILESETUP - NavigateToPage - Show set avatar page");
                    SetAvatarPage.Visibility = Visibility.Visible;
                    ProfileButtonBottomRow.Visibility = Visibility.Visible; // show bottom row of navigation buttons
                    // This runs on every entry to the avatar page, including a return by Back from
                    // the device page.
                    _avatarPicker.LoadPopUp(null);                          // Load the image from file(need paremeter for STC update)
                    break;

                case ProfileSetupPage.SetDevicePage:
                    Logging.Event(TraceModule.Cloud, TraceLevel.Verbose, "<!> PROFILESETUP - NavigateToPage - Show set device page");
                    SetDevicePage.Visibility = Visibility.Visible;
                    ProfileButtonBottomRow.Visibility = Visibility.Visible; // show bottom row of navigation buttons
                    DeviceNameTextBox.Focus();
                    break;
            }

            // Set after the page is shown so UpdateButtonsStates sees the new page.
            _currentPage = newPage;
            UpdateButtonsStates();
        }

        /// <summary>
        /// Hides all three buttons, then shows and enables those that fit the current page. Next or
        /// Done is enabled only when that page's input passes its check.
        /// </summary>
        private void UpdateButtonsStates()
        {
            // Hide all buttons
            BackButton.Visibility = Visibility.Collapsed;
            NextButton.Visibility = Visibility.Collapsed;
            DoneButton.Visibility = Visibility.Collapsed;

            switch (_currentPage)
            {
                case ProfileSetupPage.SetNamePage:
                    Logging.Event(TraceModule.Cloud, TraceLevel.Verbose, "<!> PROFILESETUP - UpdateButtonsStates - User on set name page. Show 'Next' button disabled.");
                    NextButton.Visibility = Visibility.Visible;
                    // An empty name keeps Next disabled, but a name made only of spaces passes
                    // because IsNullOrEmpty(" ") is false.
                    NextButton.IsEnabled = false;
                    
                    // Check Username 
                    if (!string.IsNullOrEmpty(UserNameTextBox.Text))
                    {
                        Logging.Event(TraceModule.Cloud, TraceLevel.Verbose, "<!> PROFILESETUP - UpdateButtonsStates - User has entered a user name. Enable 'Next' button.");
                        NextButton.IsEnabled = true;
                    }

                    break;

                case ProfileSetupPage.SetAvatarPage:
                    Logging.Event(TraceModule.Cloud, TraceLevel.Verbose, "<!> PROFILESETUP - UpdateButtonsStates - User on select avatar page. Show 'Back' and 'Next' buttons, disable 'Next' button.");
                    BackButton.Visibility = Visibility.Visible;
                    NextButton.Visibility = Visibility.Visible;
                    NextButton.IsEnabled = false;

                    // The chosen image is compared byte for byte with the default avatar, so
                    // picking an image identical to the default keeps Next disabled.
                    BitmapImage avatarBmp = AvatarUtilities.GetBitmapFromFile(_avatarPath);

                    // Check image was selected and avatar is NOT same as Default Avatar
                    if (File.Exists(_avatarPath) && !string.IsNullOrEmpty(_avatarPath) &&
                        !AvatarUtilities.AvatarsAreSame(AvatarUtilities.GetByteArrayFromBitmap(avatarBmp), AvatarUtilities.GetDefaultAvatarByteArray()))
                    {
                        Logging.Event(TraceModule.Cloud, TraceLevel.Verbose, "<!> PROFILESETUP - UpdateButtonsStates - User has selected avatar. Enable 'Next' button.");
                        NextButton.IsEnabled = true;
                    }

                    break;

                case ProfileSetupPage.SetDevicePage:
                    Logging.Event(TraceModule.Cloud, TraceLevel.Verbose, "<!> PROFILESETUP - UpdateButtonsStates - User on set device name page. Show 'Back' and 'Done' buttons, disable 'Done' button.");
                    BackButton.Visibility = Visibility.Visible;
                    DoneButton.Visibility = Visibility.Visible;
                    DoneButton.IsEnabled = false;

                    // Check device
                    if (!string.IsNullOrEmpty(DeviceNameTextBox.Text))
                    {
                        Logging.Event(TraceModule.Cloud, TraceLevel.Verbose, "<!> PROFILESETUP - UpdateButtonsStates - User has entered a device name. Enable 'Done' button.");
                        DoneButton.IsEnabled = true;
                    }

                    break;
            }
        }
    }
}
