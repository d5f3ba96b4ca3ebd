/*
 * Runs the device discovery tab. When the tab is selected it clears TCP devices, queues a
 * StartDiscover message to TransferStateMachine, starts the animation and shows the shared
 * DeviceList through a bound list view. Each DeviceListUpate refreshes the view on the UI
 * dispatcher and calls CheckIfDeviceFound. That either shows a once-per-visit select-device toast
 * and stops the 20-second timer, or hides the toast and restarts the timer so a no-device dialog
 * appears when it elapses. Clicking a device sets the protocol and remote type from its preferred
 * service, records the remote name and passes an Invite message to the MainWindow handler.
 * Analytics timings record time to first device, time until invite or quit, and the peak device
 * count.
 */
using ShareLink.DataStructure;
using ShareLink.Dialog;
using ShareLink.GoogleAnalytics;
using ShareLink.TCP;
using ShareLink.Utility;
using ShareLink.Transfer;
using Intel.STC.Api;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Text;
using System.Timers;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Animation;
using System.Windows.Threading;

namespace ShareLink.UI
{
    /// <summary>
    /// Interaction logic for DiscoverUI.xaml
    /// </summary>
    public partial class DiscoverUI : TabItem, INotifyPropertyChanged
    {
        private static string TAG = "DiscoverUI";
        /// <summary>
        /// Milliseconds the list may stay empty before the no-device dialog is shown; the timer
        /// fires once per Start, see InitTimer.
        /// </summary>
        private const int DEFAULT_DISCOVER_TIMEOUT = 20 * 1000; // 20 seconds
        /// <summary>
        /// Starting with an empty delegate lets PropertyChanged be raised without a null check when
        /// no binding is attached.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged = delegate { };
        private Storyboard ToastFadeInStoryBoard = null;
        private Storyboard ToastFadeOutStoryBoard = null;
        /// <summary>
        /// True after a fade-in that has no matching fade-out yet, so HideSelectDeviceToast plays
        /// the fade-out at most once per showing.
        /// </summary>
        private bool IsSelectDeviceToastShowing = false;
        private Storyboard DiscoverStoryBoard = null;

        private System.Timers.Timer mTimer = null;
        private CommonDialog DeviceNotFoundDialog = null;

        /// <summary>
        /// The UserName Bind to the UI For you self device name
        /// </summary>
        public string UserName
        {
            // Prefers the name held by TransferStateMachine and falls back to the Windows account
            // name when that is null.
            get
            {
                if (TransferStateMachine.UserName != null)
                {
                    return Transfer.TransferStateMachine.UserName;
                }
                return Environment.UserName;
            }
            // The assigned value is discarded; setting only raises PropertyChanged so bindings
            // re-read the getter.
            set
            {
                // auto update user name
                PropertyChanged(this, new PropertyChangedEventArgs("UserName"));
            }
        }

        /// <summary>
        /// The DiscoveredList Bind to the UI for update UI
        /// </summary>
        public List<DeviceInfo> DiscoveredList
        {
            // Reads through to the shared DeviceList each time, so the count includes devices
            // added by other code holding the same list.
            get
            {
                return _List.GetDeviceList();
            }
        }

        //for MainWindow callback
        private EventHandler OnUICallBack = delegate { };

        /// <summary>
        /// Handed to the caller through the constructor's out parameter, so this same instance is
        /// filled elsewhere and read here.
        /// </summary>
        private DeviceList _List = new DeviceList();

        /// <summary>
        /// Set to true on each selection so the toast appears once per visit; ShowSelectDeviceToast
        /// clears it, and OnUnselected clears it so a late update shows nothing.
        /// </summary>
        private bool ShouldShowSelectDeviceToast = true;

        /// <summary>
        /// Timing data for GA
        /// </summary>
        private GoogleAnalyticsSDK instance = GoogleAnalyticsSDK.getInstance();
        private System.DateTime StartTime;
        private int MaxNumOfDevice;
        /// <summary>
        /// False only while a visit began with an empty list and no first-found timing has been
        /// sent; true suppresses SendFirstDiscoveredTime.
        /// </summary>
        private bool AlreadyFound = true;

        /// <summary>
        /// The dialog and timer are created before the storyboards, which are looked up by resource
        /// key and bound to the Toast and DiscoverAnimation elements.
        /// </summary>
        public DiscoverUI(EventHandler handler, out DeviceList list)
        {
            InitializeComponent();
            InitDeviceNotFoundDialog();
            InitTimer();

            OnUICallBack += handler;

            list = _List;

            ToastFadeInStoryBoard = this.FindResource("FadeIn") as Storyboard;
            Storyboard.SetTarget(ToastFadeInStoryBoard, Toast);

            ToastFadeOutStoryBoard = this.FindResource("FadeOut") as Storyboard;
            Storyboard.SetTarget(ToastFadeOutStoryBoard, Toast);

            DiscoverStoryBoard = this.FindResource("DiscoverStoryboard") as Storyboard;
            Storyboard.SetTarget(DiscoverStoryBoard, DiscoverAnimation);
        }

