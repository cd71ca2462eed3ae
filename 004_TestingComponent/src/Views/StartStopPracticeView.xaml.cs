/*
 * Code-behind for the start/stop practice control, which only initializes its XAML.
 */
using System.Windows.Controls;

namespace TestingComponent.Views
{
    public partial class StartStopPracticeView : UserControl
    {
        public StartStopPracticeView()
        {
            InitializeComponent();
        }
    }
}
