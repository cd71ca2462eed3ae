using System;
using System.Windows.Interop;

namespace App.Windowing
{
    internal partial class WindowMessageHook
    {
        private void wind_SourceInitialized(object sender, EventArgs e)
        {
            _windowHandle = new WindowInteropHelper(_wind).Handle;
            _hwndSource = HwndSource.FromHwnd(_windowHandle);
        }
    }
}
