/*
 * Hosts one toast's content in a window placed beside the taskbar, counts down a timeout, and
 * fades out before it really closes. The constructor links the content back through ToastContainer
 * and starts both the timeout and a repeating sound timer. Loaded then positions the window from
 * TaskbarInfo and the stack offsets ToastManager reports. A close request first plays the
 * FormFadeOut storyboard and cancels itself. When the fade ends, the content hears of a timeout if
 * one caused it, and RemoveToast closes for real. Mouse movement resets the countdown and stops a
 * running fade.
 */
using Intel.Wireless.ConnectCenter.Common;
using System;
using System.ComponentModel;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media.Animation;
using System.Windows.Threading;

namespace Intel.Wireless.ConnectCenter.Common
{
    public partial class ToastDialog : Window
    {
        /// <summary>
        /// Its Tick closes the toast. An interval of zero means no timeout, which Refresh checks.
        /// </summary>
        private readonly DispatcherTimer _timeoutToastTimer;
        /// <summary>
        /// Set by the timeout tick and cleared by mouse movement; read when the fade ends to decide
        /// whether the content is told of a timeout.
        /// </summary>
        private bool _bTimeout;
        /// <summary>
        /// Once true, OnWindowClosing lets the close through instead of starting the fade again.
        /// </summary>
        private bool _bCloseCompleted;
        private Storyboard _storyboard;
        private Timer _soundTimer;

        public IDesktopToast ToastContent { get; set; }
        public IMetroToast ToastMetro { get; set; }

        public ToastDialog(IDesktopToast toastContent)
        {
            ToastContent = toastContent;
            // Set first so the content's button handlers can reach this window to remove it.
            ToastContent.ToastContainer = this;
            ToastMetro = null;

            InitializeComponent();

            ToastContentPlaceholder.Content = (UIElement)toastContent;

            Loaded += OnLoaded;

            _timeoutToastTimer = new DispatcherTimer();
            _timeoutToastTimer.Tick += OnTimeoutToastTimerTick;

            // The setter starts the countdown at once, so the timeout runs from construction, not
            // from when the window appears.
            TimeoutInterval = ToastContent.ToastTimeout;

            Title = ToastContent.ToastTitleText;
            TitleBarText.Text = ToastContent.ToastTitleText;
            TitleBarIcon.Source = ToastContent.ToastTitleIconSource;

            StartSoundTimer();
        }

        protected void OnLoaded(object sender, RoutedEventArgs e)
        {
            // hide the window while we move it. In cases of multiple toasts it looks ugly if you don't
            Opacity = 0;
            // Positioning waits for Loaded because ActualWidth and ActualHeight stay zero until
            // layout has run.
            SetInitialWindowPosition(this);
            // show it once it's in the new position
            Opacity = 1;
        }

        /// <summary>
        /// ToastManager's offset is added for a left or top bar and subtracted for a right or
        /// bottom one, so toasts stack away from the bar; an auto-hidden bar's thickness is not
        /// stepped over.
        /// </summary>
        public static void SetInitialWindowPosition(Window w)
        {
            // Set initial window location
            var size = TaskbarInfo.GetTaskbarSize();
            var location = TaskbarInfo.GetTaskbarLocation();
            var barState = TaskbarInfo.GetTaskbarState();
            TaskbarInfo.TaskbarPosition barPosition = TaskbarInfo.GetTaskbarPosition();
            double windowY = 0;
            double windowX = 0;
            double stackEdge = 0;
            switch (barPosition)
            {
                case TaskbarInfo.TaskbarPosition.Left:
                    windowY = location.Y + size.Height - w.ActualHeight;
                    stackEdge = location.X + ToastManager.FindRightOfRightMostToast(w);
                    if (TaskbarInfo.TaskbarState.AutoHide == barState)
                    {
                        windowX = stackEdge;
                    }
                    else
                    {
                        windowX = stackEdge + size.Width;
                    }
                    break;
                case TaskbarInfo.TaskbarPosition.Bottom:
                    // Example: bottom bar, not hidden, at Y 1040, size 1920x40, window 300x100,
                    // offset 0: stackEdge 1040, windowY 1040-100-5 = 935, windowX 1920-300 = 1620;
                    // auto-hidden gives windowY 1040+40-100-5 = 975.
                    stackEdge = location.Y - ToastManager.FindTopOfTopMostToast(location.Y, w);
                    if (TaskbarInfo.TaskbarState.AutoHide == barState)
                    {
                        windowY = stackEdge + size.Height - w.ActualHeight - 5;
                    }
                    else
                    {
                        windowY = stackEdge - w.ActualHeight - 5;
                    }
                    // Right-to-left UI cultures put the toast at the left screen edge instead of
                    // the bar's right end.
                    if (CultureInfo.CurrentUICulture.TextInfo.IsRightToLeft)
                    {
                        windowX = 0;
                    }
                    else
                    {
                        windowX = location.X + size.Width - w.ActualWidth;
                    }
                    break;
                case TaskbarInfo.TaskbarPosition.Right:

                    windowY = location.Y + size.Height - w.ActualHeight;
                    stackEdge = location.X - ToastManager.FindLeftOfLeftMostToast(location.X, w);
                    if (TaskbarInfo.TaskbarState.AutoHide == barState)
                    {
                        windowX = stackEdge + size.Width - w.ActualWidth;
                    }
                    else
                    {
                        windowX = stackEdge - w.ActualWidth;
                    }
                    break;
                case TaskbarInfo.TaskbarPosition.Top:
                    stackEdge = location.Y + ToastManager.FindBottomOfBottomMostToast(w);
                    if (TaskbarInfo.TaskbarState.AutoHide == barState)
                    {
                        windowY = stackEdge;
                    }
                    else
                    {
                        windowY = stackEdge + size.Height;
                    }
                    if (CultureInfo.CurrentUICulture.TextInfo.IsRightToLeft)
                    {
                        windowX = 0;
                    }
                    else
                    {
                        windowX = location.X + size.Width - w.ActualWidth;
                    }
                    break;
            }
            w.Top = windowY;
            w.Left = windowX;
        }

