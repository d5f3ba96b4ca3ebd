/*
 * Asks the user whether to trust a remote device and records the answer. Show stores a
 * TrustListSQLiteItem, fills the text from a localized format containing its DeviceName and makes
 * the control visible. The positive and neutral buttons, labelled in the constructor, set the
 * item's trust state to Already_Trust or Never and insert it into TrustListSQLiteTable; the
 * negative button writes nothing. Each button hides the control and then sends a Google Analytics
 * user-operation event naming the chosen state. The title, content, progress and button setters
 * are private, so outside code drives the dialog through Show and Hide.
 */
using System;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.ComponentModel;
using ShareLink.Utility;
using ShareLink.TrustList;
using ShareLink.GoogleAnalytics;

namespace ShareLink.Dialog
{
    /// <summary>
    /// AddToTrustListDialog.xaml 的互動邏輯
    /// </summary>
    public partial class AddToTrustListDialog : UserControl, INotifyPropertyChanged
    {
        private const string TAG = "AddToTrustListDialog";
        public event PropertyChangedEventHandler PropertyChanged = delegate { };
        public event ButtonClickTrigger NegativeButtonClickTrigger = delegate { };
        public event ButtonClickTrigger NeutralButtonClickTrigger = delegate { };
        public event ButtonClickTrigger PositiveButtonClickTrigger = delegate { };
        /// <summary>
        /// Cast to the SelectedIndex of DialogContent: Text is 0 and Progress is 1.
        /// </summary>
        private enum DialogType { None = -1, Text, Progress }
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
        /// <summary>
        /// Holds the item from the latest Show. The neutral and positive handlers change the trust
        /// state on this same object and then insert it.
        /// </summary>
        private TrustListSQLiteItem RemoteDevice;

        /// <summary>
        /// The analytics instance is fetched once, when the dialog is constructed.
        /// </summary>
        private GoogleAnalyticsSDK GoogleAnalyticsSDK = GoogleAnalyticsSDK.getInstance();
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
        /// The constructor never sets a negative label, so this getter supplies the STR_OK resource
        /// for that button.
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
        /// <summary>
        /// InitializeComponent must come first because the button setters touch the PositiveButton
        /// and NeutralButton elements that the XAML creates. Passing null triggers adds no
        /// handlers, and Type stays None until Show calls SetContent.
        /// </summary>
        public AddToTrustListDialog()
        {
            InitializeComponent();
            Visibility = Visibility.Collapsed;
            SetPositiveButton(SystemUtil.GetString("STR_TRUST"), null);
            SetNeutralButton(SystemUtil.GetString("STR_NEVER"), null);
        }
        /// <summary>
        /// Called from inside Show's dispatcher delegate, so this nested Invoke runs immediately on
        /// the UI thread.
        /// </summary>
        private void SetDialogType(DialogType type)
        {
            Application.Current.Dispatcher.Invoke(new Action(() =>
            {
                Type = type;
                DialogContent.SelectedIndex = (int)Type;
            }));
        }

        private void SetTitle(string title)
        {
            this.title = title;
            PropertyChanged(this, new PropertyChangedEventArgs("Title"));
        }

        private void SetContent(string content)
        {
            this.contentText = content;
            PropertyChanged(this, new PropertyChangedEventArgs("ContentText"));
            // Switching to Text selects index 0, the plain message view.
            SetDialogType(DialogType.Text);
        }

        private void SetContent(string content, double progressMaximum)
        {
            this.progressText = content;
            this.progressMaximum = progressMaximum;
            PropertyChanged(this, new PropertyChangedEventArgs("ProgressText"));
            PropertyChanged(this, new PropertyChangedEventArgs("ProgressMaximum"));
            SetDialogType(DialogType.Progress);
        }

        private void AddProgress(double progressValue)
        {
            Application.Current.Dispatcher.Invoke(new Action(() =>
            {
                this.progressValue += progressValue;
                PropertyChanged(this, new PropertyChangedEventArgs("ProgressValue"));
            }));
        }

