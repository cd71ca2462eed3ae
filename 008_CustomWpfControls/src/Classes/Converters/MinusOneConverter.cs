/*
 * Shows an int one lower than its source, e.g. 5 as 4, and adds the one back when the target
 * writes a value.
 */
using System;
using System.Windows.Data;

namespace CustomWpfControls.Classes.Converters
{
    [ValueConversion(typeof(int), typeof(int))]
    public class MinusOneConverter : ConvertorBase<MinusOneConverter>
    {
        public override object Convert(object value, Type targetType,
                                       object parameter, System.Globalization.CultureInfo culture)
        {
            return (int)value - 1;
        }

        public override object ConvertBack(object value, Type targetType,
                                           object parameter, System.Globalization.CultureInfo culture)
        {
            // Text input such as "4" is parsed and becomes 5; non-numeric text makes int.Parse
            // throw, and any other value must be a boxed int.
            if (value is string)
                return int.Parse(value as string) + 1;
            else
                return (int)value + 1;
        }
    }
}
