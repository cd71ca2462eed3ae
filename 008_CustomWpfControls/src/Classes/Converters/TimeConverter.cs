/*
 * Formats time values as clock text for display and parses text back into a DateTime.
 */
using System;
using System.Windows;
using System.Windows.Data;

namespace CustomWpfControls.Classes.Converters
{
    [ValueConversion(typeof(DateTime), typeof(string))]
    public class TimeConverter : ConvertorBase<TimeConverter>
    {
        public override object Convert(object value, Type targetType,
                                       object parameter, System.Globalization.CultureInfo culture)
        {
            // A DateTime shows only its minutes and seconds, e.g. 14:05:09 becomes "05:09".
            if (value is DateTime)
                return ((DateTime)value).ToString("mm:ss");
            else if (value is TimeSpan)
            {
                var ts = (TimeSpan)value;
                // Hours appear only when the span's Hours part is above zero, e.g. 1h 5m 3s gives
                // "01:05:03" and 4m 9s gives "04:09"; Math.Abs drops the sign of negative parts.
                if (ts.Hours > 0)
                    return String.Format("{0:D2}:{1:D2}:{2:D2}", Math.Abs(ts.Hours), Math.Abs(ts.Minutes), Math.Abs(ts.Seconds));
                else
                    return String.Format("{0:D2}:{1:D2}", Math.Abs(ts.Minutes), Math.Abs(ts.Seconds));
            }
            else if (value is string)
                return value;
            else
                return string.Empty;
        }

        public override object ConvertBack(object value, Type targetType,
                                           object parameter, System.Globalization.CultureInfo culture)
        {
            DateTime temp;
            // A non-string value becomes null through as and fails TryParse; UnsetValue then tells
            // the binding to leave the source unchanged.
            if (DateTime.TryParse(value as string, out temp))
                return temp;

            return DependencyProperty.UnsetValue;
        }
    }
}
