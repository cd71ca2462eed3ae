/*
 * Code-behind for the server-unavailable control, which only loads its XAML content.
 */
using System.Windows.Controls;

namespace TestingComponent.Views
{
    public partial class ServerUnavailableView : UserControl
    {
        public ServerUnavailableView()
        {
            InitializeComponent();
        }
    }
}
