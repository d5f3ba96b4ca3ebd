/*
 * A WPF window whose markup wires drag-and-drop, mouse and button events to the handlers below. No
 * handler body contains a statement, so raising any of these events runs no code here.
 */
using System.Windows;
using System.Windows.Controls;

using ShareLink.UI;

namespace ShareLink.UI
{
    /// <summary>
    /// Interaction logic for test.xaml
    /// </summary>
    public partial class test : Window
    {
        public test()
        {
            // InitializeComponent loads the window's markup and attaches these handlers; without
            // it the window shows no controls and no handler is hooked.
            InitializeComponent();
        }

        /// <summary>
        /// Dropped content would arrive in e.Data; nothing here reads it or sets e.Handled.
        /// </summary>
        private void OnFileDrop(object sender, DragEventArgs e)
        {
          
          
        }

        private void OnCancelClick(object sender, RoutedEventArgs e)
        {
            
        }

        private void OnStartSendingClick(object sender, RoutedEventArgs e)
        {
        }

        private void OnAddClick(object sender, RoutedEventArgs e)
        {
        }

        private void OnDeviceSelected(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
        }

        private void OnCancelSendingClick(object sender, RoutedEventArgs e)
        {
        }

        private void OnReceiveEnd(object sender, RoutedEventArgs e)
        {
          
        }

        private void OnCancelItemClick(object sender, RoutedEventArgs e)
        {
            
        }

        private void OnFolderButtonClick(object sender, RoutedEventArgs e)
        {
            
        }

        private void OnReceiveButtonClick(object sender, RoutedEventArgs e)
        {
           
        }

        private void OnSendButtonClick(object sender, RoutedEventArgs e)
        {
           
        }

        private void OnOKClick(object sender, RoutedEventArgs e)
        {
        }

        private void OnSettingsButtonClick(object sender, RoutedEventArgs e)
        {
            
        }

        private void OnReceiveItemClick(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
        }

        private void OnDeviceClick(object sender, RoutedEventArgs e)
        {
           
        }

        /// <summary>
        /// With no access modifier this is private, and markup must name it with the same
        /// lower-case spelling because handler names are case-sensitive.
        /// </summary>
        void onDeleteClick(object sender, RoutedEventArgs e)
        {

        }

        private void OnMouseMove(object sender, System.Windows.Input.MouseEventArgs e)
        {
          

        }

        private void OnBrowseClick(object sender, RoutedEventArgs e)
        {
       
        }

        /// <summary>
        /// Two overloads share this name; the event's delegate type decides which one is bound, so
        /// mouse-button events reach this one.
        /// </summary>
        private void OnMouseEventTrigger(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
        }

        /// <summary>
        /// Events with plain MouseEventArgs, such as mouse moves, bind to this overload.
        /// </summary>
        private void OnMouseEventTrigger(object sender, System.Windows.Input.MouseEventArgs e)
        {
        }
        private void OnAboutButtonClick(object sender, RoutedEventArgs e)
        {
            
        }

        private void OnMenuButtonClick(object sender, RoutedEventArgs e)
        {
        }
    }
}
