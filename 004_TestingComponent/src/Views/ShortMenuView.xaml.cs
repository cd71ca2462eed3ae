/*
 * Code-behind for the short menu control, which only initializes its XAML.
 */
using System.Windows.Controls;

namespace TestingComponent.Views
{
    public partial class ShortMenuView : UserControl
    {
        public ShortMenuView()
        {
            InitializeComponent();
        }
    }
}
