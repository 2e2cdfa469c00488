using System;
using System.Windows;
using System.Windows.Data;

namespace ZentaTor
{
    /// <summary>
    /// given an object, if equal to the given param value, return visibility true
    /// if set IsEqualHidden, on equal, return Visibility.Hidden
    /// if IsHideToCollaps == true, when hide it Visibility = Collpase  
    /// </summary>
    public class EqualVisibleConverter : IValueConverter
    {
        public bool IsEqualHidden { get; set; }

        public bool IsHideToCollaps { get; set; }

        /// <summary>
        ///  you set a evalution param value object to check  
        /// </summary>
        public object Param { get; set; }

        /// <summary>
        /// The converter parameter is ignored; only the Param property is compared.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // A null value throws here.
            string choice = value.ToString();
            if (IsEqualHidden)
            {
                // string.Equals(object) matches only when Param is a string with identical ordinal
                // text, so a non-string Param never matches.
                return (!choice.Equals(Param)) ? Visibility.Visible : (IsHideToCollaps ? Visibility.Collapsed : Visibility.Hidden);
            }
            else
            {
                return (choice.Equals(Param)) ? Visibility.Visible : (IsHideToCollaps ? Visibility.Collapsed : Visibility.Hidden);
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // One-way only; nothing is written back to the source.
            return null;
        }
    }
}
