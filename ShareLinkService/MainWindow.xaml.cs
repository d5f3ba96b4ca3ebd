using System.Windows;

namespace ShareLinkService
{
    public partial class MainWindow : Window
    {
        public MainWindow()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Replays the analytics hits that ShareLink queued in GA.queue, then ends the program.
        /// Hits that fail again are queued anew by the SDK.
        /// </summary>
        private async void Window_Loaded(object sender, RoutedEventArgs e)
        {
            await GoogleAnalyticsSDK.getInstance().loadFromFile();
            Application.Current.Shutdown();
        }
    }
}
