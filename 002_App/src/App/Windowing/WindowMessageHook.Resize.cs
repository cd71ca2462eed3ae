using System;
using System.Windows;
using System.Windows.Interop;

namespace App.Windowing
{
    internal partial class WindowMessageHook
    {
        /// <summary>
        /// Size command of WM_SYSCOMMAND; the direction is added to it.
        /// </summary>
        private const int SC_SIZE = 0xF000;

        private void wind_SourceInitialized(object sender, EventArgs e)
        {
            _windowHAndler = new WindowInteropHelper(_wind).Handle;
            _hwndSource = HwndSource.FromHwnd(_windowHAndler);
        }

        /// <summary>
        /// Starts resizing the window from the given edge or corner.
        /// </summary>
        public void ResizeWindow(ResizeDirection direction)
        {
            SendMessage(_hwndSource.Handle, WM_SYSCOMMAND, (IntPtr)(SC_SIZE + direction), IntPtr.Zero);
        }
    }
}
