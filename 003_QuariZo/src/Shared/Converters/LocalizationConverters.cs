// WPF converters that the views name in the QuariZo.Shared.Converters namespace. They need WPF, which the
// net10.0 QuariZo.Shared assembly has not, so they live in the app under that namespace.
using System.Collections;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using QuariZo.Shared.Models.Configuration;
using QuariZo.Shared.Models.Language;
using WPFLocalizeExtension.Extensions;

namespace QuariZo.Shared.Converters;

internal static class Loc
{
    /// <summary>The text of a key of QuariZo.ResxProvider's Resources in the current UI language; the key itself when missing.</summary>
    public static string Text(string key)
    {
        var val = LocExtension.GetLocalizedValue<string>($"QuariZo.ResxProvider:Resources:{key}");
        return string.IsNullOrEmpty(val) ? key : val;
    }
}

/// <summary>
/// The resource key for WPFLocalizeExtension's LocalizeExtension.Key, bound to the element itself
/// (RelativeSource Self): the element's Tag when it is a string, else its Name; a string value is the key itself.
/// </summary>
public class TextToLocalizedTextMarkupConverter : IValueConverter
{
    public object? Convert(object? value, Type targetType, object? parameter, CultureInfo culture) => value switch
    {
        string s => s,
        FrameworkElement { Tag: string tag } when tag.Length > 0 => tag,
        FrameworkElement { Name: { Length: > 0 } name } => name,
        _ => parameter as string,
    };

    public object ConvertBack(object? value, Type targetType, object? parameter, CultureInfo culture) => DependencyProperty.UnsetValue;
}

/// <summary>
/// The localized text of a public (QuariZo.ResxProvider) string resource: the key is the converter
/// parameter, or, without one, the bound value (e.g. Item1 of a summary row).
/// </summary>
public class StringsPublicResource : IValueConverter
{
    public object? Convert(object? value, Type targetType, object? parameter, CultureInfo culture)
    {
        var key = parameter as string ?? value as string;
        return string.IsNullOrEmpty(key) ? value : Loc.Text(key);
    }

    public object ConvertBack(object? value, Type targetType, object? parameter, CultureInfo culture) => DependencyProperty.UnsetValue;
}

/// <summary>Visible when the value is of the type given as converter parameter (or of any type when none is given), else Collapsed.</summary>
public class ModelsItemTypeToVisibilityConverter : IValueConverter
{
    public object Convert(object? value, Type targetType, object? parameter, CultureInfo culture)
    {
        bool visible = value != null && (parameter is not Type t || t.IsInstanceOfType(value));
        return visible ? Visibility.Visible : Visibility.Collapsed;
    }

    public object ConvertBack(object? value, Type targetType, object? parameter, CultureInfo culture) => DependencyProperty.UnsetValue;
}

/// <summary>The display text of a model item: a request type's title, a localized string's value, else ToString().</summary>
public class ModelsItemTypeToTextConverter : IValueConverter
{
    public object? Convert(object? value, Type targetType, object? parameter, CultureInfo culture) => value switch
    {
        null => "-",
        MasterReqModel m => m.Title?.Value ?? m.MasterReqTypeStr,
        XmlLocalizedString s => s.Value,
        _ => value.ToString(),
    };

    public object ConvertBack(object? value, Type targetType, object? parameter, CultureInfo culture) => DependencyProperty.UnsetValue;
}

/// <summary>True (Visible for a Visibility target) when the bound collection has at least one item.</summary>
public class ContainsSavedProfilesConverter : IValueConverter
{
    public object Convert(object? value, Type targetType, object? parameter, CultureInfo culture)
    {
        bool any = value is IEnumerable e && e.GetEnumerator().MoveNext();
        if (targetType == typeof(Visibility))
            return any ? Visibility.Visible : Visibility.Collapsed;
        return any;
    }

    public object ConvertBack(object? value, Type targetType, object? parameter, CultureInfo culture) => DependencyProperty.UnsetValue;
}

/// <summary>
/// Where a certificate's key lives, as text: the bound bool is "on a smart card"; the parameter
/// "SmartCardKey|WindowsStoreKey" names the two resource keys.
/// </summary>
public class BoolToWindowsOperationTextConverter : IValueConverter
{
    public object Convert(object? value, Type targetType, object? parameter, CultureInfo culture)
    {
        var keys = (parameter as string ?? "CreateRequestVMBase_SmartCard|CreateRequestVMBase_Winstore").Split('|');
        bool onCard = value is true;
        return Loc.Text(onCard ? keys[0] : keys[keys.Length - 1]);
    }

    public object ConvertBack(object? value, Type targetType, object? parameter, CultureInfo culture) => DependencyProperty.UnsetValue;
}
