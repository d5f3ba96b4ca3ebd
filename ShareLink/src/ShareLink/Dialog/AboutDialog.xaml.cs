/*
 * Shows an about box as a WPF user control. The constructor formats the version string, switches
 * the content selector to the custom view and starts collapsed. Each method that stores a text or
 * progress value raises PropertyChanged so the XAML bindings reread the getters, and some getters
 * fall back to localized resources when their field is null. Button clicks hide the control first
 * and then raise the matching trigger event. Visibility and content-type changes go through the
 * application dispatcher.
 */
using System;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.ComponentModel;
using ShareLink.Utility;

namespace ShareLink.Dialog
{
    /// <summary>
    /// AboutDialog.xaml 的互動邏輯
    /// </summary>
    public partial class AboutDialog : UserControl, INotifyPropertyChanged
    {
        private const string TAG = "AboutDialog";
        /// <summary>
        /// Starting each event with an empty delegate lets the click handlers and setters raise it
        /// without checking for null.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged = delegate { };
        public event ButtonClickTrigger NegativeButtonClickTrigger = delegate { };
        public event ButtonClickTrigger NeutralButtonClickTrigger = delegate { };
        public event ButtonClickTrigger PositiveButtonClickTrigger = delegate { };
        /// <summary>
        /// Each value is cast to the SelectedIndex of DialogContent: Text is 0, Progress is 1 and
        /// CustomView is 2. None (-1) means no content has been chosen, and Show rejects it.
        /// </summary>
        private enum DialogType { None = -1, Text, Progress, CustomView }
        public delegate void EventHandler(Message msg);
        private DialogType Type = DialogType.None;
        private string title = null;
        private string contentText = null;
        private string neutralText = null;
        private string negativeText = null;
        private string positiveText = null;
        private string progressText = null;
        private double progressMaximum = 0;
        private double progressValue = 0;
        private string versionName;
        /// <summary>
        /// When no title is set, the getter falls back to the APP_TITLE_EX resource, so
        /// SetTitle(null) restores the default.
        /// </summary>
        public string Title
        {
            get
            {
                if (title != null)
                {
                    return title;
                }
                return SystemUtil.GetString("APP_TITLE_EX");
            }
        }
        public string ContentText
        {
            get
            {
                return contentText;
            }
        }
        /// <summary>
        /// Falls back to the STR_OK resource, so the negative button has a label even when no text
        /// was ever given.
        /// </summary>
        public string NegativeText
        {
            get
            {
                if (negativeText != null)
                {
                    return negativeText;
                }
                return SystemUtil.GetString("STR_OK");
            }
        }
        public string NeutralText
        {
            get
            {
                return neutralText;
            }
        }
        public string PositiveText
        {
            get
            {
                return positiveText;
            }
        }
        public string ProgressText
        {
            get
            {
                return progressText;
            }
        }
        public double ProgressMaximum
        {
            get
            {
                return progressMaximum;
            }
        }
        /// <summary>
        /// The value changes only through AddProgress; the setter leaves the field as it is.
        /// </summary>
        public double ProgressValue
        {
            get
            {
                return progressValue;
            }
            set
            {
            }
        }

        public string VersionName
        {
            get
            {
                return versionName;
            }
        }

        public AboutDialog()
        {
            // Runs before InitializeComponent, so the field already holds the formatted text when
            // the bindings first read VersionName.
            InitVersionName();
            InitializeComponent();
            // Selects index 2 and moves Type off None, so a later Show does not throw.
            SetDialogType(DialogType.CustomView);
            Visibility = Visibility.Collapsed;
        }

        private void InitVersionName()
        {
            // STR_VERSION is the format string, and the product version is its single argument.
            versionName = string.Format(SystemUtil.GetString("STR_VERSION"), SystemUtil.GetProductVersion());
            PropertyChanged(this, new PropertyChangedEventArgs("VersionName"));

        }
        private void SetDialogType(DialogType type)
        {
            // Dispatcher.Invoke is synchronous, so Type is already updated for Show's check when a
            // background-thread caller returns from here.
            Application.Current.Dispatcher.Invoke(new Action(() =>
            {
                Type = type;
                DialogContent.SelectedIndex = (int)Type;
            }));
        }

