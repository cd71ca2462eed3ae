/*
 * Code-behind that only loads the control's XAML layout.
 */
namespace TestingComponent.Views
{
    public partial class ViewSummaryResultView : System.Windows.Controls.UserControl
    {        
        public ViewSummaryResultView()
        {
            this.InitializeComponent();
        }
    }
}
