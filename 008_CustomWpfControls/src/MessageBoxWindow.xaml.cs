/*
 * A message dialog whose SetMessage shows only the message text and whose cancel button calls
 * NeedClose, the close delegate its opener assigns.
 */
using System.Windows;
using CustomWpfControls.Message;

namespace CustomWpfControls
{
	public partial class MessageBoxWindow : MessageWindowBase, IMessageBoxWindow
	{
		public MessageBoxWindow()
		{
			InitializeComponent();
		}

		public void SetMessage( string title, string message )
		{
			tbMessage.Text = message;
		}

		private void btCancel_Click( object sender, RoutedEventArgs e )
		{
			NeedClose();
		}
	}
}
