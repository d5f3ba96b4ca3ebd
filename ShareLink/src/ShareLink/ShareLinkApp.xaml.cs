/*
 * Runs the main window of a file-sharing app: a tab control holding a fixed set of pages, with
 * this class passing messages between those pages and the transfer state machine. The constructor
 * claims a system-wide named mutex, sets up the SQLite history and trust-list tables, builds each
 * page with OnUICallBack as its callback, inserts the pages into WindowView and then starts
 * TransferStateMachine with OnStateMachineCallBack. OnUICallBack mostly forwards page events to
 * the state machine's queue. OnStateMachineCallBack turns state-machine events into page updates
 * and page switches. A static drag flag, set while the window is dragged and cleared on mouse-up,
 * lets a window-message hook block moves that arrive after the button is released.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Interop;

using ShareLink.Database;
using ShareLink.DataStructure;
using ShareLink.Utility;
using ShareLink.Dialog;
using ShareLink.Transfer;
using ShareLink.TrustList;
using ShareLink.History;
using Microsoft.Win32;


namespace ShareLink
{
    public partial class ShareLinkApp : Window, System.ComponentModel.INotifyPropertyChanged
	{	
        /// <summary>
        /// Mirrors the native WINDOWPOS layout field for field, in order, so Marshal.PtrToStructure
        /// and StructureToPtr can read and rewrite the lParam of WM_WINDOWPOSCHANGING; changing a
        /// field's type or order would corrupt that message's data.
        /// </summary>
        public struct WINDOWPOS
        {
            public IntPtr hwnd;
            public IntPtr hwndInsertAfter;
            public int x;
            public int y;
            public int cx;
            public int cy;
            /// <summary>
            /// SWP_* bit flags; WndProc ORs 0x0002 into them to keep the window where it is.
            /// </summary>
            public UInt32 flags;
        }

        private const string TAG = "ShareLinkApp";
        private const int WM_WINDOWPOSCHANGING = 0x0046;
        /// <summary>
        /// The Global\ prefix puts the mutex in the machine-wide namespace, so a copy running in
        /// another session also collides with this name.
        /// </summary>
        private static string SHARELINK_APP_MUTEX = @"Global\" + "SHARELINK_APP_4A903A10-047C-11E5-B939-0800200C9A66";

        [DllImport("user32.dll")]
        public static extern int ShowWindow(Int32 hwnd,Int32 cmdShow);
        [DllImport("user32.dll")]
        private static extern bool SetForegroundWindow(IntPtr hWnd);

        /// <summary>
        /// Set when a drag starts in onMouseMoveWindow and cleared in OnMouseUp; it is static
        /// because the static WndProc reads it.
        /// </summary>
        private static bool IsUserDrag = false;
        
        
        /// <summary>
        /// One delegate for every activation, so RemoveHook finds the one added before.
        /// </summary>
        private static readonly HwndSourceHook WndProcHook = WndProc;

        /// <summary>
        /// Always returns zero and never sets handled, so WPF still processes every message; its
        /// only effect is editing WM_WINDOWPOSCHANGING data in place.
        /// </summary>
        static IntPtr WndProc(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam, ref bool handled)
        {
            // Handle messages...
            switch (msg)
            {
                case WM_WINDOWPOSCHANGING:
                    // The move is blocked only when a drag was started and the left button is
                    // already up; moves made while the button is held, or while no drag is
                    // flagged, pass through unchanged.
                    if(Mouse.LeftButton != MouseButtonState.Pressed && IsUserDrag == true)
                    {
                        // struct WINDOWPOS is exact the same with Microsoft.Win32.NativeMethods.WINDOWPOS, since this is an internal class, we have to copy it here.
                        ShareLinkApp.WINDOWPOS winpos;
                        winpos = (ShareLinkApp.WINDOWPOS)Marshal.PtrToStructure(lParam, typeof(ShareLinkApp.WINDOWPOS));

                        winpos.flags = winpos.flags | 0x0002;   // SWP_NOMOVE

                        // The edit takes effect only once the struct is copied back into lParam;
                        // false skips DestroyStructure on the old block, which holds only value
                        // fields.
                        Marshal.StructureToPtr(winpos, lParam, false);
                    }
                    break;
            }

            return IntPtr.Zero;
        }

        /// <summary>
        /// OnTabSelectionChanged raises PropertyChanged for this property on every page switch, so
        /// bindings on it re-read the value.
        /// </summary>
        public bool IsMainUI
        {            
            get
            {
                return WindowView.SelectedIndex == (int)(WindowViewIndex.MainUI);
            }
        }

        #region Constructor
        public ShareLinkApp()
        {
            makeSureSingleInstance();
            InitializeComponent();
            
            // Setup SQLite Database
            SQLiteHelper sqLiteHelper = new SQLiteHelper(1);
            // Both tables share the one helper created above.
            HistorySQLiteTable.Init(sqLiteHelper);
            TrustListSQLiteTable.Init(sqLiteHelper);

            MainUI = new UI.MainUI(new EventHandler(OnUICallBack));
            // FilePicker, DiscoverUI and ReceiveList hand back, through out parameters, the send
            // list, device list and receive list used by TransferStateMachine and by
            // OnStateMachineCallBack; all three are filled before TransferStateMachine.Init below.
            FilePicker = new UI.FilePicker(new EventHandler(OnUICallBack), out TransferStateMachine.SendList);
            DiscoverUI = new UI.DiscoverUI(new EventHandler(OnUICallBack), out ShareLinkApp.DeviceList);
            SendingUI = new UI.SendingUI(new EventHandler(OnUICallBack));
            ReceivingUI = new UI.ReceivingUI(new EventHandler(OnUICallBack));
            ReceiveList = new UI.ReceiveList(new EventHandler(OnUICallBack), out TransferStateMachine.ReceiveList);
            Settings = new UI.Settings(new EventHandler(OnUICallBack));
            History = new UI.History(new EventHandler(OnUICallBack));
            ReportBug = new UI.ReportBug();
            TrustList = new UI.TrustList();

            // Insert throws if the index exceeds the current item count, so these calls follow the
            // enum's order; afterwards a page's position equals its WindowViewIndex value, which
            // SwitchTab, IsMainUI and CheckIfRecevingListSelected rely on.
            WindowView.Items.Insert((int)WindowViewIndex.MainUI, MainUI);
            WindowView.Items.Insert((int)WindowViewIndex.FilePicker, FilePicker);
            WindowView.Items.Insert((int)WindowViewIndex.DiscoverUI, DiscoverUI);
            WindowView.Items.Insert((int)WindowViewIndex.SendingUI, SendingUI);
            WindowView.Items.Insert((int)WindowViewIndex.ReceivingUI, ReceivingUI);
            WindowView.Items.Insert((int)WindowViewIndex.ReceiveList, ReceiveList);
            WindowView.Items.Insert((int)WindowViewIndex.Settings, Settings);
            WindowView.Items.Insert((int)WindowViewIndex.History, History);
            WindowView.Items.Insert((int)WindowViewIndex.ReportBug, ReportBug);
            WindowView.Items.Insert((int)WindowViewIndex.TrustList, TrustList);
                        
            SwitchTab(WindowViewIndex.MainUI);
            
            // Started last, once every page exists, because its callbacks update those pages.
            TransferStateMachine.Init(new EventHandler(OnStateMachineCallBack));
        }

        private void WindowActivated(object sender, EventArgs e)
        {
            // Pulls a window whose top edge is above the screen back down, e.g. Top = -40 becomes
            // 0.
            if (this.Top < 0)
            {
                this.Top = 0;
            }

            // The window handle exists only once the window is shown. Activated fires on every
            // activation, so the hook added before is taken off first and only one stays.
            HwndSource source = HwndSource.FromHwnd(new WindowInteropHelper(this).Handle);
            source.RemoveHook(WndProcHook);
            source.AddHook(WndProcHook);

            // The tutorial is marked as shown before the modal dialog opens. When the dialog
            // closes and this window is activated again, it is not shown a second time.
            if (RegistryUtil.ShouldShowTutorial())
            {
                RegistryUtil.SetTutorialShown();
                Tutorial tutorial = new Tutorial(this);
                tutorial.ShowDialog();
            }
        }

        void WindowLoaded(object sender, RoutedEventArgs e)
        {

        }

        #endregion

        #region Mutex
        /// <summary>
        /// With initiallyOwned set to true, ownership is taken only when createdNew comes back
        /// true; otherwise another process already holds the name and this thread does not own the
        /// mutex.
        /// </summary>
        private void makeSureSingleInstance()
        {
            try
            {
                bool createdNew = false;
                this.m_Mutex = new System.Threading.Mutex( true, SHARELINK_APP_MUTEX, out createdNew );

                // m_Mutex is stored here even though it is not owned. ReleaseMutex on it in
                // OnWindowClosed then throws ApplicationException, which that method catches.
                if (createdNew == false)
                {
                    BRIVERIADebug.WriteLine(LogType.Warning, "makeSureSingleInstance(). !!!!!!!!!!  message-only window is already existing....  !!!!!!!!!!");

                    HandleDuplicateProcess();
                }
            }
            catch (System.Exception ex)
            {
                // If an instance of this app is running in another user's session, this will throw an exception. Just fail the init of the app, since running
                // two instances would be a problem anyway.
                BRIVERIADebug.WriteLine(LogType.Error, TAG, "An instance of this app is running in another user's session.");

                // Shows the notice with this window as owner and shuts the application down, both
                // on the UI thread through the dispatcher.
                Application.Current.Dispatcher.Invoke(() =>
                    {
                        MessageBox.Show(this, SystemUtil.GetString("STR_ALREADY_RUNNING"), SystemUtil.GetString("APP_TITLE_EX"), MessageBoxButton.OK);
                        Application.Current.Shutdown();
                    });
            }
        }
        /// <summary>
        /// Looks at every other process with the same process name, shows its main window with
        /// ShowWindow command 5 (SW_SHOW), brings it to the front and shuts this application down.
        /// If that throws, the other process is killed instead and this one keeps running.
        /// </summary>
        public void HandleDuplicateProcess()
        {
            Process currentProcess = Process.GetCurrentProcess();
            Process[] processes = Process.GetProcessesByName(currentProcess.ProcessName);
            foreach (Process process in processes)
            {
                if (process.Id != currentProcess.Id)
                {
                    try
                    {
                        ShowWindow((Int32)process.MainWindowHandle, 5);
                        SetForegroundWindow(process.MainWindowHandle);

                        BRIVERIADebug.WriteLine(LogType.Warning, "show window since already exist");
                        Application.Current.Shutdown();
                    }
                    catch (System.Exception ex)
                    {
                        BRIVERIADebug.WriteLine(LogType.Warning, ex.ToString());
                        BRIVERIADebug.WriteLine(LogType.Warning, "show window failed, kill process");
                        process.Kill();
                    }
                }
            }
        }
        #endregion

        /// <summary>
        /// Queues Stop for the state machine, releases and closes the mutex, shuts down logging,
        /// then ends the application. The catch covers ReleaseMutex on a mutex this thread does not
        /// own.
        /// </summary>
        private void OnWindowClosed(object sender, EventArgs e)
        {   
            BRIVERIADebug.WriteLine(TAG, "OnWindowClosed");

            // Close the communication
            AddMessageToQueue(new Message(MessageType.Stop));

            // Release mutex
            //hack: If we remvoe the c# mutex and use only native win32 API to handle mutex, we don't have to do this
            if (this.m_Mutex != null)
            {
                try
                {
                    this.m_Mutex.ReleaseMutex();
                    this.m_Mutex.Close();
                    this.m_Mutex = null;
                }
                catch (System.ApplicationException ex)
                {
                    BRIVERIADebug.WriteLine(TAG, ex.ToString());
                }
            }

            BRIVERIADebug.DeInit();

            // This will make sure the process terminate.
            Application.Current.Shutdown();
        }

        /// <summary>
        /// Every message bound for the state machine passes through here, so each one is logged by
        /// type before it is queued.
        /// </summary>
        private static void AddMessageToQueue(Message msg)
        {
            BRIVERIADebug.WriteLine(TAG, "AddMessageToQueue: " + msg.Type);
            TransferStateMachine.AddMessageToQueue(msg);
        }

        /// <summary>
        /// Invite switches to the sending page before it is queued. ShowTutorial opens the tutorial
        /// without touching the queue. Stop and any type not listed are dropped here.
        /// </summary>
        private void OnUICallBack(Message msg)
        {
            switch (msg.Type)
            {
                case MessageType.Invite:
                    SwitchTab(WindowViewIndex.SendingUI);
                    AddMessageToQueue(msg);
                    break;
                case MessageType.Cancel:
                    // UserCancel is set before the Cancel message is queued, so the flag is
                    // already true when the state machine takes that message.
                    TransferStateMachine.UserCancel = true;
                    AddMessageToQueue(msg);
                    break;
                case MessageType.Stop:
                    break;
                case MessageType.AutoAccept:
                    AddMessageToQueue(msg);
                    break;
                case MessageType.UserNameUpdated:
                    AddMessageToQueue(msg);
                    break;
                case MessageType.ShowTutorial:
                    Tutorial tutorial = new Tutorial(this);
                    tutorial.ShowDialog();
                    break;

            }
        }
        
        #region Private Fields
        private ShareLink.UI.MainUI MainUI;
        private ShareLink.UI.FilePicker FilePicker;
        private ShareLink.UI.DiscoverUI DiscoverUI;
        private ShareLink.UI.SendingUI SendingUI;
        private ShareLink.UI.ReceivingUI ReceivingUI;
        private ShareLink.UI.ReceiveList ReceiveList;
        private ShareLink.UI.Settings Settings;
        private ShareLink.UI.History History;
        private ShareLink.UI.ReportBug ReportBug;
        private ShareLink.UI.TrustList TrustList;
        
        private static DeviceList DeviceList;

        // Instance a single instance Mutex to make sure there is only one instance
        private Mutex m_Mutex;
        #endregion
        
        #region Private Methods

        /// <summary>
        /// Many types are matched only to be ignored. msg.Data carries a different type per
        /// message: a double for Sending and UpdateProgress, a string name for ReceiveInvitation
        /// and a TrustListSQLiteItem for UpdateReceiveList. These casts throw if that pairing
        /// changes.
        /// </summary>
        private void OnStateMachineCallBack(Message msg)
        {
            switch (msg.Type)
            {
                case MessageType.InitFail:
                    break;
                case MessageType.DeviceAdd:
                    // The shared device list is changed before DiscoverUI refreshes, so the page
                    // redraws from the updated list.
                    DeviceList.AddDevice(new DeviceInfo(msg.Data));
                    DiscoverUI.DeviceListUpate();

                    break;
                case MessageType.DeviceRemove:
                    DeviceList.RemoveDevice(msg.Data);
                    DiscoverUI.DeviceListUpate();
                    
                    break;
                case MessageType.Stop:
                    break;
                case MessageType.Invite:
                    break;
                case MessageType.InvateFailed:
                    break;
                case MessageType.Accepted:
                    break;
                case MessageType.Rejected:
                    break;
                case MessageType.Sending:
                    SendingUI.SendingStart((Double)msg.Data);
                    break;
                case MessageType.UpdateProgress:
                    SendingUI.UpdateProgress((Double)msg.Data);
                    break;
                case MessageType.Finished:
                    break;
                case MessageType.Cancel:
                    break;
                case MessageType.ReceiveInvitation:
                    string remoteName = (string)msg.Data;
                    ShowInvitationConfirmDialog(remoteName);
                    
                    break;
                case MessageType.UserAccept:
                    break;
                case MessageType.UserReject:
                    break;
                case MessageType.Receiving:
                    ReceiveList.TransferStart();
                    // Starts the receive list's transfer display and brings that page to the
                    // front.
                    SwitchTab(WindowViewIndex.ReceiveList);
                    break;
                case MessageType.UpdateReceiveList:
                    ReceiveList.UpdateReceiveList((TrustListSQLiteItem)msg.Data);
                    break;
                case MessageType.SendFinish:
                    // A finished send empties the chosen files, so the next send starts from an
                    // empty list.
                    FilePicker.ClearFileList();
                    SendingUI.SendFileStop();

                    break;
				case MessageType.SendCancel:
					break;
                case MessageType.SendRejected:
                    SendingUI.SendFileStop();
                    break;
                case MessageType.ReceiveRejected:
                    ReceivingUI.ReceiveFailed();
                    break;
                // Both a cancelled and a finished receive end the receive list's transfer the same
                // way.
                case MessageType.ReceiveCancel:
                case MessageType.ReceiveFinish:
                    ReceiveList.TransferStop();
                    break;
                case MessageType.AutoAccept:
                    break;
                case MessageType.UserNameUpdated:
                    BRIVERIADebug.WriteLine(TAG, "UserNameUpdated");
                    UpdateUserNameUI();
                    break;
            }
        }

        /// <summary>
        /// Copies the state machine's current user name onto each page that shows it. A new page
        /// that displays the name needs its own line here.
        /// </summary>
        private void UpdateUserNameUI()
        {
            string username = TransferStateMachine.UserName;
            MainUI.UserName = username;
            DiscoverUI.UserName = username;
            SendingUI.UserName = username;
            ReceivingUI.UserName = username;
            Settings.UserName = username;
        }

        /// <summary>
        /// OnUserAccept uses this to stay on the receive list when it is already showing.
        /// </summary>
        private bool CheckIfRecevingListSelected()
        {
            return (WindowView.SelectedIndex == (int)WindowViewIndex.ReceiveList);
        }

        /// <summary>
        /// Dispatcher.Invoke runs the change on the UI thread and waits for it, so this can be
        /// called from the state-machine callback as well as from page handlers.
        /// </summary>
        private void SwitchTab(WindowViewIndex index)
        {
            Application.Current.Dispatcher.Invoke(() =>
            {
                WindowView.SelectedIndex = (int)index;
            });
        }
        #endregion

        # region Window Events
        private void OnCloseButtonClick(object sender, RoutedEventArgs e)
        {
            Application.Current.Shutdown();
        }

        /// <summary>
        /// DragMove runs until the button is released. IsUserDrag stays true afterwards until
        /// OnMouseUp clears it, which lets WndProc block moves that arrive with the button up.
        /// </summary>
        private void onMouseMoveWindow(object sender, MouseEventArgs e)
        {
            if (e.LeftButton == MouseButtonState.Pressed)
            {
                IsUserDrag = true;

                DragMove();
            }
        }

        private void OnMouseDown(object sender, MouseButtonEventArgs e)
        {

        }

        private void OnMouseUp(object sender, MouseButtonEventArgs e)
        {
            this.Cursor = Cursors.Arrow;
            // Ends the drag state that WndProc checks.
            IsUserDrag = false;
        }

        private void OnTabSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            this.PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("IsMainUI"));
        }

        /// <summary>
        /// Starts with an empty delegate, so OnTabSelectionChanged can raise it without a null
        /// check.
        /// </summary>
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged = delegate { };


        /// <summary>
        /// Runs on the UI thread through the dispatcher. The confirm dialog is added to UIRoot as
        /// an overlay instead of opening a separate window, and OnUserAccept or OnUserReject
        /// removes it again. The remote name is also handed to both receive pages.
        /// </summary>
        private void ShowInvitationConfirmDialog(string remoteName)
        {
            Application.Current.Dispatcher.Invoke(() =>
            {
                // Flash the window to let user know he got the invitation
                Win32API.FlashWindow(this, uint.MaxValue);

                InvitationConfirmDialog dialog = new InvitationConfirmDialog();
                UIRoot.Children.Add(dialog);

                dialog.Show(remoteName, OnUserAccept, OnUserReject);
                ReceivingUI.SetRemoteName(remoteName);
                ReceiveList.SetRemoteName(remoteName);
            });
        }

        /// <summary>
        /// Queues the acceptance. It then switches to the receiving page unless the receive list is
        /// already shown, and removes the dialog passed in as sender.
        /// </summary>
        private void OnUserAccept(object sender)
        {
            AddMessageToQueue(new Message(MessageType.UserAccept));
            if (CheckIfRecevingListSelected() == false)
            {
                SwitchTab(WindowViewIndex.ReceivingUI);
            }
            UIRoot.Children.Remove((InvitationConfirmDialog)sender);
        }

        /// <summary>
        /// Queues the rejection and clears the remote name that ShowInvitationConfirmDialog gave
        /// both receive pages, then removes the dialog.
        /// </summary>
        private void OnUserReject(object sender)
        {
            AddMessageToQueue(new Message(MessageType.UserReject));
            ReceivingUI.SetRemoteName(null);
            ReceiveList.SetRemoteName(null);
            UIRoot.Children.Remove((InvitationConfirmDialog)sender);
        }
        
        private void OnMinimizeButtonClick(object sender, RoutedEventArgs e)
        {
            // Minimizes only; the window and state machine keep running.
            this.WindowState = WindowState.Minimized;
        }

        private void OnWindowStateChanged(object sender, EventArgs e)
        {
        }
        # endregion
    }
 }
