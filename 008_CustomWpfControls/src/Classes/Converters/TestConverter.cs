/*
 * Returns the bound value unchanged; ConvertBack comes from ConvertorBase.
 */
using System;
using System.Windows.Data;

namespace CustomWpfControls.Classes.Converters
{
    [ValueConversion(typeof(object), typeof(object))]
    public class TestConverter : ConvertorBase<TestConverter>
    {
        public override object Convert(object value, Type targetType,
                                       object parameter, System.Globalization.CultureInfo culture)
        {
            return value;
        }
    }
}
