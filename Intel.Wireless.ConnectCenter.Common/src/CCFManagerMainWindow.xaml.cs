/*
 * A WPF window for viewing and editing the user name, device name and avatar held by the STCAssist
 * singleton. The constructor subscribes to STCAssist state changes and to identity changes from
 * STCIdentityRegistrationUtilities. Both handlers refresh on the UI thread by rebinding
 * DataContext to STCAssist and disabling Save. Text edits and avatar picks recompute whether Save
 * is enabled, and Save writes the values back through STCAssist. Closing only hides the window, so
 * ShowWindow and StartRegistrationFlow keep reusing the same instance.
 */
using System;
using System.ComponentModel;
using System.Windows;
using Intel.STC.Registration;
using System.Windows.Controls;

namespace Intel.Wireless.ConnectCenter.Common
{
    /// <summary>
    /// Interaction logic for CCFManagerMainWindow.xaml
    /// </summary>
    public partial class CCFManagerMainWindow : Window
    {
        #region Member Variables
        /// <summary>
        /// Set by SetCanSaveAvatar and read by UpdateSaveBtn; while false, Save stays disabled even
        /// when both names are filled.
        /// </summary>
        private bool m_bCanSaveAvatar;
        /// <summary>
        /// Path picked in the avatar picker that has not been saved yet; empty means there is no
        /// pending avatar change.
        /// </summary>
        private string _avatarPath = string.Empty;
        #endregion

        #region IntialSetup
        public CCFManagerMainWindow()
        {
            InitializeComponent();
            ICCUserNameTextBox.MaxLength = 32;
            ICCDeviceNameTextBox.MaxLength = 32;

            STCAssist.Instance.PropertyChanged += OnSTCAssistPropertyChanged;
            STCIdentityRegistrationUtilities.PropertyChanged += OnIdentityPropertyChangedViaCOM;

            ICCAvatarPicker.SelectionChanged += OnAvatarSelectionChanged;
            ICCAvatarPicker.LoadPopUp(this);
        }

        // Occurs when the STC Assist state changes.
        private void OnSTCAssistPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only the STCAssistState property triggers a refresh; changes to any other property
            // name are ignored here.
            if ( "STCAssistState" == e.PropertyName )
            {
                if (Application.Current.Dispatcher.CheckAccess())
                {
                    UpdateUI();
                    UpdateBindings();
                    ICCSaveBtn.IsEnabled = false;
                }
                else
                {
                    // When raised off the UI thread, the handler queues itself on the dispatcher
                    // and returns at once, so the CheckAccess branch above runs later on the UI
                    // thread.
                    Application.Current.Dispatcher.BeginInvoke((Action<object, PropertyChangedEventArgs>)OnSTCAssistPropertyChanged, sender, e);
                }
            }
        }
        #endregion

        #region Public Methods
        public void ShowWindow()
        {
            Logging.Event("~~~ Inside ShowWindow.",false);
            // just to make sure the window is placed on top
            this.Topmost = true;
            if ( !IsVisible )
            {
                this.Show();
            }

            if ( WindowState == WindowState.Minimized )
            {
                WindowState = WindowState.Normal;
            }

            this.Activate();
            this.Focus();
            // Topmost is only needed to bring the window forward, and is cleared afterwards so the
            // window does not stay above other windows.
            this.Topmost = false;
        }

        public void StartRegistrationFlow(bool modal)
        {
            // The Save state is captured before the wizard runs and restored afterwards, so the
            // refresh, or an identity change that disables Save, does not discard the user's
            // pending edits.
            bool bIsSaveBtnEnabled = ICCSaveBtn.IsEnabled;
            STCCloud.Instance.LaunchRegistrationWizard(RegistrationDlgStyle.CCFManager, modal);
            //The STCCloud class is just wrapper for COM calss and do not hold state itself.
            //Therefore in order to update fields
            UpdateBindings();
            ICCSaveBtn.IsEnabled = bIsSaveBtnEnabled;
        }
        #endregion

        #region Events
        private void OnIdentityPropertyChangedViaCOM(object sender, PropertyChangedEventArgs e)
        {
            // Invoke blocks the raising thread until the refresh finishes, unlike the queued
            // BeginInvoke used for STCAssist state changes.
            Application.Current.Dispatcher.Invoke(() =>
            {
                UpdateBindings();
                ICCSaveBtn.IsEnabled = false;
            });
        }

        private void OnWindowContentRendered(object sender, EventArgs e)
        {
            UpdateUI();
            UpdateBindings();
            SetCanSaveAvatar();
            // After the first render, Save stays disabled until the user edits something.
            ICCSaveBtn.IsEnabled = false;
        }

        private void OnUserNameChanged(object sender, TextChangedEventArgs e)
        {
            UpdateSaveBtn();
        }

        private void OnDeviceNameChanged(object sender, TextChangedEventArgs e)
        {
            UpdateSaveBtn();
        }

