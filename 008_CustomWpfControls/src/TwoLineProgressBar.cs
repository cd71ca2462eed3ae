/*
 * A progress bar showing correct, wrong and unanswered counts as two bars plus a text label and
 * tooltip. The four dependency properties share the Update callback. Whenever any one of them
 * changes, Update recomputes the bars, label and tooltip from the current values of all four.
 */
namespace CustomWpfControls
{
	using System;
	using System.Linq;
	using System.Windows;
	using System.Windows.Controls;

	/// <summary>
	/// Interaction logic for TwoLineProgressBar.xaml
	/// </summary>
	public partial class TwoLineProgressBar : UserControl
	{
		public string AdditionalInfo
		{
			get { return (string)GetValue(AdditionalInfoProperty); }
			set { SetValue(AdditionalInfoProperty, value); }
		}

		public static DependencyProperty AdditionalInfoProperty = DependencyProperty.Register(
			  "AdditionalInfo",
			  typeof(string),
			  typeof(TwoLineProgressBar),
			  new PropertyMetadata(Update));

		public int Correct
		{
			get { return (int)GetValue(CorrectProperty); }
			set { SetValue(CorrectProperty, value); }
		}

		public static DependencyProperty CorrectProperty = DependencyProperty.Register(
			  "Correct",
			  typeof(int),
			  typeof(TwoLineProgressBar),
			  new PropertyMetadata(Update));

		public int Wrong
		{
			get { return (int)GetValue(WrongProperty); }
			set { SetValue(WrongProperty, value); }
		}

		public static DependencyProperty WrongProperty = DependencyProperty.Register(
			  "Wrong",
			  typeof(int),
			  typeof(TwoLineProgressBar),
			  new PropertyMetadata(Update));

		public int Unanswered
		{
			get { return (int)GetValue(UnansweredProperty); }
			set { SetValue(UnansweredProperty, value); }
		}

		public static DependencyProperty UnansweredProperty = DependencyProperty.Register(
			  "Unanswered",
			  typeof(int),
			  typeof(TwoLineProgressBar),
			  new PropertyMetadata(Update));

		static void Update(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			var tp = (TwoLineProgressBar)d;

			var total = tp.Correct + tp.Wrong + tp.Unanswered;
			// When every count is zero, the int defaults included, the bars and text are cleared
			// before any division by the total. The tooltip keeps its previous value.
			if (total == 0)
			{
				tp.tbValue.Text = string.Empty;
				tp.pbWrong.Value = 0;
				tp.pbCorrect.Value = 0;
				return;
			}

			// The values are percentages. pbCorrect shows the correct share, and pbWrong shows the
			// cumulative correct-plus-wrong share. For example, counts 6/2/2 give 60 and 80, so
			// pbWrong reaches 20 points beyond pbCorrect.
			tp.pbCorrect.Value = (100d * tp.Correct) / total;
			tp.pbWrong.Value = (100d * (tp.Correct + tp.Wrong)) / total;
			// With counts 6/2/2 the label reads "6/2/2", and a non-empty AdditionalInfo is added
			// as a fourth part.
			tp.tbValue.Text = string.Join("/", tp.Correct, tp.Wrong, tp.Unanswered);
			if (!string.IsNullOrEmpty(tp.AdditionalInfo))
			{
				tp.tbValue.Text += "/" + tp.AdditionalInfo;
			}

			// The tooltip places each of the three counts on its own line, separated by
			// Environment.NewLine.
			tp.ToolTip = String.Format("Вопросов отвечено:{0}Правильно - {1}{0}Неправильно - {2}{0}Осталось - {3}", Environment.NewLine, tp.Correct, tp.Wrong, tp.Unanswered);
		}

		public TwoLineProgressBar()
		{
			InitializeComponent();
		}
	}
}
