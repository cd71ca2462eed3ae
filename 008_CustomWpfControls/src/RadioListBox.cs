using System.Windows;
using System.Windows.Controls;

namespace CustomWpfControls
{
    /// <summary>
    /// Single-choice list whose items are drawn as buttons that select their item; CanCheck
    /// false makes the buttons ignore clicks.
    /// </summary>
    public class RadioListBase : ListBox
    {
        public static DependencyProperty CanCheckProperty = DependencyProperty.Register("CanCheck", typeof(bool), typeof(RadioListBase), new PropertyMetadata(true));

        public bool CanCheck
        {
            get { return (bool)GetValue(CanCheckProperty); }
            set { SetValue(CanCheckProperty, value); }
        }
    }

    /// <summary>
    /// The answers of a question (CurrentQuestion) as radio buttons; SelectedItem is the chosen answer.
    /// </summary>
    public class RadioListBox : RadioListBase
    {
        static RadioListBox()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(RadioListBox), new FrameworkPropertyMetadata(typeof(RadioListBox)));
        }
    }
}
