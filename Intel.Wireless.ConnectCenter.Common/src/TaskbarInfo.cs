using System;
using System.Drawing;
using System.Runtime.InteropServices;

namespace Intel.Wireless.ConnectCenter.Common
{
    /// <summary>
    /// Wraps the shell's app bar queries for the taskbar and scales its rectangle from device
    /// pixels to WPF units using the desktop DPI.
    /// </summary>
    class TaskbarInfo
    {

        /// <summary>
        /// Values match the ABE_* edge codes the shell writes into APPBARDATA.uEdge, and
        /// TaskbarPosition uses the same numbers so a direct cast works.
        /// </summary>
        private enum ABEdge
        {
            ABE_LEFT = 0,
            ABE_TOP = 1,
            ABE_RIGHT = 2,
            ABE_BOTTOM = 3
        }

        private enum ABMsg
        {
            ABM_NEW = 0x00000000,
            ABM_REMOVE = 0x00000001,
            ABM_QUERYPOS = 0x00000002,
            ABM_SETPOS = 0x00000003,
            ABM_GETSTATE = 0x00000004,
            ABM_GETTASKBARPOS = 0x00000005,
            ABM_ACTIVATE = 0x00000006, // lParam = TRUE/FALSE indicates if active.
            ABM_GETAUTOHIDEBAR = 0x00000007,
            ABM_SETAUTOHIDEBAR = 0x00000008, // this can fail at any time. MUST check the result
            ABM_WINDOWPOSCHANGED = 0x0000009,
            ABM_SETSTATE = 0x0000000a
        }

        private enum ABState
        {
            ABS_MANUAL = 0x00000000,
            ABS_AUTOHIDE = 0x00000001,
            ABS_ALWAYSONTOP = 0x00000002,
            ABS_AUTOHIDEANDONTOP = 0x00000003
        }

        /// <summary>
        /// http://msdn.microsoft.com/en-us/library/windows/desktop/aa894441(v=vs.85).aspx
        /// </summary>
        private struct APPBARDATA
        {
            /// <summary>
            /// Must hold the marshaled size of the struct, or SHAppBarMessage may reject the call.
            /// </summary>
            public int cbSize;
            public IntPtr hWnd;
            public int uCallbackMessage;
            public ABEdge uEdge;
            public RECT rc;
            public IntPtr lParam;
        }

        public enum DeviceCap
        {
            DRIVERVERSION = 0, // Device driver version
            TECHNOLOGY = 2, // Device classification
            HORZSIZE = 4, // Horizontal size in millimeters
            VERTSIZE = 6, // Vertical size in millimeters
            HORZRES = 8, // Horizontal width in pixels
            VERTRES = 10, // Vertical height in pixels
            BITSPIXEL = 12, // Number of bits per pixel
            PLANES = 14, // Number of planes
            NUMBRUSHES = 16, // Number of brushes the device has
            NUMPENS = 18, // Number of pens the device has
            NUMMARKERS = 20, // Number of markers the device has
            NUMFONTS = 22, // Number of fonts the device has
            NUMCOLORS = 24, // Number of colors the device supports
            PDEVICESIZE = 26, // Size required for device descriptor
            CURVECAPS = 28, // Curve capabilities
            LINECAPS = 30, // Line capabilities
            POLYGONALCAPS = 32, // Polygonal capabilities
            TEXTCAPS = 34, // Text capabilities
            CLIPCAPS = 36, // Clipping capabilities
            RASTERCAPS = 38, // Bitblt capabilities
            ASPECTX = 40, // Length of the X leg
            ASPECTY = 42, // Length of the Y leg
            ASPECTXY = 44, // Length of the hypotenuse
            SHADEBLENDCAPS = 45, // Shading and blending caps

            LOGPIXELSX = 88, // Logical pixels/inch in X
            LOGPIXELSY = 90, // Logical pixels/inch in Y

            SIZEPALETTE = 104, // Number of entries in physical palette
            NUMRESERVED = 106, // Number of reserved entries in palette
            COLORRES = 108, // Actual color resolution

            // Printing related DeviceCaps. These replace the appropriate Escapes
            PHYSICALWIDTH = 110, // Physical Width in device units
            PHYSICALHEIGHT = 111, // Physical Height in device units
            PHYSICALOFFSETX = 112, // Physical Printable Area x margin
            PHYSICALOFFSETY = 113, // Physical Printable Area y margin
            SCALINGFACTORX = 114, // Scaling factor x
            SCALINGFACTORY = 115, // Scaling factor y

            VREFRESH = 116, // Current vertical refresh rate of the display device (for displays only) in Hz
            /// <summary>
            /// The two descriptions here are swapped relative to their names, so go by the name.
            /// </summary>
            DESKTOPVERTRES = 117, // Horizontal width of entire desktop in pixels
            DESKTOPHORZRES = 118, // Vertical height of entire desktop in pixels
            BLTALIGNMENT = 119 // Preferred blt alignment
        }

        /// <summary>
        /// Numbering follows ABEdge rather than declaration order, since GetTaskbarPosition casts
        /// uEdge straight to this type.
        /// </summary>
        public enum TaskbarPosition
        {
            //
            // Summary:
            //     Docked to the left of the screen
            Left = 0,
            //
            // Summary:
            //     Docked to the right of the screen
            Right = 2,
            //
            // Summary:
            //     Docked to the top of the screen
            Top = 1,
            //
            // Summary:
            //     Docked to the bottom of the screen
            Bottom = 3
        }

