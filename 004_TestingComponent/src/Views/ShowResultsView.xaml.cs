/*
 * Code-behind for the results control, which only initializes its XAML.
 */
using System.Windows.Controls;

namespace TestingComponent.Views
{
    public partial class ShowResultsView : UserControl
    {
        public ShowResultsView()
        {
            InitializeComponent();
        }
    }
}
