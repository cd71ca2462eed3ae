/*
 * Hooks a WPF window at the Win32 level. The constructor waits for SourceInitialized because the
 * native handle and HwndSource exist only from then on.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Interop;

namespace App.Windowing
{
    internal partial class WindowMessageHook
    {
        #region Constructors (1) 

        public WindowMessageHook(Window wind)
        {
            _wind = wind;
            _wind.SourceInitialized += wind_SourceInitialized;
        }

        #endregion Constructors 

        #region Enums (1) 

        public enum ResizeDirection
        {
            /// <summary>
            /// Top is set to 1, so the eight values run from 1 to 8 and none of them is zero.
            /// </summary>
            Top = 1,
            Bottom,
            Left,
            Right,
            TopLeft,
            TopRight,
            BottomLeft,
            BottomRight,
        }

        #endregion Enums 

        #region Fields (4) 

        /// <summary>
        /// Win32 system-command message, for use with the imported SendMessage on the window's
        /// handle.
        /// </summary>
        private const int WM_SYSCOMMAND = 0x0112;
        private HwndSource _hwndSource;
        private IntPtr _windowHandle = IntPtr.Zero;

        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        private static extern IntPtr SendMessage(IntPtr hWnd, uint msg, IntPtr wParam, IntPtr lParam);

        private Window _wind;

        #endregion Fields 
    }
}
