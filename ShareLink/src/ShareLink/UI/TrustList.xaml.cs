/*
 * A trusted-devices tab that lists rows from TrustListSQLiteTable with Already_Trust state, in
 * pages of ten. Selecting the tab reloads the first page and hooks the inner ScrollViewer.
 * Scrolling to the bottom fetches the next page, using the current count as the offset. Leaving
 * the tab empties the list and unhooks the event. Each row can be deleted, all rows can be
 * cleared, and buttons move to the main tab or the discover tab.
 */
using ShareLink.DataStructure;
using ShareLink.TrustList;
using ShareLink.Utility;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace ShareLink.UI
{
    public partial class TrustList : TabItem
    {
        private static string TAG = "TrustList";

        private EventHandler OnUICallBack = delegate { };
        private Microsoft.Win32.OpenFileDialog FilePickerDialog = new Microsoft.Win32.OpenFileDialog();
        private ObservableList<TrustListSQLiteItem> _List = new ObservableList<TrustListSQLiteItem>();
        public ObservableList<TrustListSQLiteItem> TrustedDeviceList
        {
            get { return _List; }
        }

        public TrustList()
        {
            InitializeComponent();
        }

        private ScrollViewer scrollViewer;

        /// <summary>
        /// Fires for every scroll change. Only the exact bottom loads the next page of trusted
        /// devices.
        /// </summary>
        private void OnScrollChanged(object sender, ScrollChangedEventArgs e)
        {
            ScrollViewer scrollViewer = (ScrollViewer)sender;

            if (scrollViewer.VerticalOffset == scrollViewer.ScrollableHeight)
            {
                BRIVERIADebug.WriteLine(TAG, "scroll to end, try to add new item");
                // The offset is the current count, so after 20 shown items this asks for rows 20
                // to 29. An empty page leaves the list unchanged.
                var trustedDeviceList = TrustListSQLiteTable.QueryTrusted(10, _List.Count);
                if (trustedDeviceList != null && trustedDeviceList.Count > 0)
                {
                    BRIVERIADebug.WriteLine(TAG, string.Format("add {0} history", trustedDeviceList.Count));
                    _List.AddRange(trustedDeviceList);
                }
            }
        }

        /// <summary>
        /// Returns the first visual, searching depth-first, whose exact runtime type matches.
        /// Templates are applied along the way so that their children can be found.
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
            if (element is FrameworkElement)
            {
                (element as FrameworkElement).ApplyTemplate();
            }
            for (int i = 0; i < VisualTreeHelper.GetChildrenCount(element); i++)
            {
                System.Windows.Media.Visual visual = VisualTreeHelper.GetChild(element, i) as Visual;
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
            e.Handled = true;
        }

        #region Override Function
        protected override void OnSelected(RoutedEventArgs e)
        {
            // Clearing first makes the first page start at offset zero, and it avoids duplicates
            // from an earlier visit.
            TrustedDeviceList.Clear();

            base.OnSelected(e);

            // init the item
            TrustedDeviceList.AddRange(TrustListSQLiteTable.QueryTrusted(10, 0));
            if (TrustedDeviceList.Count > 0)
            {
                TrustListView.ScrollIntoView(TrustedDeviceList[0]);
            }

            // try to register ScrollChanged event
            scrollViewer = GetDescendantByType(TrustListView, typeof(ScrollViewer)) as ScrollViewer;
            if (scrollViewer != null)
            {
                scrollViewer.ScrollChanged += OnScrollChanged;
            }
        }

        protected override void OnUnselected(RoutedEventArgs e)
        {
            base.OnUnselected(e);

            TrustedDeviceList.Clear();

            // try to unregister ScrollChanged event
            if (scrollViewer != null)
            {
                // Unhooking here keeps later selections from adding a second scroll handler.
                scrollViewer.ScrollChanged -= OnScrollChanged;
            }
            scrollViewer = null;
        }

        #endregion

        private void OnCancelClick(object sender, RoutedEventArgs e)
        {
            ((TabControl)this.Parent).SelectedIndex = (int)WindowViewIndex.MainUI;
        }

        private void OnStartSendingClick(object sender, RoutedEventArgs e)
        {
            // Moving to the discover tab is blocked while no trusted device is listed.
            if (_List.Count == 0)
            {
                MessageBox.Show("No file");
                return;
            }

            ((TabControl)this.Parent).SelectedIndex = (int)WindowViewIndex.DiscoverUI;
        }

        #region DeleteButton
        private void onDeleteClick(object sender, RoutedEventArgs e)
        {
            Button button = (sender as Button);
            TrustListSQLiteItem trusted = (button.DataContext as TrustListSQLiteItem);

            // The item is removed from the visible list first. The database delete then removes
            // every row sharing its UUID or SessionID.
            lock (_List)
            {
                _List.Remove(trusted);
            }
            TrustListSQLiteTable.Delete(trusted);
        }
        #endregion



        private void OnClearClick(object sender, RoutedEventArgs e)
        {
            // The list and the table are cleared together on the UI thread through the dispatcher.
            // The table is dropped and recreated.
            Application.Current.Dispatcher.Invoke(new Action(() =>
            {
                TrustedDeviceList.Clear();
                TrustListSQLiteTable.Clear();
            }
            ));
        }
    }
}
