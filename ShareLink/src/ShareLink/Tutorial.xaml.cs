/*
 * A tutorial window that points the user to a mobile app download. Before the XAML content is
 * built, it picks the download text and one of two store pages, depending on whether a
 * region-specific resource string is present. Its handlers open that store page in the default
 * browser, switch to a hand cursor over the store link, minimize the owner window and drag the
 * borderless window with the left mouse button.
 */
using ShareLink.Dialog;
using ShareLink.Utility;
using System.Diagnostics;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace ShareLink
{
    /// <summary>
    /// Interaction logic for Tutorial.xaml
    /// </summary>
    public partial class Tutorial : Window
    {
        public bool IsCNSKU { set; get; }
        public string DownloadText { set; get; }

        public Tutorial(Window owner)
        {
            // Runs before InitializeComponent, so DownloadText and IsCNSKU are already set when
            // the XAML-defined content is created.
            CheckIsCNSKU();

            Owner = owner;
            
            InitializeComponent();
            
        }

        private void CheckIsCNSKU()
        {
            string DownloadText_cn = "";
            DownloadText_cn = SystemUtil.GetString("STR_DOWNLOAD_LINK_CN");
            // An empty region-specific string means the default link text and store page are used.
            // Any other value selects the regional text and regional store.
            if(DownloadText_cn == "")
            {
                DownloadText = SystemUtil.GetString("STR_DOWNLOAD_LINK");
                IsCNSKU = false;
            }
            else
            {
                DownloadText = DownloadText_cn;
                IsCNSKU = true;
            }        
        }

        private void OnCloseButtonClick(object sender, RoutedEventArgs e)
        {
            Close();
        }

        private void OnGooglePlayClick(object sender, MouseButtonEventArgs e)
        {
            // The store page is chosen by the IsCNSKU flag that was set once in the constructor.
            Process.Start(new ProcessStartInfo(IsCNSKU ? "http://www.wandoujia.com/apps/com.briveria.sharerim" : "https://play.google.com/store/apps/details?id=com.briveria.sharerim"));
        }

        private void OnGooglePlayEnter(object sender, MouseEventArgs e)
        {
            this.Cursor = System.Windows.Input.Cursors.Hand;
        }

        private void OnGooglePlayLeave(object sender, MouseEventArgs e)
        {
            this.Cursor = System.Windows.Input.Cursors.Arrow;
        }

        private void OnMinimizeButtonClick(object sender, RoutedEventArgs e)
        {
            // Minimizes the owner window rather than this one.
            Owner.WindowState = WindowState.Minimized;
        }

        private void onMouseMoveWindow(object sender, MouseEventArgs e)
        {
            if (e.LeftButton == MouseButtonState.Pressed)
            {
                // DragMove works only while the left button is down, which is why the button is
                // checked first.
                this.DragMove();
            }
        }
    }
}
