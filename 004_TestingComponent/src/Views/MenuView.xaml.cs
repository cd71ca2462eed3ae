/*
 * Menu control that opens hyperlink targets in an external process instead of navigating inside
 * WPF.
 */
using System.Diagnostics;
using System.Windows.Controls;
using System.Windows.Navigation;

namespace TestingComponent.Views
{
    public partial class MenuView : UserControl
    {
        public MenuView()
        {
            InitializeComponent();
        }

        private void Hyperlink_RequestNavigate(object sender, RequestNavigateEventArgs e)
        {
            // Process.Start passes the URI string to the shell, which opens it with the default
            // handler.
            Process.Start(e.Uri.ToString());
        }
    }
}
