/*
 * Simple message dialog: SetMessage fills the title and text blocks, and the cancel button only
 * calls MessageWindowBase's NeedClose.
 */
namespace CustomWpfControls.Message
{
    /// <summary>
    /// Логика взаимодействия для MessageBoxWindow.xaml
    /// </summary>
    public partial class MessageBoxWindow : MessageWindowBase, IMessageBoxWindow
    {
        public MessageBoxWindow()
        {
            InitializeComponent();
        }

        public void SetMessage(string title, string message)
        {
            tbTitle.Text = title;
            tbMessage.Text = message;
        }

        private void btCancel_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            NeedClose();
        }
    }
}
