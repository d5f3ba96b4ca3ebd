/*
 * An invitation prompt that shows who is inviting, an accept button whose label counts down the
 * seconds left, and a reject button. Show fills in the content and buttons on the UI thread, makes
 * the dialog visible and starts a one-second timer. Each tick decrements TimeLeft and relabels the
 * accept button, and when TimeLeft reaches zero the invitation is rejected just as if reject had
 * been clicked. Accepting or rejecting hides the dialog, stops the timer and calls the matching
 * trigger passed to Show. The content and button setters are private, so Show is the only way to
 * configure the dialog.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.ComponentModel;
using System.Timers;
using ShareLink.Utility;

namespace ShareLink.Dialog
{
    /// <summary>
    /// ButtonClickTrigger is shared by the dialogs in this namespace, and each dialog passes itself
    /// as the context.
    /// </summary>
    public delegate void ButtonClickTrigger(Object context);

	/// <summary>
	/// Interaction logic for InvitationConfirmDialog.xaml
	/// </summary>
	public partial class InvitationConfirmDialog : UserControl, INotifyPropertyChanged
	{
		/* Logging
		 */
		private const string TAG = "InvitationConfirmDialog";

        /* Delegate Message Handler
         */
        public delegate void EventHandler(Message msg);

        /* Constant
         */
        private const int INVITATION_TIMEOUT = 30;   // 30s
        /// <summary>
        /// With a 1000 ms interval and a start of 30, the countdown takes 30 ticks, about 30
        /// seconds, to reach zero.
        /// </summary>
        private const int UPDATE_INTERVAL = 1000;   // 1s

        /* Property Changed Enent Handler
         */
        public event PropertyChangedEventHandler PropertyChanged = delegate { };

        /* Button Click Event Handler
         */
        public event ButtonClickTrigger NegativeButtonClickTrigger = delegate { };
        /// <summary>
        /// Starting with an empty delegate lets the click handlers invoke these without a null
        /// check. SetPositiveButton and SetNegativeButton replace their trigger, so each Show
        /// answers only its own invitation; SetNeutralButton adds its trigger.
        /// </summary>
        public event ButtonClickTrigger NeutralButtonClickTrigger = delegate { };
        public event ButtonClickTrigger PositiveButtonClickTrigger = delegate { };

        /* Dialog Content Type
         */
        private enum DialogType
        { None = -1, Text, Progress };
        /// <summary>
        /// Type mirrors DialogContent.SelectedIndex: Text is 0, Progress is 1, and None leaves
        /// nothing selected.
        /// </summary>
        private DialogType Type = DialogType.None;

        /* Dialog Content Property
         */
        public string Title
        {
            get
            {
                // With no title set, the localized application title is shown.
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
                // With no negative text set, the localized OK text is used as the label.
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
        private string title;
        private string contentText;
        private string neutralText;
        private string negativeText;
        private string positiveText;
        private string progressText;
        private double progressMaximum;
        private double progressValue;

        /* Timer
         */
        private int TimeLeft = INVITATION_TIMEOUT;
        /// <summary>
        /// This holds the timer of the latest Show, so the accept and reject paths can stop it.
        /// </summary>
        private Timer mTimer;

		public InvitationConfirmDialog()
        {
			this.InitializeComponent();

            this.Visibility = Visibility.Hidden;
		}

        /* Set Message Content
         */
        private void SetDialogType(DialogType type)
        {
            // Invoke marshals the change to the UI thread and blocks until it is applied.
            Application.Current.Dispatcher.Invoke(delegate
            {
                Type = type;
                DialogContent.SelectedIndex = (int)Type;
            });
        }

        private void SetTitle(string title)
        {
            this.title = title;
            PropertyChanged(this, new PropertyChangedEventArgs("Title"));
        }

        private void SetContent(string content)
        {
            contentText = content;
            PropertyChanged(this, new PropertyChangedEventArgs("ContentText"));
            SetDialogType(DialogType.Text);
        }

        private void SetContent(string content, double progressMaximum)
        {
            progressText = content;
            this.progressMaximum = progressMaximum;
            PropertyChanged(this, new PropertyChangedEventArgs("ProgressText"));
            PropertyChanged(this, new PropertyChangedEventArgs("ProgressMaximum"));
            SetDialogType(DialogType.Progress);
        }

        private void AddProgress(double progressValue)
        {
            Application.Current.Dispatcher.Invoke(delegate
            {
                this.progressValue += progressValue;
                PropertyChanged(this, new PropertyChangedEventArgs("ProgressValue"));
            });
        }

        private void SetNegativeButton(string negativeText, ButtonClickTrigger trigger)
        {
            this.negativeText = negativeText;
            if (trigger != null)
            {
                NegativeButtonClickTrigger = trigger;
            }
            PropertyChanged(this, new PropertyChangedEventArgs("NegativeText"));
        }

        private void SetNeutralButton(string neutralText, ButtonClickTrigger trigger)
        {
            this.neutralText = neutralText;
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
                // A null trigger keeps the current one, and UpdateTimeLeft relies on this when it
                // only relabels the button.
                PositiveButtonClickTrigger = trigger;
            }
            PropertyChanged(this, new PropertyChangedEventArgs("PositiveText"));
        }

        /* API
         */
        public void Show(string invitee,
                         ButtonClickTrigger positive, ButtonClickTrigger negative)
        {
            // TimeLeft is reset before the label is built, so each Show starts its countdown at
            // 30.
            TimeLeft = INVITATION_TIMEOUT;
            // All UI setup runs inside one Invoke, and the nested Invoke in SetDialogType runs at
            // once because it is already on the UI thread.
            Application.Current.Dispatcher.Invoke(delegate
            {
                // STR_RECEIVE_INVITATION is a format string that takes the invitee, and
                // STR_ACCEPT_INVITATION takes the seconds left.
                SetContent(string.Format(SystemUtil.GetString("STR_RECEIVE_INVITATION"), invitee));
                SetPositiveButton(string.Format(SystemUtil.GetString("STR_ACCEPT_INVITATION"),
                                                TimeLeft),
                                  positive);
                SetNegativeButton(SystemUtil.GetString("STR_REJECT_INVITATION"), negative);
                this.Visibility = Visibility.Visible;
            });
            // The timer starts after the dialog is visible, so the first tick, a second later,
            // changes the label from 30 to 29.
            InitTimer();
        }

        /// <summary>
        /// Hide only changes visibility and leaves the timer running, so the accept and reject
        /// paths stop it themselves.
        /// </summary>
        public void Hide()
        {
            Application.Current.Dispatcher.Invoke(delegate
            {
                this.Visibility = Visibility.Hidden;
            });
        }

        /* Event Handlers
         */
        private void OnNegativeButtonClick(object sender, RoutedEventArgs e)
        {
            // Clicking reject takes the same path as a timeout.
            RejectInvitation();
        }

        private void OnNeutralButtonClick(object sender, RoutedEventArgs e)
        {
            Hide();
            NeutralButtonClickTrigger(this);
        }

        private void OnPositiveButtonClick(object sender, RoutedEventArgs e)
        {
            Hide();
            // Stopping the timer keeps a later tick from counting down to zero and firing the
            // reject trigger after the invitation was accepted.
            mTimer.Stop();
            PositiveButtonClickTrigger(this);
        }
        
        /* Business Logic
         */
        private void RejectInvitation()
        {
            // The reject button and the timeout both come here, so both hide the dialog, stop the
            // countdown and call the negative trigger passed to Show.
            Hide();
            mTimer.Stop();
            NegativeButtonClickTrigger(this);
        }

        private void InitTimer()
        {
            // System.Timers.Timer raises Elapsed on a thread-pool thread, so UpdateTimeLeft
            // marshals to the UI thread. The timer of an earlier Show stops, so it no longer counts
            // this invitation down.
            if (mTimer != null)
            {
                mTimer.Stop();
            }
            mTimer = new Timer(UPDATE_INTERVAL);
            // With AutoReset set, the timer fires every second until it is stopped, instead of
            // only once.
            mTimer.Elapsed += UpdateTimeLeft;
            mTimer.AutoReset = true;
            mTimer.Start();
        }

        private void UpdateTimeLeft(Object sender, ElapsedEventArgs e)
        {
            Application.Current.Dispatcher.Invoke(delegate
            {
                // The decrement runs on the UI thread inside Invoke, so ticks and button clicks
                // are handled one at a time and never change TimeLeft at once.
                TimeLeft--;
                // Only the tick that lands exactly on zero rejects the invitation, and
                // RejectInvitation stops the timer at that point.
                if (TimeLeft == 0)
                {
                    BRIVERIADebug.WriteLine(TAG, "Timeout, reject invitation");
                    RejectInvitation();
                }
                // The label is refreshed on every tick, including the one that reaches zero, and
                // it passes a null trigger so the accept trigger from Show stays attached.
                SetPositiveButton(string.Format(SystemUtil.GetString("STR_ACCEPT_INVITATION"),
                                                TimeLeft),
                                  null); 
            });
        }
    }
}
