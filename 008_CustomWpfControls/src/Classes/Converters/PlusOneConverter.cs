/*
 * Shows an int one higher than its source, e.g. 0 as 1, and subtracts one on the way back, so 1
 * returns to 0; both directions need boxed ints.
 */
using System;
using System.Windows.Data;

namespace CustomWpfControls.Classes.Converters
{
    [ValueConversion(typeof(int), typeof(int))]
    public class PlusOneConverter : ConvertorBase<PlusOneConverter>
    {
        public override object Convert(object value, Type targetType,
                                       object parameter, System.Globalization.CultureInfo culture)
        {

            return (int)value + 1;
        }

        public override object ConvertBack(object value, Type targetType,
                                           object parameter, System.Globalization.CultureInfo culture)
        {
            return (int)value - 1;
        }
    }
}
