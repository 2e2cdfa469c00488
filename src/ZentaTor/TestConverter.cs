/*
 * Passes values through unchanged in both directions, so a binding using it behaves as if no
 * conversion took place.
 */
using System;
using System.Windows.Data;

namespace ZentaTor
{
    public partial class TestConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return value;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return value;
        }
    }
}