        /// <summary>
        /// May be called off the UI thread: the refresh and found check run synchronously on the
        /// dispatcher, then the analytics peak count is raised if the list grew, e.g. from 2 to 3.
        /// </summary>
        public void DeviceListUpate()
        {
            Application.Current.Dispatcher.Invoke(() =>
            {
                BRIVERIADebug.WriteLine(TAG, "DeviceListUpate");
                DiscoveredListView.Items.Refresh();

                CheckIfDeviceFound();
            });

            if (DiscoveredList.Count > MaxNumOfDevice)
            {
                MaxNumOfDevice = DiscoveredList.Count;
            }
        }

        private void InitDeviceNotFoundDialog()
        {
            DeviceNotFoundDialog = new CommonDialog();
            DeviceNotFoundDialog.SetTitle(SystemUtil.GetString("STR_NO_DEVICE_FOUND"));

            DeviceNotFoundDialog.SetContent(null,
                                            SystemUtil.GetString("STR_NO_DEVICE_FOUND_1"),
                                            SystemUtil.GetString("STR_NO_DEVICE_FOUND_2"),
                                            SystemUtil.GetString("STR_NO_DEVICE_FOUND_3"),
                                            SystemUtil.GetString("STR_NO_DEVICE_FOUND_4")
                                            );
            // Dismissing the dialog re-runs CheckIfDeviceFound, which restarts the timer if the
            // list is still empty, so the dialog can reappear 20 seconds later.
            DeviceNotFoundDialog.SetNegativeButton(null, DialogCallBack);
            RootUI.Children.Add(DeviceNotFoundDialog);
        }

        private void OnCancelSendingClick(object sender, RoutedEventArgs e)
        {
            // Reports a quit timing before switching back to the file picker tab.
            SendGA(false, null);
            ((TabControl)this.Parent).SelectedIndex = (int)WindowViewIndex.FilePicker;
        }

        private void OnDeviceSelected(object sender, MouseButtonEventArgs e)
        {
            StackPanel sp = sender as StackPanel;
            DeviceInfo info = sp.DataContext as DeviceInfo;

            InviteSelectedDevice(info);
        }

        private void OnDeviceClick(object sender, RoutedEventArgs e)
        {
            Button button = sender as Button;
            DeviceInfo info = button.DataContext as DeviceInfo;

            InviteSelectedDevice(info);
        }

        /// <summary>
        /// Only the preferred service decides the protocol; if it is neither type, the previous
        /// ProtocolType and RemoteType stay unchanged.
        /// </summary>
        private void InviteSelectedDevice(DeviceInfo deviceInfo)
        {
            object perferService = deviceInfo.GetPerferService();

            // initial protocol type and remote type
            if (perferService is STCSession)
            {
                TransferStateMachine.ProtocolType = ProtocolType.CCF;
                try
                {
                    // A session name starting with android in any letter case means Android; a
                    // null SessionName throws into the catch, which defaults to Windows.
                    TransferStateMachine.RemoteType = (((STCSession)perferService).SessionName.ToLower().StartsWith("android")) ? RemoteType.Android : RemoteType.Windows;
                }
                catch
                {
                    TransferStateMachine.RemoteType = RemoteType.Windows;
                }
            }

            else if (perferService is TCPServiceInfo)
            {
                TCPServiceInfo tcpServiceInfo = (TCPServiceInfo)perferService;
                TransferStateMachine.ProtocolType = ProtocolType.TCP;
                // A TCP service counts as Android only with no UserID and port 13000; any UserID,
                // or another port such as 14000, makes it Windows.
                TransferStateMachine.RemoteType = (tcpServiceInfo.UserID != null || tcpServiceInfo.Port != 13000) ? RemoteType.Windows : RemoteType.Android;
            }

            // The dimensions carry the types just chosen, so they must be built after the branches
            // above.
            Dictionary<int, string> dimensions = new Dictionary<int, string>();
            dimensions.Add((int)GACustomDimensions.RemoteType, TransferStateMachine.RemoteType.ToString());
            dimensions.Add((int)GACustomDimensions.ProtocolType, TransferStateMachine.ProtocolType.ToString());
            SendGA(true, dimensions);

            TransferStateMachine.RemoteName = deviceInfo.UserName;
            OnUICallBack(new Message(MessageType.Invite, deviceInfo));
        }

