/*
 * Three-choice save prompt. DialogWorkResult starts as Cancel, and each button stores OK, No or
 * Cancel before calling NeedClose, so the caller reads the field once the window closes. SetTitle
 * replaces the default title set in the constructor.
 */
using System.Windows;

namespace CustomWpfControls.Message
{
    /// <summary>
    /// Interaction logic for SaveMessageWindow.xaml
    /// </summary>
    public partial class SaveMessageWindow : MessageWindowBase
    {
        public DialogResults DialogWorkResult;

        public SaveMessageWindow()
        {
            InitializeComponent();
            // Cancel is the default, so closing without pressing any button reports Cancel.
            DialogWorkResult = DialogResults.Cancel;
            tbTitle.Text = "Сохранить изменения?";
        }

        public void SetTitle(string title)
        {
            tbTitle.Text = title;
        }

        private void btSave_Click(object sender, RoutedEventArgs e)
        {
            DialogWorkResult = DialogResults.OK;
            NeedClose();
        }

        private void btNoSave_Click(object sender, RoutedEventArgs e)
        {
            DialogWorkResult = DialogResults.No;
            NeedClose();
        }

        private void btCancel_Click(object sender, RoutedEventArgs e)
        {
            DialogWorkResult = DialogResults.Cancel;
            NeedClose();
        }
    }
}
