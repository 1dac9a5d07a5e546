using System;
using System.Globalization;
using System.Windows.Data;

namespace SolveRia.Converters
{
    /// <summary>
    /// Shows a number that may be missing as text: null as empty text, and back.
    /// </summary>
    public class NullableIntToStringConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value?.ToString() ?? "";
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return int.TryParse(value as string, NumberStyles.Integer, culture, out int number) ? number : null;
        }
    }
}
