/*
 * A bug-report tab: the user enters an email address and a description. The report is uploaded on
 * a worker thread together with collected logs, while a shared dialog shows progress and the
 * result. The confirm button is enabled only while the email box has text, and the email is
 * checked again before any upload. Selecting the tab resets the fields. A successful upload
 * returns the user to the main tab once the dialog's OK is pressed.
 */
using ShareLink.Dialog;
using ShareLink.Utility;
using ShareLink.UserVoice;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.IO;

namespace ShareLink.UI
{
    /// <summary>
    /// ReportBug.xaml 的互動邏輯
    /// </summary>
    public partial class ReportBug : TabItem
    {
        /// <summary>
        /// A single dialog reused for the invalid-email, uploading, failed and thanks messages,
        /// each call replacing its content and button.
        /// </summary>
        private CommonDialog Dialog;

        public ReportBug()
        {
            InitializeComponent();

            InitDialog();
        }

        private void InitDialog()
        {
            Dialog = new CommonDialog();
            Dialog.SetTitle(SystemUtil.GetString("STR_REPORTBUG"));
            // The dialog is added to this tab's root so it shows inside the tab.
            RootUI.Children.Add(Dialog);
        }

        private void OnEmailChanged(object sender, TextChangedEventArgs e)
        {
            // This is only a presence check. Whether the email is valid is decided later in
            // OnOKClick.
            if (Email.Text.Length > 0)
            {
                ConfirmButton.IsEnabled = true;
            }
            else
            {
                ConfirmButton.IsEnabled = false;
            }
        }

        protected override void OnSelected(RoutedEventArgs e)
        {
            Email.Text = "";
            Desc.Text = "";
            ConfirmButton.IsEnabled = false;
            base.OnSelected(e);
        }

        private void ShowCancelDialog(string content)
        {
            Dialog.SetContent(content);
            Dialog.SetNegativeButton(SystemUtil.GetString("STR_CANCEL"), null);
            Dialog.Show();
        }

        private void ShowFinishDialog()
        {
            // Called from the upload thread, so it has to run on the UI thread through the
            // dispatcher.
            Application.Current.Dispatcher.Invoke(new System.Action(() =>
                {
                    Dialog.SetContent(SystemUtil.GetString("STR_THANKS_FOR_FEEDBACK"));
                    Dialog.SetNegativeButton(SystemUtil.GetString("STR_OK"), OnDialogOKClick);
                    Dialog.Show();
                }
            ));
        }

        private void OnDialogOKClick(object sender)
        {
            ((TabControl)this.Parent).SelectedIndex = (int)WindowViewIndex.MainUI;
        }

        private void OnOKClick(object sender, RoutedEventArgs e)
        {
            // An invalid address stops the upload before any worker thread is started.
            if (!EmailVerifier.IsValidEmail(Email.Text))
            {
                ShowCancelDialog(SystemUtil.GetString("STR_INVALID_EMAIL"));
                return;
            }

            ShowCancelDialog(SystemUtil.GetString("STR_UPLOADING"));
            DoReportBug();
        }

        private void DoReportBug()
        {
            // The text values are read on the UI thread before the worker starts, because WPF
            // controls cannot be touched from another thread.
            string email = Email.Text;
            string message = Desc.Text;

            //start thread to upload ticket to server
            new System.Threading.Thread(delegate()
            {
                // Stays false if PostTicket throws, so an exception leads to the failure dialog.
                bool success = false;

                LogCompression logCompressor = new LogCompression();
                // Gathers the logs into a file at this path, which is sent with the ticket and
                // then deleted.
                string savedLogPath = logCompressor.GetNeededLogs();

                try
                {
                    success = ShareLink.UserVoice.UserVoice.PostTicket(email, "", message, savedLogPath);
                }
                catch(System.Exception ex)
                {
                    BRIVERIADebug.WriteLine(LogType.Warning, ex.ToString());
                }

                if (success)
                {
                    ShowFinishDialog();
                }
                else
                {
                    Application.Current.Dispatcher.Invoke(new System.Action(() =>
                        ShowCancelDialog(SystemUtil.GetString("STR_UPLOAD_FAILED"))));
                }

                //Delete temp log
                try
                {
                    // The temporary log file is deleted whatever the outcome. Errors while
                    // deleting are ignored.
                    File.Delete(savedLogPath);
                }
                catch { }
            }).Start();
        }

        private void OnCancelClick(object sender, RoutedEventArgs e)
        {
            ((TabControl)this.Parent).SelectedIndex = (int)WindowViewIndex.MainUI;
        }

        private void MouseRightClick(object sender, MouseButtonEventArgs e)
        {
            e.Handled = true;
        }

        private void OnMouseMove(object sender, MouseEventArgs e)
        {
            e.Handled = true;
        }
    }
}
