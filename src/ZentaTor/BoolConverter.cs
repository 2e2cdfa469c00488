using System;
using System.Windows;
using System.Windows.Data;

namespace ZentaTor
{
    /// <summary>
    /// convert bool to Visibility, IsFalseDisplay = true  : if is false, display on
    /// if IsHideToCollaps == true, when hide it Visibility = Collpase  
    /// </summary>
    public class BoolConverter : IValueConverter
    {
        public bool IsFalseDisplay { get; set; }
        public bool IsHideToCollaps { get; set; }

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (IsFalseDisplay)
            {
                // value must be a bool; null or another type throws.
                return (!(bool)value) ? Visibility.Visible : (IsHideToCollaps ? Visibility.Collapsed : Visibility.Hidden);
            }
            else
            {
                return ((bool)value) ? Visibility.Visible : (IsHideToCollaps ? Visibility.Collapsed : Visibility.Hidden);
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Only Visible maps back to true, whatever IsFalseDisplay is; Hidden and Collapsed
            // both map to false.
            return (Visibility)value == Visibility.Visible;
        }
    }
}
