/*
 * Code-behind whose constructor only loads the control's XAML through InitializeComponent.
 */
using System.Windows.Controls;

namespace CustomWpfControls.Controls
{
    /// <summary>
    /// Interaction logic for AllQuestionsFromGroupControl.xaml
    /// </summary>
    public partial class AllQuestionsFromGroupControl : UserControl
    {
        public AllQuestionsFromGroupControl()
        {
            InitializeComponent();
        }
    }
}
