/*
 * A history tab that shows transfer records from HistorySQLiteTable in pages of ten. Selecting the
 * tab reloads the first page and finds the list's inner ScrollViewer to hook its scroll event.
 * Reaching the bottom loads the next page, using the current item count as the offset. Leaving the
 * tab empties the list and unhooks the event, so each visit starts fresh. Buttons open a file or
 * its folder, clear all history or return to the main tab.
 */
using ShareLink.DataStructure;
using ShareLink.Utility;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using ShareLink.Dialog;
using ShareLink.UserVoice;
using System.Diagnostics;
using System.IO;

namespace ShareLink.UI
{
    /// <summary>
    /// History.xaml 的互動邏輯
    /// </summary>
    public partial class History : TabItem
    {
        private string TAG = "History";
        /// <summary>
        /// Starts as an empty delegate so that adding the handler in the constructor always has a
        /// target to combine with.
        /// </summary>
        private EventHandler OnUICallBack = (Message param) => {};
        public ObservableList<ShareLink.History.HistorySQLiteItem> _HistoryList = new ObservableList<ShareLink.History.HistorySQLiteItem>();
        public ObservableList<ShareLink.History.HistorySQLiteItem> HistoryList
        {
            get { return _HistoryList; }
            set { _HistoryList = value; }
        }


        public History(EventHandler handler)
        {
            InitializeComponent();
            OnUICallBack += handler;
        }

        private ScrollViewer scrollViewer;

        /// <summary>
        /// Fires for every scroll change. Only reaching the very bottom loads more.
        /// </summary>
        private void OnScrollChanged(object sender, ScrollChangedEventArgs e)
        {
            ScrollViewer scrollViewer = (ScrollViewer)sender;

            if (scrollViewer.VerticalOffset == scrollViewer.ScrollableHeight)
            {
                BRIVERIADebug.WriteLine(TAG, "scroll to end, try to add new item");
                // The offset is the number of items already shown, so with 10 items loaded this
                // fetches rows 10 to 19. An empty result adds nothing, which ends the paging.
                List<ShareLink.History.HistorySQLiteItem> history_item_list = ShareLink.History.HistorySQLiteTable.Query(10, _HistoryList.Count);
                if (history_item_list != null && history_item_list.Count > 0)
                {
                    BRIVERIADebug.WriteLine(TAG, string.Format("add {0} history", history_item_list.Count));
                    _HistoryList.AddRange(history_item_list);
                }
            }
        }

        /// <summary>
        /// Depth-first search for the first visual whose exact runtime type equals type; subclasses
        /// do not match.
        /// </summary>
        private Visual GetDescendantByType(Visual element, Type type)
        {
            if (element == null)
            {
                return null;
            }
            
            if (element.GetType() == type)
            {
                return element;
            }
            
            Visual foundElement = null;
            // Applying the template first makes sure the template's children exist before the
            // visual tree is walked.
            if (element is FrameworkElement)
            {
                (element as FrameworkElement).ApplyTemplate();
            }
            for (int i = 0; i < VisualTreeHelper.GetChildrenCount(element); i++)
            {
                Visual visual = VisualTreeHelper.GetChild(element, i) as Visual;
                foundElement = GetDescendantByType(visual, type);
                if (foundElement != null)
                {
                    break;
                }
            }
            
            return foundElement;
        }

        private void OnMouseEventTrigger(object sender, MouseEventArgs e)
        {
            // Marks the mouse event handled so it does not travel further up the element tree.
            e.Handled = true;
        }

        #region Override Function
        protected override void OnSelected(RoutedEventArgs e)
        {
            // Clearing before the query keeps the offset used for paging correct, because the
            // first page is always offset zero.
            HistoryList.Clear();

			base.OnSelected(e);

            /* init the item */
            HistoryList.AddRange(ShareLink.History.HistorySQLiteTable.Query(10, 0));
            if (HistoryList.Count > 0)
            {
                // Scrolls to the first item so that a new visit starts at the top.
                HistoryListView.ScrollIntoView(HistoryList[0]);
            }

            /* try to register ScrollChanged event */
            scrollViewer = GetDescendantByType(HistoryListView, typeof(ScrollViewer)) as ScrollViewer;
            // The ScrollViewer is found only after the list has items and templates. If none is
            // found, paging stays off for this visit.
            if (scrollViewer != null)
            {
                scrollViewer.ScrollChanged += OnScrollChanged;
            }
		}

        protected override void OnUnselected(RoutedEventArgs e)
        {
            base.OnUnselected(e);

            // The list is emptied on leaving, so the next selection reloads from the database.
            HistoryList.Clear();
            
            /* try to unregister ScrollChanged event */
            if (scrollViewer != null)
            {
                // Unhooking stops OnScrollChanged from stacking up a second handler on the next
                // selection.
                scrollViewer.ScrollChanged -= OnScrollChanged;
            }
            scrollViewer = null;
        }

        #endregion

        private void OnBackClick(object sender, RoutedEventArgs e)
        {
            ((TabControl)this.Parent).SelectedIndex = (int)WindowViewIndex.MainUI;
        }

        /// <summary>
        /// Opens the record's path with the shell's default program. Failures such as a missing
        /// file are only logged.
        /// </summary>
        private void OnOpenFileClick(object sender, RoutedEventArgs e)
        {
            try
            {
                Button button = sender as Button;
                ShareLink.History.HistorySQLiteItem item = button.DataContext as ShareLink.History.HistorySQLiteItem;
                Process.Start(item.FilePath);
            }
            catch (Exception ex)
            {
                BRIVERIADebug.WriteLine(LogType.Error, TAG, ex.ToString());
            }
        }

        private void OnOpenFolderClick(object sender, RoutedEventArgs e)
        {
            try
            {
                Button button = sender as Button;
                ShareLink.History.HistorySQLiteItem item = button.DataContext as ShareLink.History.HistorySQLiteItem;

                DirectoryInfo directoryInfo;
                // For a directory record, the folder that contains that directory is opened. For a
                // file, its containing folder is opened.
                if (item.FileType == (byte)Transfer.FileType.Directory)
                {
                    directoryInfo = new DirectoryInfo(item.FilePath).Parent;
                }
                else
                {
                    directoryInfo = new FileInfo(item.FilePath).Directory;
                }
                Process.Start(directoryInfo.FullName);
            }
            catch (Exception ex)
            {
                BRIVERIADebug.WriteLine(LogType.Error, TAG, ex.ToString());
            }
        }

        private void OnClearClick(object sender, RoutedEventArgs e)
        {
            // Clears both the shown items and the table, and the table is dropped and recreated.
            HistoryList.Clear();
            ShareLink.History.HistorySQLiteTable.Clear();
        }
    }
}
