/*
 * Shows the computer's name, taken from PCDescriptionHelper, as soon as the view is built.
 */
using System.Windows.Controls;
using CommunicationsClasses.Others;

namespace TestingComponent.Views
{
    public partial class WarningReadyView : UserControl
    {
        public WarningReadyView()
        {
            this.InitializeComponent();
            this.textBlockPcNumber.Text = PCDescriptionHelper.GetPcName().Name;
        }
    }
}
