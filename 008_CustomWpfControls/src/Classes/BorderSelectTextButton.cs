/*
 * Button that becomes selected when clicked unless SelectionForbidden is set, in which case the
 * click is swallowed entirely. Both flags are registered without metadata, so they default to
 * false. The class itself only ever sets IsSelected to true; clearing it is left to whoever holds
 * the button.
 */
using System.Windows;
using System.Windows.Controls;

namespace CustomWpfControls.Classes
{
    /// <summary>
    /// Border selection button
    /// </summary>
    public class BorderSelectTextButton : Button
    {
        public static DependencyProperty IsSelectedProperty = DependencyProperty.Register("IsSelected", typeof(bool),
            typeof(BorderSelectTextButton));

        public static DependencyProperty SelectionForbiddenProperty = DependencyProperty.Register(
            "SelectionForbidden", typeof(bool), typeof(BorderSelectTextButton));

        public bool IsSelected
        {
            get { return (bool) GetValue(IsSelectedProperty); }
            set { SetValue(IsSelectedProperty, value); }
        }

        public bool SelectionForbidden
        {
            get { return (bool) GetValue(SelectionForbiddenProperty); }
            set { SetValue(SelectionForbiddenProperty, value); }
        }

        protected override void OnClick()
        {
            // When forbidden, base.OnClick is skipped, so no Click event is raised and IsSelected
            // stays unchanged.
            if (!SelectionForbidden)
            {
                IsSelected = true;
                base.OnClick();
            }
        }
    }
}
