/*
 * Offers a list of values in a combo box and returns the picked object. SetSource fills the list,
 * a selection records the value and enables OK, and OK closes keeping the value while Cancel sets
 * null and closes. Escape also sets null.
 */
using System.Collections;
using System.Windows;
using System.Windows.Controls;
using Application = System.Windows.Application;
using UserControl = System.Windows.Controls.UserControl;

namespace CustomWpfControls
{
    /// <summary>
    /// Interaction logic for SelectValueWindow.xaml
    /// </summary>
    public partial class SelectValueWindow : Message.MessageWindowBase
    {
        public object SelectedValue { get; private set; }

        public SelectValueWindow()
        {
            InitializeComponent();
        }

        public void SetTitle(string text)
        {
            Title = text;
        }

        public void SetSource(IEnumerable source)
        {
            // Clearing first means repeated calls replace the list rather than append to it.
            cbNumber.Items.Clear();
            foreach (var item in source)
                cbNumber.Items.Add(item);
        }

        private void btOk_Click(object sender, RoutedEventArgs e)
        {
            SelectedValue = cbNumber.SelectedValue;
            NeedClose();
        }

        public void SetMessage(string title)
        {
            tbTitle.Text = title;
        }

        private void btCancel_Click(object sender, RoutedEventArgs e)
        {
            SelectedValue = null;
            NeedClose();
        }

        private void cbNumber_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // The value is recorded on every selection change, not only when OK is pressed.
            SelectedValue = cbNumber.SelectedValue;
            // OK stays disabled until the first selection and is never disabled again here.
            btOk.IsEnabled = true;
        }

        protected override void EscapeKeyPressed(System.Windows.Input.Key key)
        {
            // Escape cancels, whatever was picked in the list.
            SelectedValue = null;
        }
    }
}
