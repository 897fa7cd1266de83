// Stand-in for the maker's ICA.NET.MVVM.WPF: turns a XAML CommandParameter into the command's parameter type.
using System.ComponentModel;
using System.Globalization;

namespace ICA.NET.MVVM.WPF;

internal static class CommandParameter
{
    /// <summary>
    /// null gives default(T); a value of type T is passed as is; anything else (typically a string written in
    /// XAML, e.g. CommandParameter="True") goes through T's TypeConverter.
    /// </summary>
    public static T Convert<T>(object? parameter)
    {
        if (parameter is null)
            return default!;
        if (parameter is T typed)
            return typed;

        var target = Nullable.GetUnderlyingType(typeof(T)) ?? typeof(T);
        var converter = TypeDescriptor.GetConverter(target);
        if (converter.CanConvertFrom(parameter.GetType()))
            return (T)converter.ConvertFrom(null, CultureInfo.InvariantCulture, parameter)!;
        if (parameter is IConvertible && typeof(IConvertible).IsAssignableFrom(target))
            return (T)System.Convert.ChangeType(parameter, target, CultureInfo.InvariantCulture);

        throw new ArgumentException($"Command parameter of type {parameter.GetType()} cannot be converted to {typeof(T)}.", nameof(parameter));
    }
}
