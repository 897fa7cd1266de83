// Stand-in for WPFLocalizeExtension.Engine.LocalizeDictionary: holds the UI culture; setting Culture re-localizes
// every target of {LocExtension} and LocalizeExtension.Key.
using System.ComponentModel;
using System.Globalization;
using System.Windows;

namespace WPFLocalizeExtension.Engine;

public class LocalizeDictionary : INotifyPropertyChanged
{
    private CultureInfo _culture = CultureInfo.CurrentUICulture;

    public static LocalizeDictionary Instance { get; } = new();

    /// <summary>Design-time culture (attached, e.g. lex:LocalizeDictionary.DesignCulture="en"); no run-time effect.</summary>
    public static readonly DependencyProperty DesignCultureProperty = DependencyProperty.RegisterAttached(
        "DesignCulture", typeof(string), typeof(LocalizeDictionary), new PropertyMetadata(null));

    public static string? GetDesignCulture(DependencyObject obj) => (string?)obj.GetValue(DesignCultureProperty);

    public static void SetDesignCulture(DependencyObject obj, string? value) => obj.SetValue(DesignCultureProperty, value);

    /// <summary>Attached form of <see cref="OutputMissingKeys"/> (lex:LocalizeDictionary.OutputMissingKeys="False"); sets the global switch.</summary>
    public static readonly DependencyProperty OutputMissingKeysProperty = DependencyProperty.RegisterAttached(
        "OutputMissingKeys", typeof(bool), typeof(LocalizeDictionary),
        new PropertyMetadata(true, (_, e) => Instance.OutputMissingKeys = (bool)e.NewValue));

    public static bool GetOutputMissingKeys(DependencyObject obj) => (bool)obj.GetValue(OutputMissingKeysProperty);

    public static void SetOutputMissingKeys(DependencyObject obj, bool value) => obj.SetValue(OutputMissingKeysProperty, value);

    /// <summary>The culture strings are looked up in. Setting it updates all localized targets.</summary>
    public CultureInfo Culture
    {
        get => _culture;
        set
        {
            ArgumentNullException.ThrowIfNull(value);
            if (Equals(_culture, value))
                return;
            _culture = value;
            if (SetCurrentThreadCulture)
                CultureInfo.CurrentUICulture = value;
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(Culture)));
            CultureChanged?.Invoke(this, EventArgs.Empty);
            LocalizedTargets.RefreshAll();
        }
    }

    /// <summary>When true (default), setting Culture also sets the current thread's UI culture.</summary>
    public bool SetCurrentThreadCulture { get; set; } = true;

    /// <summary>When true (default), a missing key shows as the key itself on string targets; else as empty text.</summary>
    public bool OutputMissingKeys { get; set; } = true;

    public event PropertyChangedEventHandler? PropertyChanged;

    /// <summary>Raised after Culture changed.</summary>
    public event EventHandler? CultureChanged;
}
