/*
 * Two converters invert a bool into a visibility: true hides the element and false shows it. They
 * differ only in how they hide it: the first uses Hidden, which keeps the element's layout space,
 * and the second uses Collapsed, which gives that space up. Both map back by treating Visible as
 * false and any other visibility as true.
 */
using System;
using System.Windows;
using System.Windows.Data;

namespace CustomWpfControls.Classes.Converters
{
    [ValueConversion(typeof(bool), typeof(Visibility))]
    public class InvertedBoolToVisibilityConverter : ConvertorBase<InvertedBoolToVisibilityConverter>
    {
        public override object Convert(object value, Type targetType,
                                       object parameter, System.Globalization.CultureInfo culture)
        {
            // The value is unboxed directly, so a null or non-bool input throws instead of falling
            // back to a default.
            if ((bool)value)
                return Visibility.Hidden;
            else
                return Visibility.Visible;
        }
        public override object ConvertBack(object value, Type targetType,
                                           object parameter, System.Globalization.CultureInfo culture)
        {
            // Hidden and Collapsed both come back as true, so the round trip holds whichever
            // hidden state the target reports.
            if ((Visibility)value == Visibility.Visible)
                return false;
            else
                return true;
        }
    }

    [ValueConversion(typeof(bool), typeof(Visibility))]
    public class InvertedBoolToVisibilityCollapsedConverter : ConvertorBase<InvertedBoolToVisibilityCollapsedConverter>
    {
        public override object Convert(object value, Type targetType,
                                       object parameter, System.Globalization.CultureInfo culture)
        {
            if ((bool)value)
                return Visibility.Collapsed;
            else
                return Visibility.Visible;
        }
        public override object ConvertBack(object value, Type targetType,
                                           object parameter, System.Globalization.CultureInfo culture)
        {
            if ((Visibility)value == Visibility.Visible)
                return false;
            else
                return true;
        }
    }
}
