/*
 * Code-behind that only initializes the XAML content of the children summary result control.
 */
using System.Windows.Controls;

namespace TestingComponent.Views
{
    public partial class ChildrenViewSummaryResultView : UserControl
    {
        public ChildrenViewSummaryResultView()
        {
            InitializeComponent();
        }
    }
}
