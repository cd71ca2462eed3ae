/*
 * A window that shows one caller-supplied element in its windowContainer and asks to close through
 * NeedClose when its button is clicked.
 */
namespace CustomWpfControls.Message
{
	using System.Windows;
	using System.Windows.Controls;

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
			windowContainer.Child = child;
		}

		private void Button_Click(object sender, RoutedEventArgs e)
		{
			NeedClose();
		}
	}
}
