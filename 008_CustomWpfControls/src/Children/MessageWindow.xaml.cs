/*
 * A window that hosts one caller-supplied element inside its windowContainer. SetChild replaces
 * that content, and clicking the button asks to close through the base class's NeedClose callback.
 */
using System.Windows;
using System.Windows.Controls;
using CustomWpfControls.Message;

namespace CustomWpfControls.Children
{
    /// <summary>
    /// Interaction logic for Window1.xaml
    /// </summary>
    public partial class MessageWindow : MessageWindowBase
    {
        public MessageWindow()
        {
            InitializeComponent();
        }
		
        public override void SetChild(UIElement child)
        {
            this.windowContainer.Child = child;
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            NeedClose();
        }
    }
}
