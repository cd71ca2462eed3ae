/*
 * A button that keeps a checked state and raises a CheckedChanged event when a click changes it. A
 * click leaves the state alone unless CanCheck is true. IsInvertOnClick then picks between
 * toggling on every click and a one-way check that only ever sets IsChecked to true. During that
 * one-way set RaiseEventOnChanging is true, so code reacting to the IsChecked change sees the flag
 * raised. The normal button click always follows.
 */
using System.Windows;
using System.Windows.Controls;
using CommunicationsClasses.Contracts;
using System.Windows.Media.Imaging;


namespace CustomWpfControls.Classes
{
    public class SelectedButton : Button
    {
        static SelectedButton()
        {
            // Makes WPF use the default style keyed by the SelectedButton type instead of
            // inheriting Button's style.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(SelectedButton), new FrameworkPropertyMetadata(typeof(SelectedButton)));
        }

        public bool IsChecked
        {
            get { return (bool)GetValue(IsCheckedProperty); }
            set { SetValue(IsCheckedProperty, value); }
        }

        public bool IsInvertOnClick
        {
            get { return (bool)GetValue(IsInvertOnClickProperty); }
            set { SetValue(IsInvertOnClickProperty, value); }
        }

        public QuestionStates State {
            get { return (QuestionStates)GetValue(StateProperty); }
            set { SetValue(StateProperty, value); }
        }

        public bool CanCheck
        {
            get { return (bool)GetValue(CanCheckProperty); }
            set { SetValue(CanCheckProperty, value); }
        }

        public BitmapImage BackgroundImage
        {
            get { return (BitmapImage)GetValue(BackgroundImageProperty); }
            set { SetValue(BackgroundImageProperty, value); }
        }

        public bool RaiseEventOnChanging
        {
            get { return (bool)GetValue(RaiseEventOnChangingProperty); }
            set { SetValue(RaiseEventOnChangingProperty, value); }
        }

        /// <summary>
        /// None of these registrations pass metadata, so the defaults are false, null or the zero
        /// value of QuestionStates, and no change callbacks run.
        /// </summary>
        public static DependencyProperty BackgroundImageProperty = DependencyProperty.Register("BackgroundImage",
                                                  typeof(BitmapImage), typeof(SelectedButton));

        public static DependencyProperty RaiseEventOnChangingProperty = DependencyProperty.Register("RaiseEventOnChanging",
                                                          typeof(bool), typeof(SelectedButton));

        public static DependencyProperty IsCheckedProperty = DependencyProperty.Register("IsChecked",
                                                  typeof(bool), typeof(SelectedButton));

        public static DependencyProperty IsInvertOnClickProperty = DependencyProperty.Register("IsInvertOnClick",
                                                          typeof(bool), typeof(SelectedButton));

        public static DependencyProperty StateProperty = DependencyProperty.Register("State",
                                                          typeof(QuestionStates), typeof(SelectedButton));

        public static DependencyProperty CanCheckProperty = DependencyProperty.Register("CanCheck",
                                                  typeof(bool), typeof(SelectedButton));

        /// <summary>
        /// Direct routing means only handlers attached to this button receive CheckedChanged; the
        /// event does not bubble to parent elements.
        /// </summary>
        public static RoutedEvent CheckedChangedEvent =
            EventManager.RegisterRoutedEvent("CheckedChanged", RoutingStrategy.Direct,
                                             typeof(RoutedEventHandler), typeof(SelectedButton));

        public event RoutedEventHandler CheckedChanged
        {
            add { AddHandler(CheckedChangedEvent, value); }
            remove { RemoveHandler(CheckedChangedEvent, value); }
        }

        void RaiseCheckedChangedEvent()
        {
            RoutedEventArgs newEventArgs =
              new RoutedEventArgs(SelectedButton.CheckedChangedEvent);
            RaiseEvent(newEventArgs);
        }

        protected override void OnClick()
        {
            if (CanCheck)
            {
                if (IsInvertOnClick)
                {
                    // Toggle mode: every click flips the state and raises CheckedChanged, e.g.
                    // true becomes false.
                    IsChecked = !IsChecked;
                    RaiseCheckedChangedEvent();
                }
                else if (!IsChecked)
                {
                    // One-way mode: a click on a button that is already checked changes nothing
                    // and raises no event; otherwise the flag is true only while IsChecked is
                    // being set.
                    RaiseEventOnChanging = true;
                    IsChecked = true;
                    RaiseEventOnChanging = false;
                    RaiseCheckedChangedEvent();
                }
            }

            // Runs even when CanCheck is false, so Click and any attached Command still fire on
            // every click.
            base.OnClick();
        }
    }
}
