/*
 * Drives the start tab. Its buttons and menu switch the parent TabControl to other tabs, and menu
 * choices are also reported as analytics events. Messages go back to the owner through the handler
 * given to the constructor. Two dialogs are built at construction: one to confirm a software
 * update and one to show its progress. Once the tab has loaded, it checks for an upgrade.
 * Confirming starts the upgrade with the progress dialog, and cancelling that dialog stops the
 * download.
 */
using System;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Interop;
using System.Windows.Media.Animation;
using ShareLink.Utility;
using ShareLink.Device;
using ShareLink.Transfer;
using ShareLink.Dialog;
using ShareLink.GoogleAnalytics;
using System.ServiceProcess;

namespace ShareLink.UI
{
    /// <summary>
    /// Interaction logic for MainUI.xaml
    /// </summary>
    public partial class MainUI : TabItem, System.ComponentModel.INotifyPropertyChanged
    {
        private const string TAG = "MainUI";

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged = delegate { };
        /// <summary>
        /// Shows the name held by TransferStateMachine, and falls back to the Windows account name
        /// while that is null.
        /// </summary>
        public string UserName 
        {
            get
            {
                if (TransferStateMachine.UserName != null)
                    return TransferStateMachine.UserName;
                else
                    return Environment.UserName;
            }
            // The assigned value is not stored; the setter only raises PropertyChanged so that
            // bindings read the getter again.
            set
            {
                BRIVERIADebug.WriteLine(TAG, "update user name");
                PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("UserName"));
            }
        }
        private EventHandler OnUICallBack = delegate { };
        private AboutDialog AboutDialog;
        private CommonDialog UpdateConfirmDialog;
        private CommonDialog UpdateProgressDialog;
        /// <summary>
        /// Shared analytics instance, obtained once when the control is created.
        /// </summary>
        private GoogleAnalyticsSDK GoogleAnalyticsSDK = GoogleAnalyticsSDK.getInstance();
        public MainUI(EventHandler handler)
        {
            InitializeComponent();
            OnUICallBack += handler;
            // The confirm dialog must exist before OnTabItemLoaded passes it to the upgrade check;
            // this call also creates the About dialog and adds both dialogs to UIRoot.
            InitUpdateConfirmDialog();
            InitUpdateProgressDialog();
        }
        private void InitUpdateConfirmDialog()
        {
            UpdateConfirmDialog = new CommonDialog();
            UpdateConfirmDialog.SetTitle(SystemUtil.GetString("STR_SOFTWARE_UPDATE"));
            UpdateConfirmDialog.SetContent(SystemUtil.GetString("STR_UPDATE_CONFIRM"));
            UpdateConfirmDialog.SetNegativeButton(SystemUtil.GetString("STR_CANCEL"), OnUpdateReject);
            UpdateConfirmDialog.SetPositiveButton(SystemUtil.GetString("STR_CONFIRM"), OnUpdateConfirm);

            AboutDialog = new AboutDialog();
            UIRoot.Children.Add(AboutDialog);
            UIRoot.Children.Add(UpdateConfirmDialog);
        }

        private void InitUpdateProgressDialog()
        {
            UpdateProgressDialog = new CommonDialog();
            UpdateProgressDialog.SetTitle(SystemUtil.GetString("STR_SOFTWARE_UPDATE"));
            UpdateProgressDialog.SetNegativeButton(SystemUtil.GetString("STR_CANCEL"), OnUpdateCancel);
            UIRoot.Children.Add(UpdateProgressDialog);
        }

        private void OnReceiveButtonClick(object sender, RoutedEventArgs e)
        {
            // Tells the owner to accept incoming transfers automatically, then shows the receiving
            // tab.
            OnUICallBack(new Message(MessageType.AutoAccept));
            (this.Parent as TabControl).SelectedIndex = (int)WindowViewIndex.ReceivingUI;
        }

        private void OnSendButtonClick(object sender, RoutedEventArgs e)
        {
            (this.Parent as TabControl).SelectedIndex = (int)WindowViewIndex.FilePicker;
        }

