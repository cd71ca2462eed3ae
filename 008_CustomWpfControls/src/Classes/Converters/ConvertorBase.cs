using System;
using System.Windows.Data;
using System.Windows.Markup;

namespace CustomWpfControls.Classes.Converters
{
    /// <summary>
    /// Converter usable straight from XAML as a markup extension; one shared instance per type.
    /// </summary>
    public abstract class ConvertorBase<T> : MarkupExtension, IValueConverter where T : class, new()
    {
        private static T _converter;

        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return _converter ?? (_converter = new T());
        }

        public abstract object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture);

        public virtual object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
