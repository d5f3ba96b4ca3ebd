/*
 * Lets the user build a list of files to send, either by dropping files on the tab or by choosing
 * them in an open-file dialog. The constructor hands the caller the same List<SendItem> instance
 * that FileList exposes, so any later adds, removes and clears are seen through that reference.
 * Because a plain List raises no notifications, every change is followed by a manual refresh of
 * the list view. The send button follows the list's count. Cancel returns to the main tab and
 * empties the list, and start sending moves on to the discover tab.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Collections.Concurrent;
using ShareLink.Transfer;
using Microsoft.Win32;

namespace ShareLink.UI
{
    /// <summary>
    /// Interaction logic for FilePicker.xaml
    /// </summary>
    public partial class FilePicker : TabItem
    {
        public List<SendItem> FileList { get { return _List; } }

        private static string TAG = "FilePicker";

        /// <summary>
        /// Starts as an empty delegate, so it can be invoked even before any handler is added.
        /// </summary>
        private EventHandler OnUICallBack = delegate { };
        private OpenFileDialog FilePickerDialog = new OpenFileDialog();
        private List<SendItem> _List = new List<SendItem>();

        public FilePicker(EventHandler handler, out List<SendItem> list)
        {
            InitializeComponent();
            OnUICallBack += handler;
            // Hands out the list object itself, not a copy, so the caller's reference stays in
            // step with this tab.
            list = _List;
            ((INotifyCollectionChanged)FileListView.Items).CollectionChanged += FileListChanged;
        }

        private void OnFileDrop(object sender, DragEventArgs e)
        {
            if(e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                string[] droppedFilePaths = e.Data.GetData(DataFormats.FileDrop) as string[];
                // Each dropped path becomes its own SendItem, and dropping the same file twice
                // adds it twice.
                foreach (var droppedFilePath in droppedFilePaths)
                {
                    _List.Add(new SendItem(droppedFilePath));
                }
                // List<T> raises no change events, so the view is refreshed explicitly to show the
                // new entries.
                FileListView.Items.Refresh();
            }
        }

        private void OnCancelClick(object sender, RoutedEventArgs e)
        {
            (this.Parent as TabControl).SelectedIndex = (int)WindowViewIndex.MainUI;
            ClearFileList();
        }

        private void OnStartSendingClick(object sender, RoutedEventArgs e)
        {
            // An empty list cannot be sent, so the user gets a message and stays on this tab.
            if (_List.Count == 0)
            {
                MessageBox.Show("No file");
                return;
            }
            (this.Parent as TabControl).SelectedIndex = (int)WindowViewIndex.DiscoverUI;
        }

        private void OnAddClick(object sender, RoutedEventArgs e)
        {
            FilePickerDialog.Multiselect = true;
            var result = FilePickerDialog.ShowDialog();

            if(result == true)
            {
                // FileNames holds every selected file because Multiselect was set above; a
                // cancelled dialog adds nothing.
                foreach(string fileName in FilePickerDialog.FileNames)
                {
                    _List.Add(new SendItem(fileName));
                }
                FileListView.Items.Refresh();
            }
        }

        private void FileListChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // The send button is enabled only while at least one file is queued, for example 0
            // files gives disabled and 1 gives enabled.
            SendButton.IsEnabled = _List.Count > 0;
        }

        private void onDeleteClick(object sender, RoutedEventArgs e)
        {
            Button caller = sender as Button;
            // Each row's delete button has the SendItem it shows as its DataContext, which
            // identifies the entry to remove.
            var item = caller.DataContext as SendItem;

            lock(_List)
            {
                _List.Remove(item);
            }
          
            FileListView.Items.Refresh();
        }

        public void ClearFileList()
        {
            lock (_List)
            {
                _List.Clear();
            }
            // The UI work is marshalled onto the dispatcher thread so that ClearFileList can also
            // be called from other threads.
            Application.Current.Dispatcher.Invoke(() =>
            {
                FileListView.Items.Refresh();
                SendButton.IsEnabled = _List.Count > 0;
            });
            
        }

        private void OnMouseEventTrigger(object sender, MouseEventArgs e)
        {
            // Marking the event handled stops it from routing on to parent elements.
            e.Handled = true;
        }
    }
}
