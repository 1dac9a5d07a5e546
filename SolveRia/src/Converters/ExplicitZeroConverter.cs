using System;
using System.Globalization;
using System.Windows.Data;

namespace SolveRia.Converters
{
    /// <summary>
    /// Shows 0 as "0" rather than as empty text, and empty text as 0.
    /// </summary>
    public class ExplicitZeroConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value?.ToString() ?? "0";
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return int.TryParse(value as string, NumberStyles.Integer, culture, out int number) ? number : 0;
        }
    }
}
