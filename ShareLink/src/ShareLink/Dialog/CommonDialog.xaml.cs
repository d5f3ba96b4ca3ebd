/*
 * A reusable in-window dialog that starts hidden and is filled in by calls made before Show. Those
 * calls set a title, then either text content with an optional list of lines or a progress caption
 * with a maximum, and up to three buttons with click triggers. Each setter stores a field and
 * raises PropertyChanged so the XAML bindings refresh, and the content setters also pick which
 * panel DialogContent shows. Show refuses to run until a content setter has chosen a type, and
 * every button click hides the dialog before calling the triggers attached to that button.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.ComponentModel;
using ShareLink.Utility;
using System.Collections.ObjectModel;

namespace ShareLink.Dialog
{
	/// <summary>
	/// Interaction logic for CommonDialog.xaml
	/// </summary>
	public partial class CommonDialog : UserControl, INotifyPropertyChanged
	{
		/* Logging
		 */
		private const string TAG = "CommonDialog";

        /* Delegate Message Handler
         */
        public delegate void EventHandler(Message msg);

        /* Property Changed Enent Handler
         */
        public event PropertyChangedEventHandler PropertyChanged = delegate { };

        /* Button Click Event Handler
         */
        public event ButtonClickTrigger NegativeButtonClickTrigger = delegate { };
        /// <summary>
        /// Each trigger starts as an empty delegate, so the click handlers can invoke it without a
        /// null check; the Set...Button methods add with +=, so triggers from earlier calls stay
        /// attached and all of them run on a click.
        /// </summary>
        public event ButtonClickTrigger NeutralButtonClickTrigger = delegate { };
        public event ButtonClickTrigger PositiveButtonClickTrigger = delegate { };

        /* Dialog Content Type
         */
        private enum DialogType
        { None = -1, Text, Progress };
        /// <summary>
        /// None (-1) means no content has been set yet, and Show throws while it holds; the value
        /// doubles as DialogContent.SelectedIndex, so -1 selects nothing, Text selects index 0 and
        /// Progress index 1.
        /// </summary>
        private DialogType Type = DialogType.None;

        /* Dialog Content Property
         */
        public ObservableCollection<string> ContentList
        {
            // ObservableCollection raises its own change notifications, so SetContent(content,
            // list) does not need to raise PropertyChanged for this property.
            get { return contentList; }
        }
        public string Title
        {
            get
            {
                // Until SetTitle supplies a title, the localized application title is shown, and
                // SetTitle(null) brings this fallback back.
                if (title != null)
                {
                    return title;
                }
                else
                {
                    return SystemUtil.GetString("APP_TITLE_EX");
                }
            }
        }
        public string ContentText { get { return contentText; } }
        public string NegativeText
        {
            get
            {
                // With no negative text set, the localized OK text is used, so the negative button
                // has a label even if SetNegativeButton is never called.
                if (negativeText != null)
                {
                    return negativeText;
                }
                else
                {
                    return SystemUtil.GetString("STR_OK");
                }
            }
        }
        public string NeutralText { get { return neutralText; } }
        public string PositiveText { get { return positiveText; } }
        public string ProgressText { get { return progressText; } }
        public double ProgressMaximum { get { return progressMaximum; } }
        public double ProgressValue { get { return progressValue; } set { } }

        /* Dialog Content
         */
        private ObservableCollection<string> contentList = new ObservableCollection<string>();
        private string title;
        private string contentText;
        private string neutralText;
        private string negativeText;
        private string positiveText;
        private string progressText;
        private double progressMaximum;
        private double progressValue;

		public CommonDialog()
        {
			this.InitializeComponent();

            this.Visibility = Visibility.Hidden;
		}

        /* Set Message Content
         */
        private void SetDialogType(DialogType type)
        {
            // DialogContent is a WPF control, so the change is marshalled to the UI thread; Invoke
            // blocks until it is done, so callers on other threads see Type updated before Show
            // checks it.
            Application.Current.Dispatcher.Invoke(delegate
            {
                Type = type;
                DialogContent.SelectedIndex = (int)Type;
            });
        }

        public void SetTitle(string title)
        {
            this.title = title;
            PropertyChanged(this, new PropertyChangedEventArgs("Title"));
        }

        public void SetContent(string content)
        {
            contentText = content;
            PropertyChanged(this, new PropertyChangedEventArgs("ContentText"));
            SetDialogType(DialogType.Text);
        }

        public void SetContent(string content, params string[] list)
        {
            contentText = content;
            // Earlier lines are cleared first, so each call replaces the list; SetContent("x",
            // "a", "b") leaves exactly the two lines a and b, and an explicit null list leaves it
            // empty.
            contentList.Clear();
            if (list != null)
            {
                foreach (string s in list)
                {
                    contentList.Add(s);
                }
            }
            PropertyChanged(this, new PropertyChangedEventArgs("ContentText"));
            SetDialogType(DialogType.Text);

        }

        public void SetContent(string content, double progressMaximum)
        {
            // Progress content has its own caption field and leaves ContentText unchanged.
            progressText = content;
            this.progressMaximum = progressMaximum;
            PropertyChanged(this, new PropertyChangedEventArgs("ProgressText"));
            PropertyChanged(this, new PropertyChangedEventArgs("ProgressMaximum"));
            SetDialogType(DialogType.Progress);
        }

        public void AddProgress(double progressValue)
        {
            Application.Current.Dispatcher.Invoke(delegate
            {
                // This adds to the running value rather than setting it: with a maximum of 10, two
                // calls of AddProgress(2.5) leave ProgressValue at 5.
                this.progressValue += progressValue;
                PropertyChanged(this, new PropertyChangedEventArgs("ProgressValue"));
            });
        }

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
            // Setting the neutral or positive text also makes that button visible, and a null
            // trigger changes only the label.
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
            // Type starts as None, so Show throws unless a SetContent overload has run at least
            // once.
            if (Type == DialogType.None)
            {
                throw new System.Exception("No content");
            }

            Application.Current.Dispatcher.Invoke(delegate
            {
                this.Visibility = Visibility.Visible;
            });
        }

        public void Hide()
        {
            Application.Current.Dispatcher.Invoke(delegate
            {
                this.Visibility = Visibility.Hidden;
            });
        }

        private void OnNegativeButtonClick(object sender, RoutedEventArgs e)
        {
            // Hide runs before the triggers, so a trigger that calls Show again leaves the dialog
            // visible; the dialog itself is passed as the context.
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
