  /*
   * Shows a tab while an incoming transfer is set up, with a cancel button and an error dialog for
   * a closed connection. Cancelling sends a Cancel message through the callback given to the
   * constructor and then returns the parent TabControl to the main tab; dismissing the error
   * dialog only switches tabs. The dialog is created once, added to the root panel, and hidden
   * again each time the tab is selected.
   */
  using ShareLink.Dialog;
  using System;
  using System.ComponentModel;
  using ShareLink.Transfer;
  using ShareLink.Utility;
  using System.Runtime.CompilerServices;
  using System.Windows;
  using System.Windows.Controls;

    namespace ShareLink.UI
    {
        public partial class ReceivingUI : TabItem, INotifyPropertyChanged
        {
            public event PropertyChangedEventHandler PropertyChanged = delegate { };

            private EventHandler OnUICallBack = (Message obj) => {  };

            //Dialogs
            private CommonDialog ErrorDialog;

            public String UserName
            {
                get
                {
                    // Prefers the name held by the transfer state machine and falls back to the
                    // Windows account name when it has none.
                    if (TransferStateMachine.UserName != null)
                    {
                        return TransferStateMachine.UserName;
                    }
                    else
                    {
                        return System.Environment.UserName;
                    }
                }
                // The setter stores nothing; assigning any value only makes bindings read the
                // getter again.
                set
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("UserName"));
                }
            }

            public ReceivingUI(EventHandler handler)
            {
                InitializeComponent();
                OnUICallBack += handler;
                InitErrorDialog();
            }

            private void InitErrorDialog()
            {
                ErrorDialog = new CommonDialog();
                ErrorDialog.SetTitle(SystemUtil.GetString("STR_RECEIVE_ERROR_TITLE"));
                ErrorDialog.SetContent(SystemUtil.GetString("STR_CONNECT_CLOSED"));
                ErrorDialog.SetNegativeButton(null, OnErrorDialogClick);
                RootUI.Children.Add(ErrorDialog);
            }

            public void SetRemoteName(string name)
            {
            }

            public void ReceiveFailed()
            {
                ErrorDialog.Show();
            }

            private void OnCancelSendingClick(object sender, RoutedEventArgs e)
            {
                // The Cancel message goes out before the tab is switched.
                OnUICallBack(new Message(MessageType.Cancel));
                (Parent as TabControl).SelectedIndex = (int)WindowViewIndex.MainUI;
            }

            private void OnErrorDialogClick(object sender)
            {
                (Parent as TabControl).SelectedIndex = (int)WindowViewIndex.MainUI;
            }

            protected override void OnSelected(RoutedEventArgs e)
            {
                // Hides a dialog left open by an earlier failure, so a new receive starts without
                // it.
                ErrorDialog.Hide();
                base.OnSelected(e);
            }
        }
    }
