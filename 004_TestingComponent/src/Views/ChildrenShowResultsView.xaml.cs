/*
 * Code-behind for a user control whose constructor only loads its XAML content.
 */
using System.Windows.Controls;

namespace TestingComponent.Views
{
    public partial class ChildrenShowResultsView : UserControl
    {
        public ChildrenShowResultsView()
        {
            InitializeComponent();
        }
    }
}