        protected void Refresh()
        {
            // Stop then Start restarts the full interval; a zero interval means the timeout was
            // turned off, so the timer stays stopped.
            if (_timeoutToastTimer.Interval.Ticks > 0)
            {
                _timeoutToastTimer.Stop();
                _timeoutToastTimer.Start();
            }
        }

        public void RemoveToast()
        {
            StopSoundTimer();

            // Set before Close so OnWindowClosing does not cancel this close and restart the fade.
            _bCloseCompleted = true;
            ToastManager.Instance.ToastClosing(this);
            Close();

            // ToastMetro is null unless a caller assigns it, so only then is the companion toast
            // removed too.
            if (ToastMetro != null)
            {
                ToastMetro.RemoveMetroToast();
            }
        }

        public void Cleanup()
        {
        }

        public int TimeoutInterval
        {
            set
            {
                if (value > 0)
                {
                    _timeoutToastTimer.Interval = TimeSpan.FromMilliseconds(value);
                    _timeoutToastTimer.Start();
                }
                else
                {
                    _timeoutToastTimer.Stop();
                }
            }
        }

        private void OnTimeoutToastTimerTick(object sender, EventArgs e)
        {
            _timeoutToastTimer.Stop();
            _bTimeout = true;
            // Close goes through OnWindowClosing, which starts the fade; the timeout response is
            // sent only once the fade completes, and only if _bTimeout is still set.
            Close();

            // If we don't stop the timeout toast timer, HandleTimeOutOccurred can be called multiple times.  When this happens, it can pop new toasts
            //  but doesn't attach handlers properly.  This displays a grid of toasts with no content.  Bad stuffs.
        }

        protected void OnStoryboardMoveAnimationCompleted(object sender, EventArgs e)
        {
        }

        protected void OnStoryboardFormFadeOutCompleted(object sender, EventArgs e)
        {
            if (_bTimeout)
            {
                ToastContent.HandleTimeOutOccurred();
            }

            RemoveToast();
        }

        private void OnMouseMove(object sender, MouseEventArgs e)
        {
            _bTimeout = false;

            Refresh();

            // Stopping the fade leaves the window open, since OnWindowClosing cancelled the close
            // that began it; the restarted timer will try again.
            if (_storyboard != null)
            {
                _storyboard.Stop();
                _storyboard = null;
            }
        }

        private void OnWindowClosing(object sender, CancelEventArgs e)
        {
            if (!_bCloseCompleted)
            {
                // First close request: play the fade and cancel. The fade's end calls RemoveToast,
                // whose second Close passes straight through.
                _storyboard = (Storyboard)FindResource("FormFadeOut");
                if (_storyboard != null)
                {
                    _storyboard.Begin();
                    e.Cancel = true;
                }
            }

            // Stopped on every close request, including the cancelled one, so no second tick
            // arrives during the fade.
            _timeoutToastTimer.Stop();
        }

        private void StartSoundTimer()
        {
            if (!RegistryCurrentUserSettings.DoNotDisturb)
            {
                //Use a timer to play the toast sound every 10 seconds.
                if (_soundTimer == null)
                {
                    // First buzz after 500 ms, then every 10 seconds until StopSoundTimer; the
                    // callback runs on a thread-pool thread.
                    _soundTimer = new Timer(OnSoundTimerTick, null, TimeSpan.FromMilliseconds(500), TimeSpan.FromSeconds(10));
                }
                else
                {
                    _soundTimer.Change(TimeSpan.FromMilliseconds(500), TimeSpan.FromSeconds(10));
                }
            }
        }

        private void StopSoundTimer()
        {
            if (_soundTimer != null)
            {
                // -1 turns off both due time and period without disposing, so StartSoundTimer can
                // reuse the timer through Change.
                _soundTimer.Change(-1, -1);
            }
        }

        private void OnSoundTimerTick(object obj)
        {
            //play the toast sound
            SoundEffects.Play(SoundEffects.SoundEffectsEnum.Buzz);
        }

        public void OnMouseDown(object sender, MouseButtonEventArgs e)
        {
            ToastContent.HandleMouseClick();
        }

        public void RespondWithRejection()
        {
            ToastContent.RespondWithRejection();
        }
    }
}
