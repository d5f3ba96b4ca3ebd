using System;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Interop;
using WF = System.Windows.Forms;

namespace Intel.Wireless.ConnectCenter.Common
{
    /// <summary>
    /// Flashes a WPF window's taskbar button through Win32, using a WinForms timer that ticks on
    /// the UI thread.
    /// </summary>
    public class WPFFlashWindow
    {
        #region Importing the FlashWindow Win32 API

        /// <summary>
        /// Win32 API that flashes a window
        /// </summary>
        /// <param name="hwnd">the handle to the window to flash</param>
        /// <param name="bInvert">determines whether to flash the window to the oposite state
        /// (this argument is not taken into account by WPF)</param>
        // Disable Warning CS1591
        // warning CS1591: Missing XML comment for publicly visible type or member 'Type_or_Member'
        //
#pragma warning disable 1591
        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        private static extern bool FlashWindow(IntPtr hwnd, bool bInvert);
#pragma warning restore 1591

        #endregion

        #region Private variables

        private readonly WF.Timer _timer;
        private readonly Window _targetWindow;
        private bool _isFlashing;
        private int _flashCount;

        #endregion

        #region Constructor

        /// <summary>
        /// A simple constructor that configures the flashing timer
        /// </summary>
        /// <param name="targetWindow">The target Window object.</param>
        public WPFFlashWindow(Window targetWindow)
        {
            _targetWindow = targetWindow;

            _isFlashing = false;
            _flashCount = 0;

            _timer = new WF.Timer();
            // Ticks every 250 ms; together with the count limit, flashing lasts about 2.25
            // seconds.
            _timer.Interval = 250;
            _timer.Tick += new EventHandler(Timer_Tick);
        }

        #endregion

        #region Public methods

        /// <summary>
        /// Starts the flashing sequence
        /// </summary>
        public void StartFlash()
        {
            // A call made while already flashing is ignored, so the count is not reset.
            if (!_isFlashing)
            {
                _isFlashing = true;
                _flashCount = 0;
                DoFlash();
                _timer.Start();
            }
        }

        /// <summary>
        /// Stops flashing the window at the end of the current flash cycle
        /// </summary>
        public void StopFlash()
        {
            _isFlashing = false;
            _timer.Stop();
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Called every time the timer elapses
        /// </summary>
        /// <param name="sender">The timer object</param>
        private void Timer_Tick(object sender, EventArgs e)
        {
            DoFlash();
            _flashCount++;
            // With one flash at start and nine on ticks, ten toggles occur in total, an even
            // number, so the window ends in its original state.
            if (_flashCount > 8)
            {
                StopFlash();
            }
        }

        /// <summary>
        /// Causes the window to flash by calling the Win32 FlashWindow API
        /// </summary>
        private void DoFlash()
        {
            // The handle is zero until the window has been shown, and flashing a zero handle has
            // no visible effect.
            IntPtr windowHandle = new WindowInteropHelper(this._targetWindow).Handle;
            //===========================================================================
            // \\\\\\\\\
            // WPF Hack! 
            // /////////
            // For some reason WPF ignores the invert parameter and flashes the window to 
            // the opposite state!
            FlashWindow(windowHandle, true);
        } 

        #endregion
    }
}