        /// <summary>
        /// Flags from ABM_GETSTATE, so 0x3 means auto-hide and always-on-top together; an equality
        /// test against AutoHide alone misses that combined value.
        /// </summary>
        public enum TaskbarState
        {
            /*  Default display style */
            None = 0,

            /*  Automatically minimizes when it is not in use */
            AutoHide = 0x1,

            /* Always shows at the top of the desktop windows */
            AlwaysOnTop = 0x2
        }

        [StructLayout(LayoutKind.Sequential)]
        private struct RECT
        {
            public int left;
            public int top;
            public int right;
            public int bottom;
        }

        /// <summary>
        /// http://msdn.microsoft.com/en-us/library/windows/desktop/bb762934(v=vs.85).aspx
        /// </summary>
        [DllImport("shell32.dll")]
        private static extern IntPtr SHAppBarMessage(ABMsg dwMessage, [In][Out] ref APPBARDATA pData);

        /// <summary>
        /// http://msdn.microsoft.com/en-us/library/windows/desktop/ms633499(v=vs.85).aspx
        /// </summary>
        [DllImport("user32.dll", CharSet = CharSet.Unicode)]
        private static extern IntPtr FindWindow(string lpClassName, string lpWindowName);

        /// <summary>
        /// http://msdn.microsoft.com/en-us/library/windows/desktop/dd144877(v=vs.85).aspx
        /// </summary>
        [DllImport("gdi32.dll")]
        static extern int GetDeviceCaps(IntPtr hdc, int nIndex);

        /// <summary>
        /// http://msdn.microsoft.com/en-us/library/windows/desktop/ms633504(v=vs.85).aspx
        /// </summary>
        [DllImport("user32.dll")]
        private static extern IntPtr GetDesktopWindow();

        /// <summary>
        /// http://msdn.microsoft.com/en-us/library/windows/desktop/dd144871(v=vs.85).aspx
        /// </summary>
        [DllImport("user32.dll")]
        private static extern IntPtr GetDC(IntPtr ptr);

        /// <summary>
        /// http://msdn.microsoft.com/en-us/library/windows/desktop/dd162920(v=vs.85).aspx
        /// </summary>
        [DllImport("user32.dll")]
        private static extern int ReleaseDC(IntPtr hWnd, IntPtr hDC);

        private static APPBARDATA CreateAppBarData()
        {
            var data = new APPBARDATA();
            // The taskbar window is located by its class name "Shell_TrayWnd".
            data.hWnd = FindWindow("Shell_TrayWnd", "");
            data.cbSize = Marshal.SizeOf(data);

            return data;
        }

        private static APPBARDATA GetTaskbarData()
        {
            APPBARDATA data = CreateAppBarData();
            SHAppBarMessage(ABMsg.ABM_GETTASKBARPOS, ref data);
            return data;
        }

        public static TaskbarState GetTaskbarState()
        {
            APPBARDATA data = CreateAppBarData();
            // The state comes back as the return value, not in the struct.
            return (TaskbarState)(int)SHAppBarMessage(ABMsg.ABM_GETSTATE, ref data);
        }

        public static Point GetTaskbarLocation()
        {
            APPBARDATA data = GetTaskbarData();
            float dpiScale = GetDesktopDPIPercent();

            // Dividing by the scale turns device pixels into WPF units; at 144 DPI the scale is
            // 1.5, so a left of 1920 becomes 1280.
            int x = (int)((data.rc.left / dpiScale));
            int y = (int)((data.rc.top / dpiScale));
            return new Point(x, y);
        }

        public static TaskbarPosition GetTaskbarPosition()
        {
            APPBARDATA data = GetTaskbarData();
            return (TaskbarPosition)data.uEdge;
        }

        public static Size GetTaskbarSize()
        {
            APPBARDATA data = GetTaskbarData();
            float dpiScale = GetDesktopDPIPercent();
            // Every edge is scaled before subtracting, so the size is in the same units as
            // GetTaskbarLocation. A bar from (0,1040) to (1920,1080) at 1.0 gives 1920 by 40.
            int x = (int)((data.rc.left / dpiScale));
            int y = (int)((data.rc.top / dpiScale));
            int right = (int)((data.rc.right / dpiScale));
            int bottom = (int)((data.rc.bottom / dpiScale));
            return new Size(right - x, bottom - y);
        }

        public static float GetDesktopDPIPercent()
        {
            // 96 DPI is the 100% baseline, so 120 DPI returns 1.25.
            return TaskbarInfo.GetDesktopDPI() / 96f;
        }

        /// <summary>
        /// Reads only the horizontal DPI of the desktop DC and assumes the vertical one is equal.
        /// The DC from GetDC is released once the DPI is read.
        /// </summary>
        public static int GetDesktopDPI()
        {
            IntPtr hWnd = TaskbarInfo.GetDesktopWindow();
            IntPtr hdc = TaskbarInfo.GetDC(hWnd);
            int currentDPI = GetDeviceCaps(hdc, (int)TaskbarInfo.DeviceCap.LOGPIXELSX);
            TaskbarInfo.ReleaseDC(hWnd, hdc);
            return currentDPI;
        }
    }
}
