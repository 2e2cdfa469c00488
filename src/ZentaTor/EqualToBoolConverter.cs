using System;
using System.Windows.Data;

namespace ZentaTor
{
    public class EqualToBoolConverter : IValueConverter
    {
        /// <summary>
        /// if IsEqualFalse = true, convert when false
        /// </summary>
        public bool IsEqualFalse { get; set; }

        /// <summary>
        /// you set a evalution param value object to check  
        /// </summary>
        public object Param { get; set; }

        /// <summary>
        /// The parameter argument is unused; comparison is against Param.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // A null value throws here.
            string choice = value.ToString();
            if (IsEqualFalse)
            {
                // string.Equals(object) is true only for a string Param with identical ordinal
                // text; a number Param is always unequal.
                return (!choice.Equals(Param));
            }
            return (choice.Equals(Param) );
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return null;
        }
    }
}