        /// <summary>
        /// SetCanSaveAvatar must run before UpdateSaveBtn, because UpdateSaveBtn reads the flag it
        /// sets.
        /// </summary>
        private void OnAvatarSelectionChanged(string selectedAvatarPath)
        {
            _avatarPath = selectedAvatarPath;
            SetCanSaveAvatar();
            UpdateSaveBtn();
        }

        private void OnAboutHyperlinkClicked(object sender, RoutedEventArgs e)
        {
            CCFManagerAboutDialog aboutDlg = new CCFManagerAboutDialog();
            aboutDlg.Owner = this;
            aboutDlg.ShowDialog();
        }

        private void OnSaveClicked(object sender, RoutedEventArgs e)
        {
            //save Avatar
            if (!string.IsNullOrEmpty(_avatarPath) && System.IO.File.Exists(_avatarPath))
            {
                // The avatar is sent only when the pending path names an existing file, and the
                // path is then cleared so a later Save does not resend it.
                STCAssist.Instance.SetAvatar(_avatarPath);
                _avatarPath = string.Empty;
            }

            String deviceName = ICCDeviceNameTextBox.Text;
            String userName = ICCUserNameTextBox.Text;

            // Both names are written on every Save, changed or not.
            STCAssist.Instance.SetDeviceName(deviceName);
            STCAssist.Instance.SetUserName(userName);
            ICCSaveBtn.IsEnabled = false;

        }

        /// <summary>
        /// Close goes through OnClosing, which cancels it and hides the window instead.
        /// </summary>
        private void OnCloseClicked(object sender, RoutedEventArgs e)
        {
            //don't close this window allow to user to re-use and reduce launching time next tine it open.
            this.Close();
        }

        // Intercepting Close to hide the window instead
        protected override void OnClosing(CancelEventArgs e)
        {
            // Cancel is set on every call, so this window is never really closed; handlers raised
            // by base.OnClosing already see Cancel as true.
            e.Cancel = true;
            this.Hide();
            base.OnClosing(e);
        }
        #endregion

        #region UI Related Logic
        private void UpdateUI()
        {
            //All UI parts are construced and refers to STCAssist for data (ItemSourse)
            //STCAssist is the same as presenter in MVP terms
            //Here we switch between UI parts.

            ICCSTCInitializingPart.Visibility = Visibility.Collapsed;
            ICCSTCRunningPart.Visibility = Visibility.Collapsed;
            ICCSTCNotRunningPart.Visibility = Visibility.Collapsed;

            // All three parts were collapsed first, so at most one is visible; a state outside
            // these three leaves all of them hidden.
            if ( STCAssist.STCAssistStateEnum.Initializing == STCAssist.Instance.STCAssistState )
            {
                ICCSTCInitializingPart.Visibility = Visibility.Visible;
            }
            else if ( STCAssist.STCAssistStateEnum.Running == STCAssist.Instance.STCAssistState )
            {
                ICCSTCRunningPart.Visibility = Visibility.Visible;
            }
            else if ( STCAssist.STCAssistStateEnum.NotRunning == STCAssist.Instance.STCAssistState )
            {
                ICCSTCNotRunningPart.Visibility = Visibility.Visible;
            }
        }

        private void UpdateBindings()
        {
            // WPF does not raise a DataContext change when the same instance is assigned again, so
            // clearing it first makes every binding re-read STCAssist.
            this.DataContext = null;
            this.DataContext = STCAssist.Instance;
            // The picker's image is assigned directly rather than through the DataContext binding.
            ICCAvatarPicker.AvatarBI = STCAssist.Instance.Avatar;
        }

        private void SetCanSaveAvatar()
        {
            var bitmap = AvatarUtilities.GetBitmapFromFile(_avatarPath);
            // The avatar is not saveable when there is no current avatar and no picked bitmap, or
            // when the picked image's bytes match the default avatar; for example, picking the
            // default image sets the flag to false.
            if ((STCAssist.Instance.Avatar == null && bitmap == null) || AvatarUtilities.AvatarsAreSame(AvatarUtilities.GetByteArrayFromBitmap(bitmap), AvatarUtilities.GetDefaultAvatarByteArray()))
            {
                //cannot save empty avatar if the current avatar is empty
                m_bCanSaveAvatar = false;
            }
            else
            {
                m_bCanSaveAvatar = true;
            }
        }

        private void UpdateSaveBtn()
        {
            var bitmap = AvatarUtilities.GetBitmapFromFile(_avatarPath);
            string userName = ICCUserNameTextBox.Text;
            string deviceName = ICCDeviceNameTextBox.Text;

            // Names are trimmed before the check, so a name of only spaces, such as "  ", has
            // length 0 and keeps Save disabled.
            if (userName.Trim().Length == 0 || deviceName.Trim().Length == 0 || !m_bCanSaveAvatar)
            {
                //cannot save name if it is empty
                ICCSaveBtn.IsEnabled = false;
            }
            else
            {
                ICCSaveBtn.IsEnabled = true;
            }
        }
        #endregion
    }
}
