// Stand-in for WPFLocalizeExtension.Extensions.LocExtension: {lex:Loc Key} / {LocExtension Key} markup extension
// giving the localized resource value; its targets are updated when LocalizeDictionary.Instance.Culture changes.
// Also the static GetLocalizedValue<T> lookup used from code.
using System.ComponentModel;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using System.Windows.Markup;
using WPFLocalizeExtension.Engine;
using WPFLocalizeExtension.Providers;

namespace WPFLocalizeExtension.Extensions;

[MarkupExtensionReturnType(typeof(object))]
[ContentProperty(nameof(Key))]
public class LocExtension : MarkupExtension
{
    public LocExtension()
    {
    }

    public LocExtension(string key)
    {
        Key = key;
    }

    /// <summary>"Key", "Dictionary:Key" or "Assembly:Dictionary:Key".</summary>
    [ConstructorArgument("key")]
    public string? Key { get; set; }

    /// <summary>Optional converter applied to the resource value.</summary>
    public IValueConverter? Converter { get; set; }

    public object? ConverterParameter { get; set; }

    /// <summary>Culture name to use instead of LocalizeDictionary.Instance.Culture.</summary>
    public string? ForceCulture { get; set; }

    /// <summary>The resource value of <paramref name="key"/> in LocalizeDictionary.Instance.Culture, or default when missing.</summary>
    public static T GetLocalizedValue<T>(string key) => GetLocalizedValue<T>(key, null);

    /// <summary>The resource value of <paramref name="key"/> in <paramref name="culture"/> (null = current), or default when missing.</summary>
    public static T GetLocalizedValue<T>(string key, CultureInfo? culture)
    {
        var value = ResxLocalizationProvider.Instance.GetLocalizedObject(key, null, culture ?? LocalizeDictionary.Instance.Culture);
        return ConvertTo<T>(value);
    }

    public override object? ProvideValue(IServiceProvider serviceProvider)
    {
        var pvt = serviceProvider?.GetService(typeof(IProvideValueTarget)) as IProvideValueTarget;
        var targetObject = pvt?.TargetObject;
        var targetProperty = pvt?.TargetProperty;

        // Inside a template WPF calls ProvideValue again for each instance.
        if (targetObject is not null && targetObject.GetType().FullName == "System.Windows.SharedDp")
            return this;

        if (targetObject is DependencyObject d && targetProperty is DependencyProperty dp)
        {
            LocalizedTargets.Register(d, dp, t => t.SetValue(dp, GetValue(t, dp.PropertyType)));
            // While the XAML is being loaded the element is not in its tree yet, so the inherited
            // DefaultAssembly/DefaultDictionary are only visible once it has loaded.
            if (d is FrameworkElement fe && !fe.IsLoaded)
            {
                RoutedEventHandler? onLoaded = null;
                onLoaded = (_, _) =>
                {
                    fe.Loaded -= onLoaded;
                    fe.SetValue(dp, GetValue(fe, dp.PropertyType));
                };
                fe.Loaded += onLoaded;
            }
            return GetValue(d, dp.PropertyType);
        }

        var type = targetProperty switch
        {
            System.Reflection.PropertyInfo pi => pi.PropertyType,
            DependencyProperty p => p.PropertyType,
            _ => typeof(object),
        };
        return GetValue(targetObject as DependencyObject, type);
    }

    /// <summary>The value for a target property of <paramref name="targetType"/>.</summary>
    internal object? GetValue(DependencyObject? target, Type targetType)
    {
        var culture = ForceCulture is { Length: > 0 } forced ? CultureInfo.GetCultureInfo(forced) : LocalizeDictionary.Instance.Culture;
        var value = Key is null ? null : ResxLocalizationProvider.Instance.GetLocalizedObject(Key, target, culture);

        if (Converter is not null)
            return Converter.Convert(value, targetType, ConverterParameter, culture);

        if (value is null)
        {
            if (targetType == typeof(string) || targetType == typeof(object))
                return LocalizeDictionary.Instance.OutputMissingKeys ? Key ?? "" : "";
            return DependencyProperty.UnsetValue;
        }
        if (targetType.IsInstanceOfType(value))
            return value;
        var converter = TypeDescriptor.GetConverter(targetType);
        if (converter.CanConvertFrom(value.GetType()))
            return converter.ConvertFrom(null, CultureInfo.InvariantCulture, value);
        return DependencyProperty.UnsetValue;
    }

    internal static T ConvertTo<T>(object? value)
    {
        if (value is null)
            return default!;
        if (value is T typed)
            return typed;
        if (typeof(T) == typeof(string))
            return (T)(object)value.ToString()!;
        var converter = TypeDescriptor.GetConverter(typeof(T));
        if (converter.CanConvertFrom(value.GetType()))
            return (T)converter.ConvertFrom(null, CultureInfo.InvariantCulture, value)!;
        return default!;
    }
}
