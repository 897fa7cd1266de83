using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace QuariZo.Resources
{
    /// <summary>
    /// The converter parameter is compared with value.ToString() ignoring case; a leading '!'
    /// reverses the result, so "!abc" hides the element when the value is "abc".
    /// </summary>
    internal class StringToVisibilityConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            //Check if parameter is valid input
            if (parameter is not string convertToValue || string.IsNullOrWhiteSpace(convertToValue)) { return DependencyProperty.UnsetValue; }

            // A null value is compared as an empty string.
            var valueAsStr = value?.ToString() ?? string.Empty;

            if (convertToValue.StartsWith('!'))
            {
                //This is a negated value
                return (valueAsStr.ToLower() == convertToValue.Substring(1, convertToValue.Length - 1).ToLower()) ? Visibility.Collapsed : Visibility.Visible;
            }

            //This is not a negated value
            return valueAsStr.ToLower() == convertToValue.ToLower() ? Visibility.Visible : Visibility.Collapsed;
        }

        /// <summary>
        /// Works only from source to target; a conversion back always yields UnsetValue.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return DependencyProperty.UnsetValue;
        }
    }
}
