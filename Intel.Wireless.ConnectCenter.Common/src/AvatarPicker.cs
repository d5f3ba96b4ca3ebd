/*
 * Shows a popup from which the user picks an avatar image, and reports the chosen file path. Stock
 * avatars are read from an "Avatars" folder beside the executable into `_images`, which feeds
 * `imageListBox`; `SetRowsControlsToShow` and `SetPagingInfo` then show them 21 at a time (3 rows
 * by 7 columns). Custom avatars come from `RegistryCustomAvatars` and fill the buttons inside
 * `PART_custom`. Each of those buttons is either empty, where a click opens a file dialog, or set,
 * where a click selects its image. A selection stores the scaled bitmap in `AvatarBI` and raises
 * `SelectionChanged`, and the popup closes unless `ForRegistration` is true. `LoadPopUp` rebuilds
 * all of this through `OnWindowLoaded` each time the popup opens.
 */
namespace Intel.Wireless.ConnectCenter.Common {
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Data;
    using System.Diagnostics;
    using System.Linq;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using System.Text;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using System.Windows.Media;
    using System.Windows.Media.Imaging;
    using System.Windows.Navigation;
    using System.Windows.Shapes;
    using global::Microsoft.Win32;
    using System.IO;

    public partial class AvatarPicker : UserControl, IAvatarPicker
    {
        /// <summary>
        /// The accessors combine handlers into `_onSelectionChanged`. `ChangeAvatar` does nothing,
        /// not even update `AvatarBI`, while no handler is attached.
        /// </summary>
        public event Action<string> SelectionChanged
        {
            add { _onSelectionChanged = (Action<string>)Delegate.Combine(_onSelectionChanged, value); }
            remove { _onSelectionChanged = (Action<string>)Delegate.Remove(_onSelectionChanged, value); }
        }

        private Action<string> _onSelectionChanged;
        [DllImport("secur32.dll", CharSet = CharSet.Auto)]
        private static extern bool GetUserNameEx(int nameFormat, StringBuilder userName, ref int userNameSize);

        /// <summary>
        /// Attached flag, default false, that marks whether a custom button holds an image. Set it
        /// through `SetIsSet` so the button's tooltip changes with it.
        /// </summary>
        public static readonly DependencyProperty IsSetProperty = DependencyProperty.RegisterAttached("IsSet", typeof(bool), typeof(AvatarPicker), new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.AffectsRender));

        /// <summary>
        /// For a Button, true gives the "click to select" tooltip and false gives the "click to
        /// browse" one. Other elements only get the value. `FindResource` throws if the resource
        /// key is absent.
        /// </summary>
        public static void SetIsSet(UIElement element, Boolean value)
        {
            if(element is Button && value != false)
            {
                (element as Button).ToolTip = MakeTooltipTextBlock((string)Application.Current.FindResource("Dlg_AvatarPicker_ClickToSelectTooltip"));
            }
            else if(element is Button)
            {
                (element as Button).ToolTip = MakeTooltipTextBlock((string)Application.Current.FindResource("Dlg_AvatarPicker_ClickToBrowseTooltip"));
            }
            element.SetValue(IsSetProperty, value);
        }
        
        
        public static Boolean GetIsSet(UIElement element)
        {
            return (Boolean)element.GetValue(IsSetProperty);
        }                   

        /// <summary>
        /// Holds the scaled bitmap of the most recent selection, written by `ChangeAvatar`.
        /// </summary>
        public BitmapImage AvatarBI
        {
            get { return (BitmapImage)GetValue(AvatarProperty); }
            set { SetValue(AvatarProperty, value); }
        }        

        public static readonly DependencyProperty AvatarProperty =
            DependencyProperty.Register("AvatarBI", typeof(BitmapImage), typeof(AvatarPicker));

        /// <summary>
        /// When true, the popup opens to the right of the avatar button, stays open after a
        /// selection and follows window moves. When false, it opens below the button and closes
        /// after a selection.
        /// </summary>
        public bool ForRegistration { get; set; }

