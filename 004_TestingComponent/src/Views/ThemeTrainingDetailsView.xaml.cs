/*
 * Code-behind that only loads the control's XAML layout.
 */
namespace TestingComponent.Views
{
    public partial class ThemeTrainingDetailsView : System.Windows.Controls.UserControl
    {
        public ThemeTrainingDetailsView()
        {
            this.InitializeComponent();
        }
    }
}
