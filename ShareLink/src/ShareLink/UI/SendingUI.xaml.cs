  /*
   * Shows a tab while files are sent, with the remote and local names, a progress line, an
   * animation, and a cancel button whose text turns to done once every byte is sent. TotalSize
   * holds -1 until SendingStart gives the real size, and that sentinel separates a transfer that
   * never started from one that did. OnSelected resets the state for each attempt, SendingStart
   * and UpdateProgress advance it from the transfer side, and SendFileStop or the cancel button
   * ends it. A single Google Analytics timing event per attempt records how long the invitation
   * took and whether it succeeded, failed or was cancelled.
   */
  using ShareLink.Dialog;
  using System;
  using System.ComponentModel;
  using ShareLink.GoogleAnalytics;
  using ShareLink.Transfer;
  using ShareLink.Utility;
  using System.Runtime.CompilerServices;
  using System.Windows;
  using System.Windows.Controls;
  using System.Windows.Media.Animation;
  using System.Collections.Generic;

    namespace ShareLink.UI
    {
        public partial class SendingUI : TabItem, INotifyPropertyChanged
        {
            private const string TAG = "SendingUI";
            public event PropertyChangedEventHandler PropertyChanged = delegate { };

            private EventHandler OnUICallBack = (Message obj) => {  };

            private double TotalSize = -1;//-1 means sending has not started.

            public String UserName
            {
                get
                {
                    if (TransferStateMachine.UserName != null)
                    {
                        return TransferStateMachine.UserName;
                    }
                    else
                    {
                        return System.Environment.UserName;
                    }
                }
                set
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("UserName"));
                }
            }

            public String RemoteName
            {
                get
                {
                    // Falls back to an empty string, so the binding never shows a null name.
                    if (TransferStateMachine.RemoteName != null)
                    {
                        return TransferStateMachine.RemoteName;
                    }
                    else
                    {
                        return "";
                    }
                }
                // Like UserName, the setter keeps no value and only raises a change for the bound
                // text.
                set
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("RemoteName"));
                }
            }

            public String CancelContent
            {
                get
                {
                    return GetCancelButtonContent();
                }
            }

            public string _StatusDescription;
            public String StatusDescription
            {
                get
                {
                    return _StatusDescription;
                }
                set
                {
                    _StatusDescription = value;
                    PropertyChanged(this, new PropertyChangedEventArgs("StatusDescription"));
                }
            }

            /// <summary>
            /// Bytes counted so far; SendingStart resets it to 0 and UpdateProgress caps it at
            /// TotalSize.
            /// </summary>
            private double SendedSize;
            private CommonDialog SendFailDialog;
            private GoogleAnalyticsSDK GoogleAnalyticsSDK = GoogleAnalyticsSDK.getInstance();
            private Storyboard SendingStoryBoard;

            private DateTime StartTime;
            /// <summary>
            /// Set once SendGA has reported, so later calls in the same attempt are dropped;
            /// OnSelected clears it.
            /// </summary>
            private bool GASent;

            private bool SendStarted
            {
                get
                {
                    // Compares against the -1 sentinel that OnSelected sets.
                    return TotalSize != -1;
                }
            }

            public SendingUI(EventHandler handler)
            {
                InitializeComponent();
                InitSendFailDialog();
                OnUICallBack += handler;

                SendingStoryBoard = this.FindResource("SendingStoryboard") as Storyboard;
                // Binds the storyboard from the resources to the animation element, so Begin and
                // Stop drive that element.
                Storyboard.SetTarget(SendingStoryBoard, SendingAnimation);
            }

            private void InitSendFailDialog()
            {
                SendFailDialog = new CommonDialog();
                SendFailDialog.SetTitle(SystemUtil.GetString("STR_SEND_ERROR_TITLE"));
                SendFailDialog.SetContent(null, new string[] { SystemUtil.GetString("STR_SEND_ERROR_1"), SystemUtil.GetString("STR_SEND_ERROR_2") });
                SendFailDialog.SetNegativeButton(null, OnDialogClick);
                RootUI.Children.Add(SendFailDialog);
                // Shown here, but OnSelected hides it before the tab is used.
                SendFailDialog.Show();
            }

            private String GetCancelButtonContent()
            {
                // The started check keeps the done text from showing before SendingStart has set a
                // real size.
                if (SendStarted && TotalSize == SendedSize)
                {
                    return SystemUtil.GetString("STR_ALL_DONE");
                }
                else
                {
                    return SystemUtil.GetString("STR_CANCEL");
                }
            }

            private void OnCancelSendingClick(object sender, RoutedEventArgs e)
            {
                // After this, the tab goes to the main view if every byte was sent, and otherwise
                // to the file picker; before sending starts, SendedSize 0 never equals -1, so that
                // case goes to the file picker.
                StatusDescription = SystemUtil.GetString("STR_CANCELLING");
                OnUICallBack(new Message(MessageType.Cancel));
                // Recorded as Cancel only if nothing was reported yet; after SendingStart has sent
                // Success, this call does nothing.
                SendGA(Status.Cancel);

                (Parent as TabControl).SelectedIndex = SendedSize == TotalSize ? (int)WindowViewIndex.MainUI : (int)WindowViewIndex.FilePicker;
            }

            public void SendingStart(double totalSize)
            {
                // Reaching this point ends the invitation, so it is reported as a success, timed
                // from when the tab was selected.
                SendGA(Status.Success);

                TotalSize = totalSize;
                SendedSize = 0;

                // The status text is bound to the UI, so it is set on the dispatcher thread.
                Application.Current.Dispatcher.Invoke(new Action(() =>
                {
                    StatusDescription = GetTransferProgress();
                }));
            }

            public void SendFileStop()
            {
                // A transfer that sent everything has already stopped its animation in
                // UpdateProgress, so a stop after that is ignored.
                if (SendStarted && SendedSize >= TotalSize)
                {
                    return;
                }

                // Stopping before SendingStart means no transfer began: the failure dialog shows,
                // and Failed is reported unless this attempt already sent an event.
                if (!SendStarted)
                {
                    SendFailDialog.Show();
                    SendGA(Status.Failed);
                }
                StatusDescription = SystemUtil.GetString("STR_CANCELLED");
                // Called from the state machine's thread; the storyboard is the UI thread's.
                Application.Current.Dispatcher.Invoke(new Action(() =>
                {
                    SendingStoryBoard.Stop();
                }));
            }

            public void UpdateProgress(double sended)
            {
                SendedSize += sended;
                // Clamps any overshoot: with TotalSize 1000, chunks of 600 and 600 give 1200,
                // which is stored as 1000.
                if (SendedSize > TotalSize)
                {
                    SendedSize = TotalSize;
                }
                BRIVERIADebug.WriteLine(TAG, SendedSize + "/" + TotalSize);

                Application.Current.Dispatcher.Invoke(new Action(() =>
                {
                    StatusDescription = GetTransferProgress();
                }));
                // The clamp above makes exact equality reachable; at that point the button text is
                // refreshed and the animation is stopped.
                if (SendedSize == TotalSize)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("CancelContent"));
                    // Called from the sending thread; the storyboard is the UI thread's.
                    Application.Current.Dispatcher.Invoke(new Action(() =>
                    {
                        SendingStoryBoard.Stop();
                    }));
                }
            }

            private string GetTransferProgress()
            {
                string formate = "{0} / {1} ({2}%)";
                // An empty transfer shows 100%; otherwise the value is truncated, so 333 of 1000
                // gives 33.
                int percentage = TotalSize == 0 ? 100 : (int)(SendedSize * 100 / TotalSize);
                return String.Format(formate,
                    FileSizeCalculator.FileSizeToString((long)SendedSize),
                    FileSizeCalculator.FileSizeToString((long)TotalSize),
                    percentage);
            }

            /// <summary>
            /// After a failure, the user goes back to the file picker to choose again.
            /// </summary>
            private void OnDialogClick(object sender)
            {
                (Parent as TabControl).SelectedIndex = (int)WindowViewIndex.FilePicker;
            }

            private void SendGA(Status invitationStatus)
            {
                if (GASent)
                {
                    return;
                }
                GASent = true;
                // Milliseconds since OnSelected set StartTime.
                double time = (DateTime.Now - StartTime).TotalMilliseconds;
                Dictionary<int, String> dimensions = new Dictionary<int, string>();
                // Custom dimensions are keyed by their index and carry the remote's type and the
                // protocol used.
                dimensions.Add((int)GACustomDimensions.RemoteType, TransferStateMachine.RemoteType.ToString());
                dimensions.Add((int)GACustomDimensions.ProtocolType, TransferStateMachine.ProtocolType.ToString());
                GoogleAnalyticsSDK.sendTiming(true,
                    Category.Invitation.ToString(),
                    invitationStatus.ToString(),
                    (long)time,
                    null,
                    dimensions);
            }

            protected override void OnSelected(RoutedEventArgs e)
            {
                // Resets to the not-started sentinel before anything else reads it in this
                // attempt.
                TotalSize = -1;
                SendFailDialog.Hide();

                StartTime = DateTime.Now;
                GASent = false;

                base.OnSelected(e);
                RemoteName = TransferStateMachine.RemoteName;
                StatusDescription = SystemUtil.GetString("STR_CONNECTING");
                // Refreshes the button text, which goes back to cancel now that TotalSize is -1.
                PropertyChanged(this, new PropertyChangedEventArgs("CancelContent"));

                BRIVERIADebug.WriteLine(TAG, "Remote name: " + RemoteName);
                SendingStoryBoard.Begin();
            }
        }
    }
