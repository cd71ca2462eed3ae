/*
 * A Button with a Text property that marks itself selected on every click, setting IsSelected
 * before base.OnClick raises Click and runs any command.
 */
using System.Windows;
using System.Windows.Controls;

namespace CustomWpfControls
{
	public class SelectableButton : Button
	{
		public static DependencyProperty IsSelectedProperty = DependencyProperty.Register( "IsSelected", typeof(bool), typeof(SelectableButton) );
		public static DependencyProperty TextProperty = DependencyProperty.Register( "Text", typeof(string), typeof(SelectableButton) );

		public bool IsSelected
		{
			get { return (bool) GetValue( IsSelectedProperty ); }
			set { SetValue( IsSelectedProperty, value ); }
		}

		public string Text
		{
			get { return (string) GetValue( TextProperty ); }
			set { SetValue( TextProperty, value ); }
		}

		protected override void OnClick()
		{
			IsSelected = true;
			base.OnClick();
		}

		static SelectableButton()
		{
			// Makes WPF look up the style keyed by SelectableButton instead of Button's.
			DefaultStyleKeyProperty.OverrideMetadata( typeof(SelectableButton), new FrameworkPropertyMetadata( typeof(SelectableButton) ) );
		}
	}
}
