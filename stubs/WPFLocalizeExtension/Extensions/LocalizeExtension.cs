// Stand-in for the attached properties 003's XAML sets from the WPFLocalizeExtension namespace (not in the public
// library): LocalizeExtension.Key localizes the element it is set on (TextBlock/TextBox Text, HeaderedContentControl
// or HeaderedItemsControl Header, ContentControl Content) and keeps it localized across culture changes;
// LocalizePrefixExtension.Position says where the localized text goes relative to the element's own text.
using System.Windows;
using System.Windows.Controls;
using WPFLocalizeExtension.Engine;
using WPFLocalizeExtension.Providers;

namespace WPFLocalizeExtension.Extensions;

/// <summary>Where the localized text goes relative to the text the element already had.</summary>
public enum LocalizePrefixPosition
{
    /// <summary>The localized text replaces the element's text.</summary>
    None = 0,

    /// <summary>The localized text is put before the element's own text.</summary>
    Prefix = 1,

    /// <summary>The localized text is put after the element's own text.</summary>
    Suffix = 2,
}

public static class LocalizeExtension
{
    /// <summary>Resource key ("Key", "Dictionary:Key" or "Assembly:Dictionary:Key"); null/empty leaves the element alone.</summary>
    public static readonly DependencyProperty KeyProperty = DependencyProperty.RegisterAttached(
        "Key", typeof(string), typeof(LocalizeExtension), new PropertyMetadata(null, OnKeyChanged));

    private static readonly DependencyProperty OriginalTextProperty = DependencyProperty.RegisterAttached(
        "OriginalText", typeof(string), typeof(LocalizeExtension), new PropertyMetadata(null));

    public static string? GetKey(DependencyObject obj) => (string?)obj.GetValue(KeyProperty);

    public static void SetKey(DependencyObject obj, string? value) => obj.SetValue(KeyProperty, value);

    private static void OnKeyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        if (e.NewValue is not string key || key.Length == 0)
        {
            LocalizedTargets.Unregister(d, KeyProperty);
            return;
        }
        LocalizedTargets.Register(d, KeyProperty, Apply);
        Apply(d);
        if (d is FrameworkElement { IsLoaded: false } fe)
        {
            RoutedEventHandler? onLoaded = null;
            onLoaded = (_, _) =>
            {
                fe.Loaded -= onLoaded;
                Apply(fe);
            };
            fe.Loaded += onLoaded;
        }
    }

    /// <summary>Re-localizes <paramref name="d"/> from its current Key and Position.</summary>
    internal static void Apply(DependencyObject d)
    {
        var key = GetKey(d);
        if (string.IsNullOrEmpty(key))
            return;
        var dp = TextProperty(d);
        if (dp is null)
            return;

        var value = ResxLocalizationProvider.Instance.GetLocalizedObject(key, d, LocalizeDictionary.Instance.Culture);
        string text = value?.ToString() ?? (LocalizeDictionary.Instance.OutputMissingKeys ? key : "");

        var position = LocalizePrefixExtension.GetPosition(d);
        if (position != LocalizePrefixPosition.None)
        {
            if (d.ReadLocalValue(OriginalTextProperty) == DependencyProperty.UnsetValue)
                d.SetValue(OriginalTextProperty, d.GetValue(dp)?.ToString() ?? "");
            var own = (string)d.GetValue(OriginalTextProperty);
            text = position == LocalizePrefixPosition.Prefix ? text + own : own + text;
        }
        d.SetValue(dp, text);
    }

    private static DependencyProperty? TextProperty(DependencyObject d) => d switch
    {
        TextBlock => TextBlock.TextProperty,
        TextBox => TextBox.TextProperty,
        HeaderedContentControl => HeaderedContentControl.HeaderProperty,
        HeaderedItemsControl => HeaderedItemsControl.HeaderProperty,
        ContentControl => ContentControl.ContentProperty,
        _ => null,
    };
}

public static class LocalizePrefixExtension
{
    public static readonly DependencyProperty PositionProperty = DependencyProperty.RegisterAttached(
        "Position", typeof(LocalizePrefixPosition), typeof(LocalizePrefixExtension),
        new PropertyMetadata(LocalizePrefixPosition.None, (d, _) => LocalizeExtension.Apply(d)));

    public static LocalizePrefixPosition GetPosition(DependencyObject obj) => (LocalizePrefixPosition)obj.GetValue(PositionProperty);

    public static void SetPosition(DependencyObject obj, LocalizePrefixPosition value) => obj.SetValue(PositionProperty, value);
}