        /// <summary>
        /// Stock avatar borders in folder order. This is the list box's `ItemsSource`, and its
        /// count drives all paging arithmetic.
        /// </summary>
        private readonly ObservableCollection<Border> _images = new ObservableCollection<Border>();

        /// <summary>
        /// The `WrapPanel` found in the list box's visual tree. Its `ListBoxItem` children are
        /// hidden or shown per page.
        /// </summary>
        private WrapPanel currentPanel;

        public AvatarPicker()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Wraps a 45×45 image in a 47×47 border with a 1-unit edge and hover highlighting. The
        /// path goes in both Tags, and `ChangeAvatar` reads the image's Tag.
        /// </summary>
        private static Border CreateGenericImage(string filename)
        {
            BitmapImage bitmap = AvatarUtilities.GetBitmapFromFile(filename);
            Image img = new Image();
            img.Height = 45;
            img.Width = 45;
            img.Source = bitmap;
            img.Tag = filename;

            Border result = new Border();
            result.BorderBrush = Brushes.Transparent;
            result.Height = 47;
            result.Width = 47;
            result.BorderThickness = new Thickness(1);
            result.Cursor = Cursors.Hand;
            result.ToolTip = MakeTooltipTextBlock((string)Application.Current.FindResource("Dlg_AvatarPicker_ClickToSelectTooltip"));
            result.MouseEnter += new MouseEventHandler(img_MouseEnter);
            result.MouseLeave += new MouseEventHandler(img_MouseLeave);

            result.Child = img;
            result.Tag = filename;         

            return result;
        }

        /// <summary>
        /// Same 45×45 image without a border, used as the content of a set custom button.
        /// </summary>
        private static Image CreateCustomImage(string filename)
        {
            BitmapImage bitmap = AvatarUtilities.GetBitmapFromFile(filename);

            Image img = new Image();
            img.Height = 45;
            img.Width = 45;
            img.Source = bitmap;
            img.Tag = filename;

            return img;
        }

        /// <summary>
        /// Shared static hover handler. It assumes the sender is a `Border`, as
        /// `CreateGenericImage` wires it.
        /// </summary>
        private static void img_MouseLeave(object sender, MouseEventArgs e)
        {          
            (sender as Border).Background = Brushes.Transparent;
        }

        /// <summary>
        /// Fills the hovered border with a fixed RGB colour; `img_MouseLeave` makes it transparent
        /// again.
        /// </summary>
        private static void img_MouseEnter(object sender, MouseEventArgs e)
        {
            (sender as Border).Background = new SolidColorBrush(Color.FromRgb(66, 158, 208));
        }
        /// <summary>
        /// Builds the stock list and refills the custom buttons. The "generic" test runs on the
        /// full lowercased path, not just the file name. Files with no extension, or whose
        /// extension contains ".xml", are skipped.
        /// </summary>
        private void LoadAvatars()
        {            
            String path = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(System.Windows.Forms.Application.ExecutablePath), "Avatars");

            if (Directory.Exists(path))
            {
                foreach (String file in System.IO.Directory.GetFiles(path))
                {
                    if (!file.ToLowerInvariant().Contains("generic"))
                    {
                        String s = System.IO.Path.GetExtension(file);
                        if (!string.IsNullOrEmpty(s) && (!s.ToLowerInvariant().Contains(".xml")))
                        {
                            Border image = CreateGenericImage(file);
                            if (image != null)
                            {
                                _images.Add(image);
                            }
                        }
                    }
                }
            }

            // Every custom button is reset first, so buttons filled on an earlier opening do not
            // keep stale images. Each child is assumed to be a `Button`.
            foreach (UIElement element in PART_custom.Children)
            {
                ClearButton(element as Button);
            }

