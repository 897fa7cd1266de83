using System.Collections;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace QuariZo.UiHelpers.Converters;

/// <summary>
/// True when the value is neither null nor an empty (or white-space) string nor an empty collection (a bool is itself).
/// Bound to a Visibility it gives Visible/Collapsed; "Invert" as parameter reverses the result.
/// </summary>
public class IsNotNullOrEmptyConverter : IValueConverter
{
    public object Convert(object? value, Type targetType, object? parameter, CultureInfo culture)
    {
        bool result = value switch
        {
            null => false,
            bool b => b,
            string s => !string.IsNullOrWhiteSpace(s),
            ICollection c => c.Count > 0,
            _ => true,
        };
        if (parameter is string p && p.Equals("Invert", StringComparison.OrdinalIgnoreCase))
            result = !result;
        if (targetType == typeof(Visibility))
            return result ? Visibility.Visible : Visibility.Collapsed;
        return result;
    }

    public object ConvertBack(object? value, Type targetType, object? parameter, CultureInfo culture)
        => DependencyProperty.UnsetValue;
}
