using System.Windows;
using System.Windows.Controls;

namespace Intel.Wireless.ConnectCenter.Common
{
    /// <summary>
    /// About box of the settings window: the product version read from the registry, and OK.
    /// </summary>
    public class CCFManagerAboutDialog : Window
    {
        public CCFManagerAboutDialog()
        {
            Title = "About";
            SizeToContent = SizeToContent.WidthAndHeight;
            ResizeMode = ResizeMode.NoResize;
            ShowInTaskbar = false;
            // CenterOwner needs Owner, which the main window sets before ShowDialog.
            WindowStartupLocation = WindowStartupLocation.CenterOwner;

            StackPanel panel = new StackPanel();
            panel.Margin = new Thickness(12);

            TextBlock version = new TextBlock();
            version.Text = "Version " + RegistryLocalMachineSettings.CCFProductVersion;
            panel.Children.Add(version);

            Button okButton = new Button();
            okButton.Content = "OK";
            okButton.MinWidth = 75;
            okButton.Margin = new Thickness(0, 12, 0, 0);
            okButton.HorizontalAlignment = HorizontalAlignment.Right;
            okButton.IsDefault = true;
            // With IsCancel, clicking OK or pressing Escape closes the dialog when it is shown
            // with ShowDialog.
            okButton.IsCancel = true;
            panel.Children.Add(okButton);

            Content = panel;
        }
    }
}
