/*
 * Code-behind for the status bar control, which only initializes its XAML.
 */
using System.Windows.Controls;

namespace TestingComponent.Views
{
    public partial class StatusBarView : UserControl
    {
        public StatusBarView()
        {
            InitializeComponent();
        }
    }
}