        private void OnTabItemLoaded(object sender, RoutedEventArgs e)
        {
            BRIVERIADebug.WriteLine(TAG, SendText.ActualWidth + " " + SendText.Width);
            BRIVERIADebug.WriteLine(TAG, ReceiveText.ActualWidth + " " + ReceiveText.Width);
            // Gives both labels the wider measured width so they line up; for example, widths of
            // 80 and 120 both become 120.
            double MaxWidth = 0;
            MaxWidth = SendText.ActualWidth > ReceiveText.ActualWidth ?
                SendText.ActualWidth : ReceiveText.ActualWidth;

            SendText.Width = MaxWidth;
            ReceiveText.Width = MaxWidth;

            // Checks for an upgrade on each load and passes the confirm dialog, whose buttons lead
            // to OnUpdateConfirm or OnUpdateReject.
            Upgrade.CheckforUpgrade(true, UpdateConfirmDialog);
        }

        private void OnFolderButtonClick(object sender, RoutedEventArgs e)
        {
            SystemUtil.OpenSavePathFolder();
        }

        private void OnSettingsButtonClick(object sender, RoutedEventArgs e)
        {
            (this.Parent as TabControl).SelectedIndex = (int)WindowViewIndex.Settings;
            SendGAEvent("Settings");
        }

        private void OnAboutButtonClick(object sender, RoutedEventArgs e)
        {
            AboutDialog.Show();
            SendGAEvent("About");
        }

        private void OnMenuButtonClick(object sender, RoutedEventArgs e)
        {
            // Opens the context menu as a drop-down just below the button that was clicked.
            MainMenu.PlacementTarget = sender as Button;
            MainMenu.Placement = PlacementMode.Bottom;
            MainMenu.HasDropShadow = true;
            MainMenu.IsOpen = true;
        }

        private void OnUpdateConfirm(object sender)
        {
            // Starts the upgrade and reports progress in the progress dialog, whose cancel button
            // leads to OnUpdateCancel.
            Upgrade.StartUpgrade(true, UpdateProgressDialog);
        }

        private void OnUpdateReject(object sender)
        {
            // GA setting
            GoogleAnalyticsSDK.sendEvent(true, Category.UserOperation.ToString(), UserOperation.Update.ToString(), Status.Reject.ToString());
            // end GA setting
        }

        private void OnUpdateCancel(object sender)
        {
            // Triggered by the progress dialog's cancel button, and stops a download already under
            // way.
            Upgrade.StopDownloadUpgrade();
        }

        protected override void OnGotFocus(RoutedEventArgs e)
        {
            base.OnGotFocus(e);
            BRIVERIADebug.WriteLine(TAG, "OnGotFocus");
            
        }

        protected override void OnLostFocus(RoutedEventArgs e)
        {
            base.OnLostFocus(e);
            BRIVERIADebug.WriteLine(TAG, "OnLostFocus");
        }

        private void OnTutorialClick(object sender, RoutedEventArgs e)
        {
            // The tutorial is not a tab here; the owner is asked to show it through the callback
            // message.
            OnUICallBack(new Message(MessageType.ShowTutorial));
            SendGAEvent("Tutorial");
        }

        private void OnHistoryClick(object sender, RoutedEventArgs e)
        {
            (this.Parent as TabControl).SelectedIndex = (int)WindowViewIndex.History;
            SendGAEvent("History");
        }

        private void OnReportBugClick(object sender, RoutedEventArgs e)
        {
            (this.Parent as TabControl).SelectedIndex = (int)WindowViewIndex.ReportBug;
            SendGAEvent("ReportBug");
        }

        /// <summary>
        /// Every menu choice is logged as a UserOperation/Menu event, with the choice's name as the
        /// label.
        /// </summary>
        private void SendGAEvent(string label)
        {
            GoogleAnalyticsSDK.sendEvent( true, Category.UserOperation.ToString(), UserOperation.Menu.ToString(), label);
        }

        private void OnTrustListClick(object sender, RoutedEventArgs e)
        {
            (this.Parent as TabControl).SelectedIndex = (int)WindowViewIndex.TrustList;
            SendGAEvent("TrustList");
        }
    }
}
