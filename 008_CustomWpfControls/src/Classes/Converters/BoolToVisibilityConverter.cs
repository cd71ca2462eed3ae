/*
 * Maps a bool to Visible when true and to Collapsed otherwise; ConvertBack comes from
 * ConvertorBase.
 */
using System;
using System.Windows;

namespace CustomWpfControls.Classes.Converters
{
    public class BoolToVisibilityConverter : ConvertorBase<BoolToVisibilityConverter>
    {
        public override object Convert(object value, Type targetType,
                                       object parameter, System.Globalization.CultureInfo culture)
        {
            bool boolValue = false;
            // Any input that is not a bool, null included, counts as false and so yields
            // Collapsed.
            if (value is bool)
                boolValue = (bool)value;
            else
                boolValue = false;

            return ((boolValue) ? Visibility.Visible : Visibility.Collapsed);
        }
    }
}
