using System;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Interop;

namespace ShareLink.Utility
{
    public static class Win32API
    {
        [StructLayout(LayoutKind.Sequential)]
        private struct FLASHWINFO
        {
            public uint cbSize;
            public IntPtr hwnd;
            public uint dwFlags;
            public uint uCount;
            public uint dwTimeout;
        }

        private const uint FLASHW_ALL = 3;          // caption and taskbar button
        private const uint FLASHW_TIMERNOFG = 12;   // until the window comes to the foreground

        [DllImport("user32.dll")]
        [return: MarshalAs(UnmanagedType.Bool)]
        private static extern bool FlashWindowEx(ref FLASHWINFO pwfi);

        /// <summary>
        /// Flashes the window count times; uint.MaxValue flashes it until it comes to the foreground.
        /// </summary>
        public static bool FlashWindow(Window window, uint count)
        {
            FLASHWINFO info = new FLASHWINFO();
            info.cbSize = (uint)Marshal.SizeOf(typeof(FLASHWINFO));
            info.hwnd = new WindowInteropHelper(window).Handle;
            info.dwFlags = count == uint.MaxValue ? FLASHW_ALL | FLASHW_TIMERNOFG : FLASHW_ALL;
            info.uCount = count;
            info.dwTimeout = 0;
            return FlashWindowEx(ref info);
        }
    }
}