        private void CheckIfDeviceFound()
        {
            // With devices present the timer is stopped and any open no-device dialog hidden; an
            // empty list hides the toast and starts the one-shot timeout.
            if (DiscoveredList.Count > 0)
            {
                if (!AlreadyFound)
                {
                    SendFirstDiscoveredTime();
                }
                ShowSelectDeviceToast();
                mTimer.Stop();
                DeviceNotFoundDialog.Hide();
            }
            else
            {
                HideSelectDeviceToast();
                mTimer.Start();
            }
        }

        private void ShowSelectDeviceToast()
        {
            if (ShouldShowSelectDeviceToast)
            {
                ShouldShowSelectDeviceToast = false;
                IsSelectDeviceToastShowing = true;
                ToastFadeInStoryBoard.Begin();
            }
        }

        private void InitGAInfo()
        {
            // Runs at the end of OnSelected, after DeviceListUpate, so devices already listed
            // count; a non-empty list marks the first-found timing as not needed.
            StartTime = DateTime.Now;
            MaxNumOfDevice = DiscoveredList.Count;
            AlreadyFound = MaxNumOfDevice > 0;
        }

        private void SendGA(bool invited, Dictionary<int, string> dimensions)
        {
            //The time elapsed since the start of the discovery period till
            //the user selects a device or exits the discovery screen.
            double duration = (DateTime.Now - StartTime).TotalMilliseconds;
            // The same elapsed time is labelled Invite or Quit by how the screen was left; the
            // second timing sends the peak device count times 1000, so 3 devices are reported as
            // 3000.
            instance.sendTiming(true, Category.Discovery.ToString(),
                        invited ? Discovery.Invite.ToString() : Discovery.Quit.ToString(), (long)duration, null, dimensions);

            // send the MaxNumOfDevice which in sec
            instance.sendTiming(true, Category.Discovery.ToString(), Discovery.Count.ToString(),
                        MaxNumOfDevice * 1000, null, null);
        }

        private void SendFirstDiscoveredTime()
        {
            // Set first so this timing is sent at most once per visit.
            AlreadyFound = true;
            //the time elapsed since the start of the discovery period tilthe first device is found in the device list. 
            double duration = (DateTime.Now - StartTime).TotalMilliseconds;
            instance.sendTiming(true, Category.Discovery.ToString(),
                        Discovery.FirstFound.ToString(), (long)duration, null, null);
        }

        /// <summary>
        /// Clears stale TCP devices before discovery restarts, then DeviceListUpate refreshes the
        /// view and starts the timeout if nothing remains.
        /// </summary>
        protected override void OnSelected(RoutedEventArgs e)
        {
            // remove old device
            _List.ClearTCPDevice();
            TransferStateMachine.AddMessageToQueue(new Message(MessageType.StartDiscover));

            DiscoverStoryBoard.Begin();
            ShouldShowSelectDeviceToast = true;

            DeviceListUpate();
            InitGAInfo();
            base.OnSelected(e);
        }
        /// <summary>
        /// Stops discovery, the toast, the animation and the timeout so nothing from this tab
        /// appears after it is left.
        /// </summary>
        protected override void OnUnselected(RoutedEventArgs e)
        {
            AlreadyFound = true; // since we don't need to calculate time in sec anymore
            TransferStateMachine.AddMessageToQueue(new Message(MessageType.StopDiscover));
            base.OnUnselected(e);
            ShouldShowSelectDeviceToast = false;
            HideSelectDeviceToast();
            DiscoverStoryBoard.Stop();
            mTimer.Stop();
        }

        private void HideSelectDeviceToast()
        {           
            if (IsSelectDeviceToastShowing)
            {
                IsSelectDeviceToastShowing = false;
                ToastFadeOutStoryBoard.Begin();
            }
        }

        private void OnMouseEventTrigger(object sender, MouseEventArgs e)
        {
            HideSelectDeviceToast();
        }

        private void OnToastClick(object sender, MouseButtonEventArgs e)
        {
            // Leaving the event unhandled lets it keep routing to parent elements.
            e.Handled = false;
        }

        private void OnToastMouseOver(object sender, MouseEventArgs e)
        {
            e.Handled = false;
        }

        private void InitTimer()
        {
            // AutoReset false makes it fire once per Start; Elapsed runs on a thread-pool thread,
            // hence the dispatcher call in DiscoverTimeOut.
            mTimer = new System.Timers.Timer(DEFAULT_DISCOVER_TIMEOUT);
            mTimer.Elapsed += new ElapsedEventHandler(DiscoverTimeOut);
            mTimer.AutoReset = false;
        }

        private void DiscoverTimeOut(object sender, ElapsedEventArgs e)
        {
            BRIVERIADebug.WriteLine(TAG, "DiscoverTimeOut, show error message");
            Application.Current.Dispatcher.Invoke(() => 
            {
                DeviceNotFoundDialog.Show();
            });
        }

        private void DialogCallBack(object sender)
        {
            CheckIfDeviceFound();
        }
    }
}
