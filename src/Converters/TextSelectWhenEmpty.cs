using System;
using System.Globalization;
using FlueApp.Lang;
using Xamarin.Forms;

namespace FlueApp.Converters
{
    /// <summary>
    /// Shows the "Select" text in place of an empty name.
    /// </summary>
    public class TextSelectWhenEmpty : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return string.IsNullOrEmpty(value as string) ? AppResources.Select : value;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