        /// <summary>
        /// Triggers passed in are added to the existing ones rather than replacing them.
        /// </summary>
        private void SetNegativeButton(string negativeText, ButtonClickTrigger trigger)
        {
            this.negativeText = negativeText;
            if (trigger != null)
            {
                NegativeButtonClickTrigger += trigger;
            }
            PropertyChanged(this, new PropertyChangedEventArgs("NegativeText"));
        }

        private void SetNeutralButton(string neutralText, ButtonClickTrigger trigger)
        {
            this.neutralText = neutralText;
            // The button is made visible as part of configuring it; nothing in this class
            // collapses it again.
            NeutralButton.Visibility = Visibility.Visible;
            if (trigger != null)
            {
                NeutralButtonClickTrigger += trigger;
            }
            PropertyChanged(this, new PropertyChangedEventArgs("NeutralText"));
        }

        private void SetPositiveButton(string positiveText, ButtonClickTrigger trigger)
        {
            this.positiveText = positiveText;
            PositiveButton.Visibility = Visibility.Visible;
            if (trigger != null)
            {
                PositiveButtonClickTrigger += trigger;
            }
            PropertyChanged(this, new PropertyChangedEventArgs("PositiveText"));
        }

        public void Show(TrustListSQLiteItem item)
        {
            // Any failure inside is swallowed, such as a null item or a bad format string.
            // RemoteDevice may already hold the new item while the dialog keeps its previous
            // visibility.
            try
            {
                // All three steps run in one dispatcher call, so RemoteDevice is set before the
                // text changes and the control appears. A second Show before the user answers
                // replaces RemoteDevice, and the answer then applies to the newer item.
                Application.Current.Dispatcher.Invoke(new Action(() =>
                {
                    RemoteDevice = item;
                    // STR_TRUST_DEVICE is the format string, and the item's DeviceName is its
                    // single argument.
                    SetContent(string.Format(SystemUtil.GetString("STR_TRUST_DEVICE"), item.DeviceName));
                    Visibility = Visibility.Visible;
                }));
            }
            catch
            {
            }
        }

        public void Hide()
        {
            Application.Current.Dispatcher.Invoke(new Action(() =>
            {
                Visibility = Visibility.Collapsed;
            }));
        }
        /// <summary>
        /// Declining stores nothing in the trust table; it only reports TrustState.None as the
        /// user's choice.
        /// </summary>
        private void OnNegativeButtonClick(object sender, RoutedEventArgs e)
        {
            Hide();
            GoogleAnalyticsSDK.sendEvent(true, GoogleAnalytics.Category.UserOperation.ToString(),
                                              GoogleAnalytics.UserOperation.TrustList.ToString(),
                                              TrustState.None.ToString());
        }
        private void OnNeutralButtonClick(object sender, RoutedEventArgs e)
        {
            // Hiding first removes the prompt before the database write and analytics call, which
            // run on the UI thread inside this handler.
            Hide();
            // The state is set on the shared item before Insert, so the stored row carries Never.
            RemoteDevice.SetTrustState(TrustState.Never);
            TrustListSQLiteTable.Insert(RemoteDevice);
            GoogleAnalyticsSDK.sendEvent(true, GoogleAnalytics.Category.UserOperation.ToString(),
                                               GoogleAnalytics.UserOperation.TrustList.ToString(),
                                               TrustState.Never.ToString());
        }
        private void OnPositiveButtonClick(object sender, RoutedEventArgs e)
        {
            Hide();
            // Same sequence as the neutral button, but the inserted item carries Already_Trust.
            RemoteDevice.SetTrustState(TrustState.Already_Trust);
            TrustListSQLiteTable.Insert(RemoteDevice);
            // The event label is the trust state just stored, which keeps the reported choice in
            // step with the table.
            GoogleAnalyticsSDK.sendEvent(true, GoogleAnalytics.Category.UserOperation.ToString(),
                                               GoogleAnalytics.UserOperation.TrustList.ToString(),
                                               TrustState.Already_Trust.ToString());

        }
    }
}
