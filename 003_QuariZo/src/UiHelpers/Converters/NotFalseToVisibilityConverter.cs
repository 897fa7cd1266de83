using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace QuariZo.UiHelpers.Converters;

/// <summary>
/// Collapsed only for false: a field's IsVisible is null when the configuration leaves it unset, and such a
/// field is shown.
/// </summary>
public class NotFalseToVisibilityConverter : IValueConverter
{
    public object Convert(object? value, Type targetType, object? parameter, CultureInfo culture)
        => value is false ? Visibility.Collapsed : Visibility.Visible;

    public object ConvertBack(object? value, Type targetType, object? parameter, CultureInfo culture)
        => DependencyProperty.UnsetValue;
}
