/*
 * User control whose constructor loads its XAML and disposes the embedded _webBrowser when that
 * browser raises Unloaded.
 */
using System.Windows;
using System.Windows.Controls;

namespace CustomWpfControls.Html
{
    /// <summary>
    /// Логика взаимодействия для BrowserControl.xaml
    /// </summary>
    public partial class BrowserControl : UserControl
    {
        public BrowserControl()
        {
            InitializeComponent();
            _webBrowser.Unloaded += (s, a) => _webBrowser.Dispose();
        }
    }
}
