/*
 * Code-behind for the subject menu control, which only initializes its XAML.
 */
using System.Windows.Controls;

namespace TestingComponent.Views
{
    public partial class SubjectMenuView : UserControl
    {
        public SubjectMenuView()
        {
            InitializeComponent();
        }

    }
}
