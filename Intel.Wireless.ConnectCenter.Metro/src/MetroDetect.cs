namespace Intel.Wireless.ConnectCenter.Metro
{
    using System;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Class to manage Metro-related methods
    /// </summary>
    public class MetroDetect
    {
        /// <summary>
        /// Declares only the parameters used here; returns false when enumeration is stopped early
        /// by the callback or fails, and that result is ignored below.
        /// </summary>
        [DllImport("user32.dll")]
        static extern bool EnumDisplayMonitors(IntPtr hdc, IntPtr lprcClip, MonitorEnumDelegate lpfnEnum, IntPtr dwData);

        /// <summary>
        /// Returning false from this callback stops EnumDisplayMonitors from visiting further
        /// monitors.
        /// </summary>
        delegate bool MonitorEnumDelegate(IntPtr hMonitor, IntPtr hdcMonitor, ref Rect lprcMonitor, IntPtr dwData);

        /// <summary>
        /// Field order must match the native RECT layout, since the struct is passed by reference
        /// from native code.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct Rect
        {
            public int left;
            public int top;
            public int right;
            public int bottom;
        }

        /// <summary>
        /// Enumerates modes indicating whether the Apps view (also known as the Metro UI) is visible on a per-monitor basis.
        /// </summary>
        public enum MONITOR_APP_VISIBILITY
        {
            /// <summary>
            /// Values must match the native enumeration exactly, because they are marshalled as
            /// plain integers.
            /// </summary>
            MAV_UNKNOWN = 0,
            MAV_NO_APP_VISIBLE = 1,
            MAV_APP_VISIBLE = 2,
        };

        /// <summary>
        /// Enumerates the HRESULT return codes.
        /// </summary>
        public enum HRESULT : uint
        {
            /// <summary>
            /// Only the codes compared or expected here are listed; any other HRESULT still arrives
            /// as an unnamed value of this enum.
            /// </summary>
            S_FALSE = 0x0001,
            S_OK = 0x0000,
            E_INVALIDARG = 0x80070057,
            E_OUTOFMEMORY = 0x8007000E
        }

        /// <summary>
        /// Enables callers to be informed when the visibility state is changed.
        /// </summary>
        [ComImport]
        [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
        [Guid("6584CE6B-7D82-49C2-89C9-C6BC02BA8C38")]
        public interface IAppVisibilityEvents
        {
            /// <summary>
            /// Method order must match the native vtable order, since the interface is
            /// IUnknown-based and bound by slot.
            /// </summary>
            HRESULT AppVisibilityOnMonitorChanged([In] IntPtr hMonitor, [In] MONITOR_APP_VISIBILITY previousMode, [In] MONITOR_APP_VISIBILITY currentMode);
            HRESULT LauncherVisibilityChange([In] bool currentVisibleState);
        }

        /// <summary>
        /// Provides methods to determine whether the app launcher is visible (also known as the Metro UI), enables callers to receive notifications when the visibility state of the app launcher changes, and enables callers to stop receiving notifications.
        /// </summary>
        [ComImport]
        [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
        [Guid("2246EA2D-CAEA-4444-A3C4-6DE827E44313")]
        public interface IAppVisibility
        {
            // Advanced COM interop
            // http://msdn.microsoft.com/en-us/library/wfkech1d.aspx

            [PreserveSig]
            HRESULT GetAppVisibilityOnMonitor(
                [In] IntPtr hMonitor,
                out MONITOR_APP_VISIBILITY pMode
            );

            /// <summary>
            /// The four methods keep their vtable order; reordering or inserting one would call the
            /// wrong native slot.
            /// </summary>
            [PreserveSig]
            HRESULT IsLauncherVisible(out bool pfVisible);

            [PreserveSig]
            HRESULT Advise([In]
                IAppVisibilityEvents pCallback,
                out int pdwCookie
            );

            [PreserveSig]
            HRESULT Unadvise(
                [In] int dwCookie
            );
        }

        /// <summary>
        /// Detects if the Windows8 Metro UI is visible on any monitors.
        /// </summary>
        /// <returns>Boolean value indicating if Metro UI is being rendered on any monitors.</returns>
        public static bool IsMetroVisible()
        {
            bool bMetroVisible = false;
            IAppVisibility appVisibility;

            // Creates the shell's app visibility object by CLSID; on systems without it,
            // activation throws rather than returning false.
            Type appVisibilityType = Type.GetTypeFromCLSID(new Guid("7E5FE3D9-985F-4908-91F9-EE19F9FD1514"));
            appVisibility = (IAppVisibility)Activator.CreateInstance(appVisibilityType);
            // Any HRESULT other than S_OK leaves the result false, so failure counts as not
            // visible.
            if (MetroDetect.HRESULT.S_OK == appVisibility.IsLauncherVisible(out bMetroVisible))
            {
                // there may be a case where the metro UI is not visible, but another app is being shared
                if (!bMetroVisible)
                {
                    // Null device context and clip rectangle make EnumDisplayMonitors visit every
                    // display monitor.
                    IntPtr hdc = IntPtr.Zero;
                    IntPtr pClip = IntPtr.Zero;
                    // The delegate captures appVisibility and bMetroVisible, so a hit on any
                    // monitor sets the value returned below.
                    MonitorEnumDelegate cb = delegate(IntPtr hMon, IntPtr hdcMonitor, ref Rect lprcMonitor, IntPtr dwData)
                    {
                        MONITOR_APP_VISIBILITY mav = new MONITOR_APP_VISIBILITY();
                        if ((MetroDetect.HRESULT.S_OK == appVisibility.GetAppVisibilityOnMonitor(hMon, out mav)) &&  (mav == MONITOR_APP_VISIBILITY.MAV_APP_VISIBLE))
                        {
                            bMetroVisible = true;
                            // Stops enumeration at the first monitor showing an app view, since
                            // one is enough.
                            return false;
                        }

                        // Monitors that fail the query or show no app view do not change the
                        // result.
                        return true;
                    };
                    EnumDisplayMonitors(hdc, pClip, cb, IntPtr.Zero);
                }
            }

            return bMetroVisible;
        }
    }
}
