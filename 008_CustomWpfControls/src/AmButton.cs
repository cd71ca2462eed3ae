/*
 * A Button drawn from three images (default, mouse-over, clicked) that ImageManager returns for
 * ImagesKey, placed into named Image parts of its control template. OnApplyTemplate sizes the
 * button and fills the images once the template exists. The ImagesKey change callback refills them
 * later, but only when such a template is in place. With CanUserSelect on, a click also marks the
 * button selected.
 */
using System.Windows;
using System.Windows.Controls;
using CustomWpfControls.Controls;

namespace CustomWpfControls
{
	public class AmButton : Button
	{
		public static DependencyProperty ImagesKeyProperty = DependencyProperty.Register( "ImagesKey", typeof(string), typeof(AmButton), new PropertyMetadata( new PropertyChangedCallback( OnImagesKeyChanged ) ) );
		public static DependencyProperty ShowFocusAnimationProperty = DependencyProperty.Register( "ShowFocusAnimation", typeof(bool), typeof(AmButton) );

		/// <summary>
		/// NaN means unset; any other value overrides both an explicit Height and the image's pixel
		/// height in OnApplyTemplate.
		/// </summary>
		public static DependencyProperty PicsHeightProperty = DependencyProperty.Register( "PicsHeight", typeof(double), typeof(AmButton), new PropertyMetadata( double.NaN ) );
		public static DependencyProperty PicsWidthProperty = DependencyProperty.Register( "PicsWidth", typeof(double), typeof(AmButton), new PropertyMetadata( double.NaN ) );

		public static DependencyProperty IsSelectedProperty = DependencyProperty.Register( "IsSelected", typeof(bool), typeof(AmButton) );
		public static DependencyProperty CanUserSelectProperty = DependencyProperty.Register( "CanUserSelect", typeof(bool), typeof(AmButton) );

		public string ImagesKey
		{
			get { return (string) GetValue( ImagesKeyProperty ); }
			set { SetValue( ImagesKeyProperty, value ); }
		}

		public bool ShowFocusAnimation
		{
			get { return (bool) GetValue( ShowFocusAnimationProperty ); }
			set { SetValue( ShowFocusAnimationProperty, value ); }
		}

		public double PicsHeight
		{
			get { return (double) GetValue( PicsHeightProperty ); }
			set { SetValue( PicsHeightProperty, value ); }
		}
		public double PicsWidth
		{
			get { return (double) GetValue( PicsWidthProperty ); }
			set { SetValue( PicsWidthProperty, value ); }
		}
		public bool IsSelected
		{
			get { return (bool) GetValue( IsSelectedProperty ); }
			set { SetValue( IsSelectedProperty, value ); }
		}
		public bool CanUserSelect
		{
			get { return (bool) GetValue( CanUserSelectProperty ); }
			set { SetValue( CanUserSelectProperty, value ); }
		}

		/// <summary>
		/// IsSelected is set before base.OnClick raises Click and runs any command, so handlers
		/// already see it; nothing here sets it back to false.
		/// </summary>
		protected override void OnClick()
		{
			if (CanUserSelect)
			{
				IsSelected = true;
			}
			base.OnClick();
		}


		private static void OnImagesKeyChanged( DependencyObject d, DependencyPropertyChangedEventArgs e )
		{
			var button = (AmButton) d;
			// Without a template, or with one lacking the DEFAULT_BUTTON_IMAGE part, the change is
			// skipped; OnApplyTemplate reads ImagesKey again when the template is applied. This
			// path never resizes the button.
			if (button.Template == null)
			{
				return;
			}
			if (button.Template.FindName( "DEFAULT_BUTTON_IMAGE", button ) == null)
			{
				return;
			}
		
			((Image) button.Template.FindName( "DEFAULT_BUTTON_IMAGE", button )).Source = ImageManager.GetDefaultButtonImage( button.ImagesKey );
			((Image) button.Template.FindName( "MOUSE_OVER_BUTTON_IMAGE", button )).Source = ImageManager.GetMouseOverButtonImage( button.ImagesKey );
			((Image) button.Template.FindName( "CLICKED_BUTTON_IMAGE", button )).Source = ImageManager.GetClickedButtonImage( button.ImagesKey );
		}

		static AmButton()
		{
			// Makes WPF look up the style keyed by AmButton instead of Button's.
			DefaultStyleKeyProperty.OverrideMetadata( typeof(AmButton), new FrameworkPropertyMetadata( typeof(AmButton) ) );
		}

		// переопределяем шаблон

		public override void OnApplyTemplate()
		{
			base.OnApplyTemplate();
			if (Template.FindName( "DEFAULT_BUTTON_IMAGE", this ) == null)
			{
				return;
			}
			// Height falls back to the default image's pixel height, then PicsHeight overrides it:
			// with Height unset and a 40 px image it becomes 40, or 32 if PicsHeight is 32. Once
			// set, Height is no longer NaN, so later template applications keep it.
			if ( double.IsNaN( Height ) )
			{
				Height = ImageManager.GetDefaultButtonImage( ImagesKey ).PixelHeight;
			}
			if (double.IsNaN( Width ))
			{
				Width = ImageManager.GetDefaultButtonImage( ImagesKey ).PixelWidth;
			}
			if (!double.IsNaN( PicsHeight ))
			{
				Height = PicsHeight;
			}
			if (!double.IsNaN( PicsWidth ))
			{
				Width = PicsWidth;
			}

			((Image) Template.FindName( "DEFAULT_BUTTON_IMAGE", this )).Source = ImageManager.GetDefaultButtonImage( ImagesKey );
			((Image) Template.FindName( "MOUSE_OVER_BUTTON_IMAGE", this )).Source = ImageManager.GetMouseOverButtonImage( ImagesKey );
			((Image) Template.FindName( "CLICKED_BUTTON_IMAGE", this )).Source = ImageManager.GetClickedButtonImage( ImagesKey );
		}
	}
}
