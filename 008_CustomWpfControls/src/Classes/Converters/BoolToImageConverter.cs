/*
 * Turns a bool into a bitmap loaded from a pack URI resource in the CustomWpfControls assembly,
 * for one-way bindings; converting back is not supported and throws.
 */
using System;
using System.Windows.Data;
using System.Windows.Media.Imaging;

namespace CustomWpfControls.Classes.Converters
{
    [ValueConversion(typeof(bool), typeof(BitmapImage))]
    public class BoolToImageConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            BitmapImage val = null;
            // The value is unboxed directly, so it must be a bool; true picks PassedPic.tif and
            // false picks UnPassedPic.tif, with a new BitmapImage built on each call.
            if ((bool)value)
                val = new BitmapImage(new Uri(@"pack://application:,,,/CustomWpfControls;component/Resources/PassedPic.tif"));
            else
                val = new BitmapImage(new Uri(@"pack://application:,,,/CustomWpfControls;component/Resources/UnPassedPic.tif"));

            return val;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
