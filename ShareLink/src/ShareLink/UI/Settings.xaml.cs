/*
 * Runs the settings tab, where the device name and the save folder are edited through the bound
 * UserName and SavePath properties. OnSelected loads both values from the registry helper and
 * raises PropertyChanged so the bindings show them. OK applies them through SetSettingsChange and
 * returns to the main tab only when that succeeds. Browsing for a folder checks writability by
 * creating a temporary file before the new path is accepted. Errors appear in one CommonDialog
 * whose text is replaced on each use.
 */
using ShareLink.Dialog;
using ShareLink.Transfer;
using ShareLink.Utility;
using System;
using System.ComponentModel;
using System.IO;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Animation;

namespace ShareLink.UI
{
    /// <summary>
    /// Interaction logic for Settings.xaml
    /// </summary>
    public partial class Settings : TabItem, INotifyPropertyChanged
    {
        private static string TAG = "Settings";
        /// <summary>
        /// One dialog instance is reused for every error message; its text is set just before it is
        /// shown.
        /// </summary>
        private CommonDialog ErrorDialog = null;

        public event PropertyChangedEventHandler PropertyChanged = delegate { };

        /// <summary>
        /// Plain auto-properties: changes made in code reach the UI only when PropertyChanged is
        /// raised explicitly.
        /// </summary>
        public string UserName { get; set; }
        public string SavePath { get; set; }

        //for MainWindow callback
        private EventHandler OnUICallBack = delegate { };

        public Settings(EventHandler handler)
        {
            InitializeComponent();
            InitErrorDialog();

            OnUICallBack += handler;
        }

        private void InitErrorDialog()
        {
            ErrorDialog = new CommonDialog();
            RootUI.Children.Add(ErrorDialog);
        }

        private void OnCancelClick(object sender, RoutedEventArgs e)
        {
            ((TabControl)this.Parent).SelectedIndex = (int)WindowViewIndex.MainUI;
        }

        /// <summary>
        /// Returns true when the tab may close. Three fixed name values switch on debugging, beta
        /// or alpha mode in the registry instead of renaming the device; the debugging case also
        /// shuts the application down once its message box is confirmed.
        /// </summary>
        private bool SetSettingsChange()
        {
            if(UserName.CompareTo("briveria#1234") == 0)
            {
                RegistryUtil.EnableDebuggingMode(true);
                
                MessageBoxResult result = MessageBox.Show(SystemUtil.GetString("STR_DEBUG"), SystemUtil.GetString("APP_TITLE_EX"), MessageBoxButton.OK);
                if (result == MessageBoxResult.OK)
                {
                    App.Current.Shutdown();
                }

                return true;
            }
            else if(UserName.CompareTo("beta#22@") == 0)
            {
                RegistryUtil.EnableBetaStage(true);

                MessageBox.Show(SystemUtil.GetString("STR_BETA"), SystemUtil.GetString("APP_TITLE_EX"), MessageBoxButton.OK);

                return true;
            }
            else if (UserName.CompareTo("1qaz!alpha") == 0)
            {
                RegistryUtil.EnableAlphaStage(true);
                
                MessageBox.Show(SystemUtil.GetString("STR_ALPHA"), SystemUtil.GetString("APP_TITLE_EX"), MessageBoxButton.OK);

                return true;
            }
            // Only a non-empty name saves the folder and sends the new name to MainWindow; the
            // folder is written without a writability check, which runs only in OnBrowseClick.
            if (UserName.Length > 0)
            {
                RegistryUtil.setSaveFilePath(SavePath);

                OnUICallBack(new Message(MessageType.UserNameUpdated, UserName));
            }
            else
            {
                // An empty name keeps the tab open with an error.
                ShowErrorMessage("STR_DEVICE_NAME_EMPTY");
                return false;
            }

            return true;
         }

