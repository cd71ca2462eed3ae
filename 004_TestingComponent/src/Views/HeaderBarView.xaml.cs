/*
 * Header bar control whose left panel can take extra controls added from outside after
 * construction.
 */
using System.Windows.Controls;

namespace TestingComponent.Views
{
    public partial class HeaderBarView : UserControl
    {
        public HeaderBarView()
        {
            InitializeComponent();
        }

        public void AddControlToLeftPanel(Control control)
        {
            // The control is appended with no row or column set, so its placement comes from the
            // grid's XAML or from the caller.
            LeftPanelGrid.Children.Add(control);
        }
    }
}
