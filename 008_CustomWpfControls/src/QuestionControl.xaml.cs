/*
 * A templated question view that exposes its number, its check and answer-display flags, and the
 * accept button's background and text as dependency properties for its template to bind. When the
 * template is applied, the parts named ACCEPT_BUTTON and IMAGE_BTN are hooked so their clicks run
 * the AcceptButtonClicked and ImageClicked commands, each with the control itself as parameter.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace CustomWpfControls
{
	public class QuestionControl: UserControl
	{
		public static DependencyProperty QuestionNumberProperty = DependencyProperty.Register( "QuestionNumber", typeof(int), typeof(QuestionControl) );
		public static DependencyProperty CanCheckProperty = DependencyProperty.Register( "CanCheck", typeof(bool), typeof(QuestionControl) );
		public static DependencyProperty ShowCorrectAnswerProperty = DependencyProperty.Register( "ShowCorrectAnswer", typeof(bool), typeof(QuestionControl) );
		public static DependencyProperty AcceptButtonBackgroundProperty = DependencyProperty.Register( "AcceptButtonBackground", typeof(Brush), typeof(QuestionControl) );
		public static DependencyProperty AcceptButtonTextProperty = DependencyProperty.Register( "AcceptButtonText", typeof(string), typeof(QuestionControl) );
		public  static readonly DependencyProperty AcceptButtonClickedProperty = DependencyProperty.Register( "AcceptButtonClicked", typeof(ICommand), typeof(QuestionControl) );
		public static readonly DependencyProperty ImageClickedProperty = DependencyProperty.Register( "ImageClicked", typeof(ICommand), typeof(QuestionControl) );

		static QuestionControl()
		{
			// Makes WPF look up the style keyed by QuestionControl rather than UserControl's.
			DefaultStyleKeyProperty.OverrideMetadata( typeof(QuestionControl), new FrameworkPropertyMetadata( typeof(QuestionControl) ) );
		}

		public bool ShowCorrectAnswer
		{
			get { return (bool) GetValue( ShowCorrectAnswerProperty ); }
			set { SetValue( ShowCorrectAnswerProperty, value ); }
		}

		public int QuestionNumber
		{
			get { return (int) GetValue( QuestionNumberProperty ); }
			set { SetValue( QuestionNumberProperty, value ); }
		}

		public bool CanCheck
		{
			get { return (bool) GetValue( CanCheckProperty ); }
			set { SetValue( CanCheckProperty, value ); }
		}

		public Brush AcceptButtonBackground
		{
			get { return (Brush) GetValue( AcceptButtonBackgroundProperty ); }
			set { SetValue( AcceptButtonBackgroundProperty, value ); }
		}

		public string AcceptButtonText
		{
			get { return (string) GetValue( AcceptButtonTextProperty ); }
			set { SetValue( AcceptButtonTextProperty, value ); }
		}

		public ICommand AcceptButtonClicked
		{
			get { return (ICommand) GetValue( AcceptButtonClickedProperty ); }
			set { SetValue( AcceptButtonClickedProperty, value ); }
		}
		public ICommand ImageClicked
		{
			get { return (ICommand) GetValue( ImageClickedProperty ); }
			set { SetValue( ImageClickedProperty, value ); }
		}

		private void RaiseAcceptButtonClickedEvent()
		{
			// Passes the control as the command parameter, so the command can read QuestionNumber
			// and the other properties of this question.
			AcceptButtonClicked.Execute( this );
		}

		/// <summary>
		/// Public with a click-handler signature; OnApplyTemplate attaches it to the ACCEPT_BUTTON
		/// part.
		/// </summary>
		public void RaiseAcceptButtonClicked( object sender, RoutedEventArgs e )
		{
			RaiseAcceptButtonClickedEvent();
		}

		private void RaiseImageClicked( object sender, RoutedEventArgs e )
		{
			// The image command is optional; with none bound, the click does nothing.
			if (ImageClicked != null)
			{
				ImageClicked.Execute( this );
			}
		}

		public override void OnApplyTemplate()
		{

			// Either part may be missing and is then left unwired; IMAGE_BTN must be a Button, or
			// the cast throws.
			var acceptButton = (Button) Template.FindName( "ACCEPT_BUTTON", this );
			if ( acceptButton != null )
			{
				acceptButton.Click += RaiseAcceptButtonClicked;
			}
			var image = (Button) Template.FindName( "IMAGE_BTN", this );
			if (image != null)
			{
				image.Click += RaiseImageClicked;
			}
			base.OnApplyTemplate();
		}
	}
}
