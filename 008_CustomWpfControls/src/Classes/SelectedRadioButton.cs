/*
 * A radio button that ignores clicks unless CanCheck is true and that unchecks itself when clicked
 * while already checked. Index, Text, IsCorrect and UseSavedResult are dependency properties
 * registered without metadata, so they default to 0, null, false and false.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace CustomWpfControls.Classes
{
    public class SelectedRadioButton : RadioButton
    {
        static SelectedRadioButton()
        {
            // Makes WPF use the default style keyed by the SelectedRadioButton type instead of
            // inheriting RadioButton's style.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(SelectedRadioButton), new FrameworkPropertyMetadata(typeof(SelectedRadioButton)));
        }

        public static DependencyProperty CanCheckProperty = DependencyProperty.Register("CanCheck",
                                                  typeof(bool), typeof(SelectedRadioButton));

        public static DependencyProperty IndexProperty = DependencyProperty.Register("Index",
                                                          typeof(int), typeof(SelectedRadioButton));

        public int Index
        {
            get { return (int)GetValue(IndexProperty); }
            set { SetValue(IndexProperty, value); }
        }

        public static DependencyProperty TextProperty = DependencyProperty.Register("Text",
                                                 typeof(string), typeof(SelectedRadioButton));

        public string Text
        {
            get { return (string)GetValue(TextProperty); }
            set
            {
                SetValue(TextProperty, value);
            }
        }

        public bool CanCheck
        {
            get { return (bool)GetValue(CanCheckProperty); }
            set { SetValue(CanCheckProperty, value); }
        }

        public static DependencyProperty IsCorrectProperty = DependencyProperty.Register("IsCorrect",
                                                         typeof(bool), typeof(SelectedRadioButton));
        public bool IsCorrect
        {
            get { return (bool)GetValue(IsCorrectProperty); }
            set { SetValue(IsCorrectProperty, value); }
        }

        public static DependencyProperty UseSavedResultProperty = DependencyProperty.Register("UseSavedResult",
                                                         typeof(bool), typeof(SelectedRadioButton));
        public bool UseSavedResult
        {
            get { return (bool)GetValue(UseSavedResultProperty); }
            set { SetValue(UseSavedResultProperty, value); }
        }

        protected override void OnClick()
        {
            // The state is read before base.OnClick can change it; a null (indeterminate) state
            // counts as unchecked.
            bool isChecked = false;
            if (this.IsChecked.HasValue)
                isChecked = this.IsChecked.Value;
            // With CanCheck false, base.OnClick is skipped, so the button neither checks itself
            // nor raises Click.
            if (CanCheck)
            {
                base.OnClick();

                // On a checked button the base click leaves it checked and this line then clears
                // it, so a click turns true into false; an unchecked button just becomes checked.
                if (isChecked == true)
                    this.IsChecked = false;
            }
        }
    }
}
