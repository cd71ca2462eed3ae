/*
 * A three-choice confirmation dialog. SetMessage fills the title and message text blocks. Each
 * button stores a DialogResults value in DialogWorkResult and then invokes NeedClose, so a caller
 * can read the field after closing.
 */
using System.Windows;
using System.Windows.Controls;

namespace CustomWpfControls.Message
{
    /// <summary>
    /// Interaction logic for ConfirmationWindow.xaml
    /// </summary>
	public partial class ConfirmationWindow : MessageWindowBase, IMessageBoxWindow
	{
		
		#region IMessageBoxWindow Members

		public DialogResults DialogWorkResult;

		public void SetMessage(string title, string message)
		{
			this.tbTitle.Text = title;
			this.tbMessage.Text = message;
		}

		public ConfirmationWindow()
		{
			InitializeComponent();
			// Cancel is the starting value, so a close that no button triggers, such as Escape
			// handled in the base class, reports Cancel.
			DialogWorkResult = DialogResults.Cancel;
		}

		private void btSave_Click(object sender, RoutedEventArgs e)
		{
			DialogWorkResult = DialogResults.Yes;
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

		#endregion
	}
}