        private void OnOKClick(object sender, RoutedEventArgs e)
        {
            if (SetSettingsChange())
            {
                ((TabControl)this.Parent).SelectedIndex = (int)WindowViewIndex.MainUI;
            }
        }

        protected override void OnSelected(RoutedEventArgs e)
        {
            // Values are reloaded from the registry on every selection, so edits left by Cancel
            // are discarded.
            UserName = RegistryUtil.getUserName();
            BRIVERIADebug.WriteLine(TAG, "user name " + UserName);

            SavePath = RegistryUtil.GetSaveFilePath();

            // auto update user name
            PropertyChanged(this, new PropertyChangedEventArgs("UserName"));
            PropertyChanged(this, new PropertyChangedEventArgs("SavePath"));

            base.OnSelected(e);
        }

        /// <summary>
        /// Creates a file with a random name in the folder and returns true only if that succeeds;
        /// any exception, such as a missing or read-only folder, gives false.
        /// </summary>
        public bool IsDirectoryWritable(string dirPath)
        {
            bool result = false;

            try
            {
                string filePath = Path.Combine(dirPath, Path.GetRandomFileName());
                BRIVERIADebug.WriteLine(TAG, "IsDirectoryWritable(). temp file path " + filePath);

                // DeleteOnClose removes the file when the stream is disposed; the FileInfo check
                // below deletes it if it still exists.
                using (FileStream fs = File.Create(filePath, 1,
                FileOptions.DeleteOnClose))
                { }

                FileInfo info = new FileInfo(filePath);
                if (info.Exists)
                {
                    info.Delete();
                    BRIVERIADebug.WriteLine(TAG, "IsDirectoryWritable(). delete file path ");
                }

                info = null;

                result = true;
            }
            catch
            {
                result = false;
            }

            return result;
        }
        private void OnBrowseClick(object sender, RoutedEventArgs e)
        {
            //for file path select
            System.Windows.Forms.FolderBrowserDialog dialog = new System.Windows.Forms.FolderBrowserDialog();

            // The dialog opens at the stored save folder, so that folder is created first if it is
            // missing.
            if (!Directory.Exists(RegistryUtil.GetSaveFilePath()))
            {
                Directory.CreateDirectory(RegistryUtil.GetSaveFilePath());
            }

            dialog.SelectedPath = RegistryUtil.GetSaveFilePath();
            if (System.Windows.Forms.DialogResult.OK == dialog.ShowDialog())
            {
                try
                {
                    string selectedPath = dialog.SelectedPath;
                    if(IsDirectoryWritable(selectedPath))
                    {
                        SavePath = selectedPath;
                        PropertyChanged(this, new PropertyChangedEventArgs("SavePath"));
                        BRIVERIADebug.WriteLine(LogType.Info, "onBrowseFolderBTNClick(). Save File Path: " + dialog.SelectedPath);
                    }
                    else
                    {
                        ShowErrorMessage("STR_CANNOT_ACCESS");
                        BRIVERIADebug.WriteLine(LogType.Error, TAG, "can not access this folder ");
                    }
                }
                catch(Exception ex)
                {
                    // Any exception raised while checking the chosen path is reported with the
                    // path-too-long message.
                    ShowErrorMessage("STR_PATH_TOO_LONG");
                    BRIVERIADebug.WriteLine(LogType.Error, TAG, ex.ToString());
                }
            }
        }

        private void ShowErrorMessage(string msg)
        {
            ErrorDialog.SetContent(SystemUtil.GetString(msg));
            ErrorDialog.Show();
        }

        /// <summary>
        /// Marking mouse moves handled stops them routing further up the element tree.
        /// </summary>
        private void OnMouseMove(object sender, MouseEventArgs e)
        {
            e.Handled = true;
        }

        // disable the context menu
        private void MouseRightClick(object sender, MouseButtonEventArgs e)
        {
            e.Handled = true;
        }

        private void OnRestartDialogClick(object sender)
        {
            Application.Current.Shutdown();
        }
    }
}