        public void SetTitle(string title)
        {
            this.title = title;
            PropertyChanged(this, new PropertyChangedEventArgs("Title"));
        }

        public void SetContent(string content)
        {
            this.contentText = content;
            PropertyChanged(this, new PropertyChangedEventArgs("ContentText"));
            SetDialogType(DialogType.Text);
        }

        /// <summary>
        /// This overload fills ProgressText, not ContentText. It does not reset progressValue, so
        /// after AddProgress(3) twice a new progress run still starts at 6.
        /// </summary>
        public void SetContent(string content, double progressMaximum)
        {
            this.progressText = content;
            this.progressMaximum = progressMaximum;
            PropertyChanged(this, new PropertyChangedEventArgs("ProgressText"));
            PropertyChanged(this, new PropertyChangedEventArgs("ProgressMaximum"));
            SetDialogType(DialogType.Progress);
        }

        public void AddProgress(double progressValue)
        {
            Application.Current.Dispatcher.Invoke(new Action(() =>
            {
                // Increments accumulate. For example, AddProgress(2) followed by AddProgress(3)
                // gives 5 against ProgressMaximum. Doing the addition on the UI thread serializes
                // callers from different threads.
                this.progressValue += progressValue;
                PropertyChanged(this, new PropertyChangedEventArgs("ProgressValue"));
            }));
        }

        /// <summary>
        /// Handlers are added, not replaced, so two calls with different triggers make both run on
        /// one click. Unlike the other two button setters, this one leaves the button's visibility
        /// unchanged.
        /// </summary>
        public void SetNegativeButton(string negativeText, ButtonClickTrigger trigger)
        {
            this.negativeText = negativeText;
            if (trigger != null)
            {
                NegativeButtonClickTrigger += trigger;
            }
            PropertyChanged(this, new PropertyChangedEventArgs("NegativeText"));
        }

        public void SetNeutralButton(string neutralText, ButtonClickTrigger trigger)
        {
            this.neutralText = neutralText;
            // The button is made visible as part of configuring it, and nothing in this class
            // collapses it again.
            NeutralButton.Visibility = Visibility.Visible;
            if (trigger != null)
            {
                NeutralButtonClickTrigger += trigger;
            }
            PropertyChanged(this, new PropertyChangedEventArgs("NeutralText"));
        }

        public void SetPositiveButton(string positiveText, ButtonClickTrigger trigger)
        {
            this.positiveText = positiveText;
            PositiveButton.Visibility = Visibility.Visible;
            if (trigger != null)
            {
                PositiveButtonClickTrigger += trigger;
            }
            PropertyChanged(this, new PropertyChangedEventArgs("PositiveText"));
        }

        public void Show()
        {
            // The check runs on the calling thread before any dispatcher work.
            if (Type == DialogType.None)
            {
                throw new Exception("No content");
            }
            Application.Current.Dispatcher.Invoke(new Action(() =>
            {
                Visibility = Visibility.Visible;
            }));
        }
        public void Hide()
        {
            Application.Current.Dispatcher.Invoke(new Action(() =>
            {
                Visibility = Visibility.Collapsed;
            }));
        }
        private void OnNegativeButtonClick(object sender, RoutedEventArgs e)
        {
            // Hiding before raising the trigger means a handler that calls Show again leaves the
            // dialog visible.
            Hide();
            NegativeButtonClickTrigger(this);
        }
        private void OnNeutralButtonClick(object sender, RoutedEventArgs e)
        {
            Hide();
            NeutralButtonClickTrigger(this);
        }
        private void OnPositiveButtonClick(object sender, RoutedEventArgs e)
        {
            Hide();
            PositiveButtonClickTrigger(this);
        }
    }
}
