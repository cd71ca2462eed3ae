/*
 * Declares a UserControl that makes WPF look up the style keyed by its own type instead of
 * UserControl's.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace CustomWpfControls
{
	public class NextPrevQuestionControl: UserControl
	{

		static NextPrevQuestionControl()
		{
			DefaultStyleKeyProperty.OverrideMetadata( typeof(NextPrevQuestionControl), new FrameworkPropertyMetadata( typeof(NextPrevQuestionControl) ) );
		}
	}
}
