using System;
using System.Globalization;
using Xamarin.Forms;

namespace FlueApp.Converters
{
    /// <summary>
    /// True when the bound enum value has the name given as ConverterParameter.
    /// </summary>
    public class IsEnumEqual : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value != null && value.ToString() == parameter?.ToString();
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
