using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Shapes;

namespace Intel.Wireless.ConnectCenter.Common
{
    /// <summary>
    /// One dot per page, the current page filled darker. Clicking a dot moves to that page and
    /// raises PageChanged; setting CurrentPage from code only redraws.
    /// </summary>
    public class PageIndicator : StackPanel
    {
        public event Action<int> PageChanged;

        private int _pageCount = 1;
        private int _currentPage = 1;

        public PageIndicator()
        {
            Orientation = Orientation.Horizontal;
            Redraw();
        }

        public int PageCount
        {
            get { return _pageCount; }
            set { _pageCount = value; Redraw(); }
        }

        public int CurrentPage
        {
            get { return _currentPage; }
            set { _currentPage = value; Redraw(); }
        }

        private void Redraw()
        {
            Children.Clear();
            for (int page = 1; page <= _pageCount; page++)
            {
                Ellipse dot = new Ellipse();
                dot.Width = 8;
                dot.Height = 8;
                dot.Margin = new Thickness(2);
                dot.Fill = (page == _currentPage) ? Brushes.Gray : Brushes.LightGray;
                dot.Cursor = Cursors.Hand;
                dot.Tag = page;
                dot.MouseLeftButtonUp += OnDotClicked;
                Children.Add(dot);
            }
        }

        private void OnDotClicked(object sender, MouseButtonEventArgs e)
        {
            CurrentPage = (int)(sender as Ellipse).Tag;
            if (PageChanged != null)
            {
                PageChanged(CurrentPage);
            }
        }
    }
}
