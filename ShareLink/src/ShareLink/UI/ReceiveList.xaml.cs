  /*
   * Shows the files of an incoming transfer in a tab and records each file's outcome in the
   * receive history. When a transfer stops, it either asks whether to trust the sending device or
   * updates that device's stored trust record. The item list is a static collection shared by
   * every instance, and the constructor hands that same collection to the caller through the out
   * parameter, so the transfer side fills it while this tab watches it. Each item added to the
   * list has its change event hooked, and its first Finished or Rejected change writes one history
   * row. TransferStart and TransferStop bracket a transfer, and leaving the tab logs unfinished
   * files as cancelled and empties the list.
   */
  using ShareLink.History;
  using System;
  using System.Collections.ObjectModel;
  using System.Collections.Specialized;
  using System.Collections.Generic;
  using System.ComponentModel;
  using ShareLink.Transfer;
  using ShareLink.TrustList;
  using ShareLink.Utility;
  using ShareLink.Dialog;
  using System.Runtime.CompilerServices;
  using System.Windows;
  using System.Windows.Controls;
  using System.Windows.Input;
  using System.Threading;
  using System.Diagnostics;

    namespace ShareLink.UI
    {
        public partial class ReceiveList : TabItem, INotifyPropertyChanged
        {
            /// <summary>
            /// True from TransferStop until the next TransferStart; it picks the cancel button text
            /// and decides whether leaving through that button sends a Cancel message.
            /// </summary>
            private bool Finished;

            private String RemoteName;

            /// <summary>
            /// Starts with an empty handler, so raising it never hits a null delegate.
            /// </summary>
            public event PropertyChangedEventHandler PropertyChanged = delegate { };
            public String CancelContent { get { if (!Finished) { return SystemUtil.GetString("STR_CANCEL_ALL"); } return SystemUtil.GetString("STR_ALL_DONE"); } }

            private CommonDialog ErrorDialog;
            private AddToTrustListDialog AddToTrustListDialog;

            /// <summary>
            /// Handlers passed to the constructor are added to this no-op start, so invoking it is
            /// never a null call.
            /// </summary>
            private EventHandler OnUICallBack = (Message obj) => { };
            /// <summary>
            /// Count of the shared list when TransferStart ran; while the count still equals it, no
            /// item has arrived in this transfer.
            /// </summary>
            private int ReceivedCount;
            private TrustListSQLiteItem RemoteDevice;

            public String ReceiveFrom { get { return String.Format(SystemUtil.GetString("STR_RECEIVE_FROM"), RemoteName); } }

            /// <summary>
            /// Static, so all instances and the constructor's caller share one list, and clearing
            /// it in OnUnselected empties it for all of them.
            /// </summary>
            public static ObservableCollection<ReceiveItem> _ReceivingList = new ObservableCollection<ReceiveItem>();

            public static ObservableCollection<ReceiveItem> ReceivingList { get { return _ReceivingList; } set { _ReceivingList = value; } }

            public ReceiveList(EventHandler handler, out ObservableCollection<ReceiveItem> list)
            {
                InitializeComponent();
                OnUICallBack += handler;
                // The caller gets this same collection object, so items it adds appear here and
                // raise CollectionChanged.
                list = _ReceivingList;

                // Subscribed before any items arrive, so every item added later gets its
                // PropertyChanged hooked.
                _ReceivingList.CollectionChanged += this.CollectionChanged;

                InitDialog();
                RemoteName = "";
            }

            private void CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
            {
                // Detaching removed items keeps them from writing history later.
                if (e.OldItems != null)
                {
                    foreach (INotifyPropertyChanged item in e.OldItems)
                    {
                        item.PropertyChanged -= this.OnPropertyChanged;
                    }
                }
                if (e.NewItems != null)
                {
                    foreach (INotifyPropertyChanged item in e.NewItems)
                    {
                        item.PropertyChanged += this.OnPropertyChanged;
                    }
                }
            }

            private void OnPropertyChanged(object sender, PropertyChangedEventArgs e)
            {
                // These two flags end a file's life; the handler is removed after the first one,
                // so a file that later changes the other flag is not recorded twice.
                if (e.PropertyName == "Finished" || e.PropertyName == "Rejected")
                {
                    ReceiveItem item = sender as ReceiveItem;
                    UpdateHistory(item, DateTime.Now.Ticks);
                    item.PropertyChanged -= this.OnPropertyChanged;
                }
            }

            private void InitDialog()
            {
                ErrorDialog = new CommonDialog();
                ErrorDialog.SetTitle(SystemUtil.GetString("STR_RECEIVE_ERROR_TITLE"));
                ErrorDialog.SetContent(SystemUtil.GetString("STR_CONNECT_CLOSED"));
                ErrorDialog.SetNegativeButton(null, OnErrorDialogClick);
                RootUI.Children.Add(ErrorDialog);

                AddToTrustListDialog = new AddToTrustListDialog();
                RootUI.Children.Add(AddToTrustListDialog);
            }

            private void OnErrorDialogClick(object sender)
            {
                // Returns to the main tab only when the list has not grown since TransferStart,
                // meaning the failure came before any file was listed; otherwise the user stays on
                // the partial list.
                if (_ReceivingList.Count == ReceivedCount)
                {
                    (Parent as TabControl).SelectedIndex = (int)WindowViewIndex.MainUI;
                }
            }

            public void ReceiveFailed()
            {
                // Same test as OnErrorDialogClick: for example, a count of 3 at start and still 3
                // now shows the dialog, while 5 now does not.
                if (_ReceivingList.Count == ReceivedCount)
                {
                    ErrorDialog.Show();
                }
            }

            public void SetRemoteName(string name)
            {
                RemoteName = name;
                NotifyPropertyChanged("ReceiveFrom");
            }

            public void UpdateReceiveList(TrustListSQLiteItem device)
            {
                // Runs on the dispatcher because the list view and the bound properties belong to
                // the UI thread.
                Application.Current.Dispatcher.Invoke(new Action(() =>
                {
                    BRIVERIADebug.WriteLine(LogType.Info, "UpdateReceiveList");
                    ReceiveListView.Items.Refresh();
                    RemoteName = TransferStateMachine.RemoteName;
                    NotifyPropertyChanged("ReceiveFrom");
                    // Kept for TransferStop, which bases its trust handling on this device.
                    RemoteDevice = device;
                }));
            }

            public void TransferStart()
            {
                Finished = false;
                // Items left from an earlier transfer are counted here, so only later additions
                // count as this transfer's.
                ReceivedCount = _ReceivingList.Count;
                NotifyPropertyChanged("CancelContent");
            }

            public void TransferStop()
            {
                Finished = true;
                NotifyPropertyChanged("CancelContent");
                // No device came through UpdateReceiveList, so there is nothing to prompt about or
                // store.
                if (RemoteDevice == null)
                {
                    return;
                }

                // A device with unknown trust gets the prompt; a device in any other trust state
                // has its stored row written again.
                if (RemoteDevice.TrustState == (byte)TrustState.Unknown)
                {
                    AddToTrustListDialog.Show(RemoteDevice);
                }
                else
                {
                    TrustListSQLiteTable.Update(RemoteDevice);
                }
            }

            private void OnReceiveEnd(object sender, RoutedEventArgs e)
            {
                // Only an unfinished transfer is cancelled; after TransferStop the button just
                // returns to the main tab.
                if (!Finished)
                {
                    OnUICallBack(new Message(ShareLink.Transfer.MessageType.Cancel));
                }
                (Parent as TabControl).SelectedIndex = (int)WindowViewIndex.MainUI;
            }

            private void OnCancelItemClick(object sender, RoutedEventArgs e)
            {
                BRIVERIADebug.WriteLine(LogType.Info, "OnCancelItemClick");
                Button cancel = sender as Button;
                ReceiveItem item = cancel.DataContext as ReceiveItem;
                // A finished file can't be rejected; rejecting an unfinished one is what
                // OnPropertyChanged listens for to record it as cancelled.
                if (!item.Finished)
                {
                    item.Rejected = true;
                    ReceiveListView.Items.Refresh();
                }
            }

            /// <summary>
            /// CallerMemberName supplies the caller's name when none is passed; every call in this
            /// class passes a name explicitly.
            /// </summary>
            private void NotifyPropertyChanged([CallerMemberName] String propertyName = "")
            {
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                }
            }

            protected override void OnSelected(RoutedEventArgs e)
            {
                ErrorDialog.Hide();
                // Reads the name fresh each time the tab opens, replacing the name from an earlier
                // transfer.
                RemoteName = TransferStateMachine.RemoteName;
                NotifyPropertyChanged("ReceiveFrom");
                base.OnSelected(e);
            }

            protected override void OnUnselected(RoutedEventArgs e)
            {
                // A copy is passed because the background thread in UpdateNotFinishedFiles
                // enumerates it while the shared list is cleared below.
                UpdateNotFinishedFiles(new List<ReceiveItem>(_ReceivingList));
                base.OnUnselected(e);
                _ReceivingList.Clear();
                ReceiveListView.Items.Refresh();
                AddToTrustListDialog.Hide();
            }

            private void OnReceiveItemClick(object sender, MouseButtonEventArgs e)
            {
                TextBlock item = sender as TextBlock;
                ReceiveItem receiveItem = item.DataContext as ReceiveItem;
                if (!receiveItem.Finished)
                {
                    BRIVERIADebug.WriteLine(LogType.Info, "ReceiveItem clicked, but not finish yet");
                    return;
                }
                try
                {
                    // Opens the received file or folder with its shell association; a failure to
                    // open it is silently ignored.
                    Process.Start(receiveItem.FullName);
                }
                catch (Exception)
                {

                }
            }

            /// <summary>
            /// Workaround of ListView forget to swollow all mouse events
            /// </summary>
            private void OnMouseEventTrigger(object sender, MouseEventArgs e)
            {
                // Marking the event handled stops it from reaching the ListView's own handling.
                e.Handled = true;
            }

            private void OnFolderButtonClick(object sender, RoutedEventArgs e)
            {
                SystemUtil.OpenSavePathFolder();
            }

            private void UpdateNotFinishedFiles(List<ReceiveItem> items)
            {
                new Thread(new ThreadStart(() =>
                {
                    // One timestamp and one remote name are taken up front, so every row written
                    // in this pass shares them.
                    long time = DateTime.Now.Ticks;
                    String remote = this.RemoteName;
                    foreach (var item in items)
                    {
                        // Rejected and finished items were already recorded through
                        // OnPropertyChanged; only items with neither flag are logged here, always
                        // as Cancelled.
                        if (!item.Rejected && !item.Finished)
                        {
                            HistorySQLiteTable.Insert(new HistorySQLiteItem(
                                item.Name,
                                item.IsDirectory ? FileType.Directory : FileType.File,
                                item.FullName,
                                item.TotalSize,
                                StatusType.Cancelled,
                                ModeType.Receive,
                                remote,
                                time));
                        }
                    }
                })).Start();
            }

            private void UpdateHistory(ReceiveItem item, long time)
            {
                // Uses RemoteName as it stands when the flag changes; Finished gives Sucess, and a
                // rejection gives Cancelled.
                HistorySQLiteTable.Insert(new HistorySQLiteItem(
                        item.Name,
                        item.IsDirectory ? FileType.Directory : FileType.File,
                        item.FullName,
                        item.TotalSize,
                        item.Finished ? StatusType.Sucess : StatusType.Cancelled,
                        ModeType.Receive,
                        RemoteName,
                        time));
            }
        }
    }
