/*
 * Hosts the profile setup wizard in a window. On load it hands itself to the ProfileSetup control,
 * which then builds the avatar picker matching DlgStyle. It shows the setup grid, which starts the
 * wizard, and clears Topmost. Closing by command or button and the wizard's Done both run
 * RegistrationDone, which calls STCAssist.UpdateUI and then closes the window. The help handlers
 * open the setup wizard topic.
 */
using System.Windows;
using System.Windows.Input;
using System.Diagnostics;
using System.Windows.Controls;
using System.Windows.Media.Animation;

namespace Intel.Wireless.ConnectCenter.Common
{
    public partial class RegistrationDialogView : Window
    {
        /// <summary>
        /// Read by ProfileSetupView's ParentWindow setter to pick the avatar picker type, so it has
        /// to be set before Loaded; the constructor does this.
        /// </summary>
        public RegistrationDlgStyle DlgStyle { get; set; }

        #region Constructor / Destructor

        /// <summary>
        /// Public constructor.
        /// </summary>
        public RegistrationDialogView(RegistrationDlgStyle registrationDlgStyle)
        {
            InitializeComponent();   
            DlgStyle = registrationDlgStyle;
        }

        #endregion

        #region Private Methods

        private void OnRegistrationDialogLoaded(object sender, RoutedEventArgs e)
        {
            // ParentWindow must be assigned before navigation, because BeginProfileSetupProcess
            // uses the picker that the setter creates.
            Logging.Event(TraceModule.Cloud, TraceLevel.Verbose, "<*> REGISTRATIONDIALOG - OnRegistrationDialogLoaded - Begin registration process.");
            
            // Give profile control parent object
            ProfileSetup.ParentWindow = this;
            
            // Contruct navigation tree
            NavigateToUserControl(RegistrationUserControls.ProfileSetupUserControl);

            // Remove topmost
            this.Topmost = false;

            Logging.Event(TraceModule.Cloud, TraceLevel.Verbose, "<*> REGISTRATIONDIALOG - OnRegistrationDlgLoaded end ");
        }

        /// <summary>
        /// The command and click overloads do the same thing. Closing always goes through
        /// RegistrationDone, so UpdateUI runs even when the wizard was not finished.
        /// </summary>
        private void OnCloseClicked(object sender, ExecutedRoutedEventArgs e)
        {
            // Save user profile data
            RegistrationDone();
        }

        private void OnCloseClicked(object sender, RoutedEventArgs e)
        {
            // Save user profile data
            RegistrationDone();
        }

        private void OnHelpClicked(object sender, ExecutedRoutedEventArgs e)
        {
            DashboardHelp.LaunchHelp(HelpTopicsEnum.Dialog_SetupWizard);
        }

        private void OnHelpClicked(object sender, RoutedEventArgs e)
        {
            DashboardHelp.LaunchHelp(HelpTopicsEnum.Dialog_SetupWizard);
        }

        /// <summary>
        /// Dragging starts only while the left button is held, which lets the window be moved by
        /// its body.
        /// </summary>
        private void OnMouseLeftButtonMainWindowDown(object sender, MouseButtonEventArgs e)
        {
            if (e.LeftButton == MouseButtonState.Pressed)
            {
                DragMove();
            }
        }


        #endregion

        #region Public Methods

        /// <summary>
        /// Does the same as the load-time navigation: the wizard restarts at the name page with
        /// fields prefilled again.
        /// </summary>
        public void ProceedToProfileEditingProcess()
        {
            Logging.Event(TraceModule.Cloud, TraceLevel.Verbose, "<*> REGISTRATIONDIALOG - ProceedToCloudAuthenticationProcess - User wishes to register to cloud. Show cloud authentication control.");
            NavigateToUserControl(RegistrationUserControls.ProfileSetupUserControl);
        }

        public void RegistrationDone()
        {
            Logging.Event(TraceModule.Cloud, TraceLevel.Verbose, "<*> REGISTRATIONDIALOG - RegistrationDone - Save profile and exit.");
            // Register as UI - saves changes made through screens
            Logging.Event(TraceModule.Cloud, TraceLevel.Verbose, "<*> REGISTRATIONDIALOG - RegistrationDone - Calling STCAssist.UpdateUI to update local user.");

            // UpdateUI runs before Close so the changes are pushed while the window still exists.
            STCAssist.Instance.UpdateUI();
            // Close profile dialog
            Close();

        }

        /// <summary>
        /// Collapses every control grid, then shows and starts only the requested one; the enum now
        /// has a single member.
        /// </summary>
        private void NavigateToUserControl(RegistrationUserControls newUserControl)
        {
            // Unload every user control
            ProfileSetupViewGrid.Visibility = Visibility.Collapsed;
            

            switch (newUserControl)
            {
                case RegistrationUserControls.ProfileSetupUserControl:
                    Logging.Event(TraceModule.Cloud, TraceLevel.Verbose, "<*> REGISTRATIONDIALOG - NavigateToUserControl - Show profile setup control at set name page.");
                    ProfileSetupViewGrid.Visibility = Visibility.Visible;
                    ProfileSetup.BeginProfileSetupProcess();
                    break;

               
            }
        }

        #endregion

        #region Properties

        private enum RegistrationUserControls
        {
            ProfileSetupUserControl
             
        }
        #endregion

    }
}
