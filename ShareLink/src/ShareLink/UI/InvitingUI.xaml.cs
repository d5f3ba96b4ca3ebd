/*
 * Hosts the inviting tab of the window and stores the handler passed to its constructor in
 * OnUICallBack; clicking to cancel sending performs no action.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;

using ShareLink.Transfer;
using ShareLink.Device;

namespace ShareLink.UI
{
    /// <summary>
    /// Interaction logic for InvitingUI.xaml
    /// </summary>
    public partial class InvitingUI : TabItem
    {
        private EventHandler OnUICallBack = delegate { };

        public InvitingUI(EventHandler handler)
        {
            InitializeComponent();
            OnUICallBack += handler;
        }

        private void OnCancelSendingClick(object sender, RoutedEventArgs e)
        {

        }
    }
}
