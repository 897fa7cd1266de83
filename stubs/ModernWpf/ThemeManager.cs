// Stand-in for ModernWpf's ThemeManager / ApplicationTheme: switches the application between the light and the
// dark resource set by swapping the dictionary inside the ThemeResources merged into Application.Resources.
using System.Windows;

namespace ModernWpf;

public enum ApplicationTheme
{
    Light = 0,
    Dark = 1,
}

public class ThemeManager
{
    private ApplicationTheme? _applicationTheme;

    public static ThemeManager Current { get; } = new();

    /// <summary>The theme chosen by the application; null = the default (Light).</summary>
    public ApplicationTheme? ApplicationTheme
    {
        get => _applicationTheme;
        set
        {
            if (_applicationTheme == value)
                return;
            _applicationTheme = value;
            ApplyToApplication(ensureResources: true);
        }
    }

    /// <summary>ThemeResources.RequestedTheme: sets the theme without adding resources (the caller is one).</summary>
    internal void SetFromThemeResources(ApplicationTheme? value)
    {
        if (_applicationTheme == value)
            return;
        _applicationTheme = value;
        ApplyToApplication(ensureResources: false);
    }

    internal static void Register(ThemeResources resources)
    {
        lock (Instances)
        {
            Instances.RemoveAll(w => !w.TryGetTarget(out _));
            Instances.Add(new WeakReference<ThemeResources>(resources));
        }
    }

    private static readonly List<WeakReference<ThemeResources>> Instances = [];

    /// <summary>The theme in force.</summary>
    public ApplicationTheme ActualApplicationTheme => _applicationTheme ?? ModernWpf.ApplicationTheme.Light;

    public event EventHandler? ActualApplicationThemeChanged;

    /// <summary>
    /// Makes sure Application.Current.Resources holds a <see cref="ThemeResources"/> (adds one in front when
    /// App.xaml has none), so theme keys such as ContentDialogTopOverlay resolve. Called by ContentDialog too.
    /// </summary>
    public static ThemeResources? EnsureThemeResources()
    {
        var app = Application.Current;
        if (app is null)
            return null;
        if (!app.Dispatcher.CheckAccess())
            return app.Dispatcher.Invoke(EnsureThemeResources);

        var existing = Find(app.Resources);
        if (existing is not null)
            return existing;
        var added = new ThemeResources();
        app.Resources.MergedDictionaries.Insert(0, added);
        return added;
    }

    private static ThemeResources? Find(ResourceDictionary dictionary)
    {
        if (dictionary is ThemeResources tr)
            return tr;
        foreach (var merged in dictionary.MergedDictionaries)
        {
            var found = Find(merged);
            if (found is not null)
                return found;
        }
        return null;
    }

    private void ApplyToApplication(bool ensureResources)
    {
        var app = Application.Current;
        if (app is not null && !app.Dispatcher.CheckAccess())
        {
            app.Dispatcher.Invoke(() => ApplyToApplication(ensureResources));
            return;
        }
        if (ensureResources)
            EnsureThemeResources();
        List<ThemeResources> alive = [];
        lock (Instances)
        {
            foreach (var w in Instances)
            {
                if (w.TryGetTarget(out var r))
                    alive.Add(r);
            }
        }
        foreach (var r in alive)
            r.Apply(ActualApplicationTheme);
        ActualApplicationThemeChanged?.Invoke(this, EventArgs.Empty);
    }
}

/// <summary>
/// The theme resources (brushes/colours named as in ModernWpf: SystemAccentColor, ContentDialogTopOverlay,
/// ContentDialogBackground, HyperlinkButtonForeground, …) of the current theme. Merge it into App.xaml
/// (<c>&lt;ui:ThemeResources/&gt;</c>); reference its keys with DynamicResource so a theme switch updates them.
/// </summary>
public class ThemeResources : ResourceDictionary
{
    private ApplicationTheme? _appliedTheme;

    public ThemeResources()
    {
        ThemeManager.Register(this);
        Apply(ThemeManager.Current.ActualApplicationTheme);
    }

    /// <summary>Setting it in XAML sets the application theme.</summary>
    public ApplicationTheme? RequestedTheme
    {
        get => ThemeManager.Current.ApplicationTheme;
        set => ThemeManager.Current.SetFromThemeResources(value);
    }

    internal void Apply(ApplicationTheme theme)
    {
        if (_appliedTheme == theme)
            return;
        _appliedTheme = theme;
        MergedDictionaries.Clear();
        MergedDictionaries.Add(ThemeDictionaries.Create(theme));
    }
}