            // Registry avatars go into the first empty buttons in order. With three buttons and
            // two entries, the first two become set and the third stays a browse button. Entries
            // beyond the button count find no empty slot and are not shown.
            foreach (String filename in RegistryCustomAvatars.Avatars)
            {
                Image image = CreateCustomImage(filename);
                if (image != null)
                {
                    foreach (UIElement element in PART_custom.Children)
                    {
                        // A button counts as empty when its content is not an `Image`;
                        // `ClearButton` leaves a `Grid` there.
                        Image tempImage = (element as Button).Content as Image;
                        if (tempImage == null)
                        {
                            SwitchButton(element as Button, image);
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Also called directly by `LoadPopUp` with null arguments on every opening. Removing the
        /// `PageChanged` handler before adding it keeps exactly one subscription.
        /// </summary>
        private void OnWindowLoaded(object sender, RoutedEventArgs e)
        {
            _images.Clear();

            imageListBox.ItemsSource = _images;

            LoadAvatars();

            pageIndicator.PageChanged -= OnPageChanged;
            pageIndicator.PageChanged += OnPageChanged;
            SetRowsControlsToShow();
            SetPagingInfo();

            // Takes keyboard focus so key presses such as Escape reach this control.
            Keyboard.Focus(this);
        }

        /// <summary>
        /// Re-applies item visibility when the page indicator reports a new page.
        /// </summary>
        private void OnPageChanged(int obj)
        {
            SetRowsControlsToShow();
        }
        
        /// <summary>
        /// No bounds check here. `SetRowsControlsToShow` disables Next on the last page, and it
        /// also corrects a page number that runs past the items.
        /// </summary>
        private void PageNextClick(object sender, RoutedEventArgs e)
        {
            pageIndicator.CurrentPage = pageIndicator.CurrentPage + 1;
            SetRowsControlsToShow();
            SetPagingInfo();
        }

        private void PageBackClick(object sender, RoutedEventArgs e)
        {
            pageIndicator.CurrentPage = pageIndicator.CurrentPage -1;
            SetRowsControlsToShow();
            SetPagingInfo();
        }

        /// <summary>
        /// Uses the image Tag, the file path, both to build the scaled bitmap and as the event
        /// argument.
        /// </summary>
        private void ChangeAvatar(Image img)
        {
            if (_onSelectionChanged != null)
            {
                AvatarBI = AvatarUtilities.ScaleAvatar(img.Tag as String);
                _onSelectionChanged.Invoke(img.Tag as String);               
            }
        }

        private void OnSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            
            // Only the first added item is used, and only when it is a `Border` built by
            // `CreateGenericImage`.
            if (e.AddedItems.Count > 0 && e.AddedItems[0] is Border)
            {
                ChangeAvatar((e.AddedItems[0] as Border).Child as Image);                
                if (!ForRegistration)
                {                    
                    Close();
                }
            }
        }

        private void OnButtonSelected(object sender, RoutedEventArgs e)
        {                             
            // Handles a click on a set custom button. Buttons whose content is not an `Image` are
            // ignored.
            Button btn = (sender as Button);
            if (btn != null)
            {
                Image img = btn.Content as Image;
                if (img != null)
                {
                    ChangeAvatar(img);
                    if(!ForRegistration)
                    {                        
                        Close();
                    }
                }
            }
        }
        
        /// <summary>
        /// Turns a button from browse to select. The browse handler is removed before the select
        /// handler is added, so a click does not open the dialog again. Dropping is turned off and
        /// the button is marked set.
        /// </summary>
        private void SwitchButton(Button btn, Image img)
        {
            if (btn != null)
            {
                btn.Content = null;
                btn.Content = img;
                btn.Click -= OnButtonClick;
                btn.AllowDrop = false;
                btn.Click += OnButtonSelected;
                SetIsSet(btn, true);
            }
        }

        private void ClearButton(Button btn)
        {
            // Both handlers are removed before `OnButtonClick` is added, so repeated clears leave
            // exactly one handler.
            btn.Click -= OnButtonSelected;
            btn.Click -= OnButtonClick;
            btn.Click += OnButtonClick;
            btn.Content = null;

            // The empty-state content is a rectangle plus a vertical and a horizontal line, styled
            // from `PART_custom`'s resources.
            Grid grid = new Grid();
            grid.Children.Add(new Rectangle());
            Line line = new Line();
            line.Style = PART_custom.FindResource("vLineStyle") as Style;
            grid.Children.Add(line);
            line = new Line();
            line.Style = PART_custom.FindResource("hLineStyle") as Style;
            grid.Children.Add(line);
            btn.Content = grid;

            SetIsSet(btn, false);
        }

        private void OnButtonClick(object sender, RoutedEventArgs e)
        {
            // Keeps the popup open while the modal dialog has focus. The custom area and delete
            // control are disabled until the dialog returns.
            PART_popup.StaysOpen = true;

            PART_custom.IsEnabled = false;
            PART_delete.IsEnabled = false;
            try
            {
                OpenFileDialog dlg = new OpenFileDialog();
                dlg.Title = (string)Application.Current.FindResource("Dlg_AvatarPicker_OpenFileDialogTitle");
                dlg.Filter = (string)Application.Current.FindResource("AvatarPicker_Filter");
                // `ShowDialog` returns a nullable bool; only an explicit true proceeds.
                if (dlg.ShowDialog(Window.GetWindow(this)).Value)
                {
                    BitmapImage bitmap = AvatarUtilities.ScaleAvatar(dlg.FileName);
                    // A null scaled bitmap leaves the button empty and stores nothing.
                    if (bitmap != null)
                    {
                        Image img = new Image();
                        img.Height = 45;
                        img.Width = 45;
                        img.Source = bitmap;
                        img.Tag = dlg.FileName;

                        // The path is saved before the button is switched, so the next
                        // `LoadAvatars` restores it.
                        RegistryCustomAvatars.AddAvatar(dlg.FileName);

                        SwitchButton(sender as Button, img);
                        // Selects the new image immediately, which closes the popup when
                        // `ForRegistration` is false.
                        this.OnButtonSelected(sender, e);
                    }
                }
            }
            catch(Exception ex)
            {
                // Any failure from the dialog, scaling or storage is logged. Execution then
                // continues, so the controls are always re-enabled.
                Logging.Exception(ex, false);
            }

            PART_custom.IsEnabled = true;
            PART_delete.IsEnabled = true;

            // Restores the popup's normal close behaviour for its mode.
            if(!ForRegistration)
            {
                PART_popup.StaysOpen = false;
            }
            else
            {
                PART_popup.StaysOpen = true;
            }
        }

        private void OnDeleteClick(object sender, RoutedEventArgs e)
        {
            if (sender is Button)
            {
                // The delete button's Tag holds the custom button it clears.
                Button btn = (sender as Button).Tag as Button;

                if (btn != null)
                {
                    // Only a set button has a stored path to remove. The button is cleared either
                    // way.
                    if (btn.Content is Image)
                    {
                        string filename = (string)(btn.Content as Image).Tag;
                        RegistryCustomAvatars.RemoveAvatar(filename);
                    }
                    ClearButton(btn);
                }
            }
        }

        /// <summary>
        /// Starts at construction time, so a click within 250 ms of construction is also ignored.
        /// Only the non-registration `Closed` handler updates it. For example, a popup closed at
        /// time t ignores a click at t+100 ms and opens on one at t+300 ms.
        /// </summary>
        private DateTime _popupLastClosedTimestamp = DateTime.Now;
        private void OnShowAvatarPickerClick(object sender, RoutedEventArgs e)
        {
            // We want to make sure the user didn't just close the popup by clicking on the button.
            // This timer determines if the user just closed the popup and does not open it again.
            if (TimeSpan.FromMilliseconds(250).Ticks < DateTime.Now.Ticks - _popupLastClosedTimestamp.Ticks)
                LoadPopUp(sender);
        }

        /// <summary>
        /// `sender` is kept in the popup's Tag. Each call reloads both avatar sets before the popup
        /// opens.
        /// </summary>
        public void LoadPopUp(object sender)
        {
            OnWindowLoaded(null, null);
            PART_popup.PlacementTarget = PART_avatarButton;
            if (ForRegistration)
            {
                PARTpopupMsg1.Visibility = Visibility.Hidden;
                PART_popup.Placement = System.Windows.Controls.Primitives.PlacementMode.Right;
                PART_popup.StaysOpen = true;
                // Remove-then-add keeps one `LocationChanged` subscription across repeated
                // openings.
                Window.GetWindow(PART_avatarButton).LocationChanged -= OnWindowLocationChanged;
                Window.GetWindow(PART_avatarButton).LocationChanged += OnWindowLocationChanged;
            }
            else
            {
                PARTpopupMsg1.Visibility = Visibility.Visible;
                PART_popup.Placement = System.Windows.Controls.Primitives.PlacementMode.Bottom;
                PART_popup.StaysOpen = false;  
                // Remove-then-add keeps one `Closed` subscription, which feeds the 250 ms reopen
                // guard.
                PART_popup.Closed -= OnPopupClosed;
                PART_popup.Closed += OnPopupClosed;
            }
            PART_popup.IsOpen = true;
            PART_popup.Tag = sender;
        }

        private void OnPopupClosed(object sender, EventArgs e)
        {
            _popupLastClosedTimestamp = DateTime.Now;
        }

        private void OnWindowLocationChanged(object sender, EventArgs e)
        {
            // Closing and reopening makes the popup place itself again against the moved window.
            if (PART_popup.IsOpen)
            {
                PART_popup.IsOpen = false;
                PART_popup.IsOpen = true;
            }
        }

        public void Close()
        {
            PART_popup.IsOpen = false;
        }

        /// <summary>
        /// 3 rows times 7 columns gives 21 items per page, the page size used throughout paging.
        /// </summary>
        private Int32 RowsVisible()
        {
            return 3;
        }

        private Int32 ColsVisible()
        {
            return 7;
        }

        /// <summary>
        /// Depth-first, lazy walk of the visual tree. It yields a matching child without searching
        /// inside it, and only descends into non-matching children.
        /// </summary>
        private IEnumerable<T> GetChild<T>(Object obj)
        {
            for (Int32 i = 0; i < VisualTreeHelper.GetChildrenCount(obj as DependencyObject); i++)
            {
                Object obChild = VisualTreeHelper.GetChild(obj as DependencyObject, i);
                if (obChild is T)
                {
                    yield return (T)obChild;
                }
                // Search recursively
                else foreach (T t in GetChild<T>(obChild))
                {
                    yield return t;
                }
            }
        }
        
        /// <summary>
        /// Shows only the current page's items and sets Back and Next. With 30 items, page 2 gives
        /// start 21 and end 41, clamped to 29; items 21–29 show, Next is disabled and Back is
        /// enabled. Page 3 gives start 42, which is past item 29, so the range is pulled back to
        /// 21–29 and the page becomes 2.
        /// </summary>
        public void SetRowsControlsToShow()
        {
            // `ElementAtOrDefault` stops the lazy walk at the first panel found; the result is
            // null if none exists yet.
            currentPanel = GetChild<WrapPanel>(imageListBox).ElementAtOrDefault(0);
            Boolean endOfPage = false;
            Boolean beginOfPage = false;
            Boolean middleOfPage = false;  //Disable or enable both next and back buttons
            Int32 totalItems = _images.Count;
            Boolean startOverPage = false;
           
            // An empty list disables both buttons and changes no visibility.
            if (imageListBox.Items.Count == 0)
            {
                btnNext.IsEnabled = false;
                btnBack.IsEnabled = false;               
                return;
            }
            Int32 start = startIndex(RowsVisible() * ColsVisible(), pageIndicator.CurrentPage);            
            Int32 end = endIndex(start, RowsVisible() * ColsVisible());
           
            // The current page starts past the last item. The range is pulled back one page to
            // end at the last item, and startOverPage later steps the page number back by one.
            if (start > totalItems - 1)
            {                
                end = totalItems - 1;
                start = start - (RowsVisible() * ColsVisible());
                startOverPage = true;
            }
            if (start == 0)
            {
                beginOfPage = true;               
            }            
            // An end past the last item is clamped. For example, page 2 of 50 items (21–41) is
            // neither first nor last, so it counts as a middle page.
            if (end + 1 >= totalItems)
            {
                end = totalItems - 1;
                endOfPage = true;
                             
            }
            else if (!beginOfPage && !endOfPage)
            {
                middleOfPage = true;              
            }
            if (currentPanel != null)
            {
                // Relies on the panel holding one container per item, in the same order as
                // `_images`.
                for (int i = 0; i <= totalItems - 1; i++)
                {
                    ListBoxItem item = currentPanel.Children[i] as ListBoxItem;
                    if ((i < start) || (i > end))
                    {
                        if (item != null)
                        {
                            item.Visibility = Visibility.Hidden;                           
                        }
                    }
                    else
                    {
                        if (item != null)
                        {
                            item.Visibility = Visibility.Visible;                          
                        }
                    }
                }
            }
         
            if (endOfPage)
            {
                btnNext.IsEnabled = false;
                // Back is enabled on the last page only beyond page 1. A single page keeps Back
                // disabled.
                if (pageIndicator.CurrentPage > 1)
                {
                    btnBack.IsEnabled = true;
                }
            }
            else
            {
                btnNext.IsEnabled = true;
            }

            if (middleOfPage && end <= totalItems - 1)
            {
                btnBack.IsEnabled = true;
            }

            // This runs after the end-of-page check, so on page 1 it overrides the earlier
            // Back/Next state. Next is re-enabled when more than one page of 21 items exists.
            if (beginOfPage)
            {
                btnBack.IsEnabled = false;
                if (RowsVisible() * ColsVisible() < totalItems)
                {
                    btnNext.IsEnabled = true;
                }
            }

            // Runs last, so a page that had run past the items ends with Next disabled and the
            // indicator moved back one page.
            if (startOverPage == true)
            {
                btnNext.IsEnabled = false;
                pageIndicator.CurrentPage -= 1;
            }
        }

        public void SetPagingInfo()
        {
            Int32 totalItems = _images.Count;
            // Rounds up. For example, 30 items gives 2 pages and 21 items gives 1.
            Int32 pageCount = (Int32)Math.Ceiling(((Double)totalItems / (RowsVisible() * ColsVisible())));
            // With no items the indicator still shows one page, and both buttons are disabled.
            if (pageCount == 0)
            {
                pageCount = 1;
                btnNext.IsEnabled = false;
                btnBack.IsEnabled = false;
            }
            pageIndicator.PageCount = pageCount;
        }

        /// <summary>
        /// Zero-based index of a page's first item; page 3 with 21 per page gives 42.
        /// </summary>
        private static Int32 startIndex(Int32 qtyToShow, Int32 page)
        {
            if (page == 1)
            {
                return 0;
            }
            return ((page - 1) * qtyToShow);
        }

        /// <summary>
        /// Inclusive last index; start 21 with 21 per page gives 41.
        /// </summary>
        private static Int32 endIndex(Int32 start, Int32 qtyToShow)
        {
            return (start + qtyToShow) - 1;
        }

        private void PARTS_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                Close();
            }
        }

        /// <summary>
        /// Starts a process for the link's absolute URI and marks the event handled, so the
        /// hyperlink does not navigate itself.
        /// </summary>
        private void Hyperlink_RequestNavigate(object sender, RequestNavigateEventArgs e)
        {
            var psi = new System.Diagnostics.ProcessStartInfo(e.Uri.AbsoluteUri);
            Process.Start(psi);
            e.Handled = true;
        }

        /// <summary>
        /// Wrapping lets long localized tooltip text break across lines.
        /// </summary>
        private static TextBlock MakeTooltipTextBlock(string tooltipString)
        {
            return new TextBlock()
            {
                Text = tooltipString,
                TextWrapping = TextWrapping.Wrap
            };
        }

        private void OnCloseClicked(object sender, RoutedEventArgs e)
        {
            Close();
        }
    }
}
