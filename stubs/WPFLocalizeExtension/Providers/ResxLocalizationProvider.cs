// Stand-in for WPFLocalizeExtension.Providers.ResxLocalizationProvider: finds strings in the compiled .resx
// resources of an assembly. Keys are "Assembly:Dictionary:Key", "Dictionary:Key" or "Key"; the missing parts come
// from the attached DefaultAssembly/DefaultDictionary of the target (inherited down the element tree), else
// from FallbackAssembly/FallbackDictionary (set by the first DefaultAssembly/DefaultDictionary assigned anywhere,
// since pages in a Frame do not inherit from the window), else the entry assembly and "Resources".
// The resources "Dictionary" of assembly "A" are the manifest resource "A.Strings.Dictionary.resources" if the
// assembly has it, otherwise any manifest resource named "….Dictionary.resources" (satellite assemblies give
// the other cultures, with the usual parent-culture fallback).
using System.Collections.Concurrent;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Resources;
using System.Windows;

namespace WPFLocalizeExtension.Providers;

public class ResxLocalizationProvider
{
    private readonly ConcurrentDictionary<(string Assembly, string Dictionary), ResourceManager?> _managers = new();

    public static ResxLocalizationProvider Instance { get; } = new();

    public static readonly DependencyProperty DefaultAssemblyProperty = DependencyProperty.RegisterAttached(
        "DefaultAssembly", typeof(string), typeof(ResxLocalizationProvider),
        new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.Inherits, OnDefaultAssemblyChanged));

    public static readonly DependencyProperty DefaultDictionaryProperty = DependencyProperty.RegisterAttached(
        "DefaultDictionary", typeof(string), typeof(ResxLocalizationProvider),
        new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.Inherits, OnDefaultDictionaryChanged));

    public static string? GetDefaultAssembly(DependencyObject obj) => (string?)obj.GetValue(DefaultAssemblyProperty);

    public static void SetDefaultAssembly(DependencyObject obj, string? value) => obj.SetValue(DefaultAssemblyProperty, value);

    public static string? GetDefaultDictionary(DependencyObject obj) => (string?)obj.GetValue(DefaultDictionaryProperty);

    public static void SetDefaultDictionary(DependencyObject obj, string? value) => obj.SetValue(DefaultDictionaryProperty, value);

    /// <summary>Assembly used when neither the key nor the target names one.</summary>
    public string? FallbackAssembly { get; set; }

    /// <summary>Dictionary used when neither the key nor the target names one.</summary>
    public string? FallbackDictionary { get; set; }

    private static void OnDefaultAssemblyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        if (e.NewValue is string s && s.Length > 0)
            Instance.FallbackAssembly ??= s;
    }

    private static void OnDefaultDictionaryChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        if (e.NewValue is string s && s.Length > 0)
            Instance.FallbackDictionary ??= s;
    }

    /// <summary>Splits a key into assembly, dictionary and key, filling the missing parts for <paramref name="target"/>.</summary>
    public (string Assembly, string Dictionary, string Key) ParseKey(string fullKey, DependencyObject? target)
    {
        var parts = fullKey.Split(':');
        string? assembly = null, dictionary = null;
        string key;
        switch (parts.Length)
        {
            case 1:
                key = parts[0];
                break;
            case 2:
                dictionary = parts[0];
                key = parts[1];
                break;
            default:
                assembly = parts[0];
                dictionary = parts[1];
                key = string.Join(":", parts, 2, parts.Length - 2);
                break;
        }
        if (string.IsNullOrEmpty(assembly))
            assembly = (target is null ? null : GetDefaultAssembly(target)) ?? FallbackAssembly ?? Assembly.GetEntryAssembly()?.GetName().Name ?? "";
        if (string.IsNullOrEmpty(dictionary))
            dictionary = (target is null ? null : GetDefaultDictionary(target)) ?? FallbackDictionary ?? "Resources";
        return (assembly, dictionary, key.Trim());
    }

    /// <summary>The resource value of <paramref name="fullKey"/> in <paramref name="culture"/>, or null if there is none.</summary>
    public object? GetLocalizedObject(string fullKey, DependencyObject? target, CultureInfo culture)
    {
        if (string.IsNullOrWhiteSpace(fullKey))
            return null;
        var (assembly, dictionary, key) = ParseKey(fullKey, target);
        var manager = _managers.GetOrAdd((assembly, dictionary), k => CreateManager(k.Assembly, k.Dictionary));
        if (manager is null)
            return null;
        try
        {
            return manager.GetObject(key, culture);
        }
        catch (MissingManifestResourceException)
        {
            return null;
        }
    }

    private static ResourceManager? CreateManager(string assemblyName, string dictionary)
    {
        var assembly = FindAssembly(assemblyName);
        if (assembly is null)
            return null;
        var names = assembly.GetManifestResourceNames();
        string preferred = $"{assemblyName}.Strings.{dictionary}.resources";
        string? name = names.FirstOrDefault(n => n == preferred)
            ?? names.FirstOrDefault(n => n == $"{assemblyName}.{dictionary}.resources")
            ?? names.FirstOrDefault(n => n.EndsWith("." + dictionary + ".resources", StringComparison.Ordinal))
            ?? names.FirstOrDefault(n => n == dictionary + ".resources");
        if (name is null)
            return null;
        return new ResourceManager(name[..^".resources".Length], assembly);
    }

    private static Assembly? FindAssembly(string name)
    {
        foreach (var a in AppDomain.CurrentDomain.GetAssemblies())
        {
            if (string.Equals(a.GetName().Name, name, StringComparison.OrdinalIgnoreCase))
                return a;
        }
        try
        {
            return Assembly.Load(new AssemblyName(name));
        }
        catch (Exception ex) when (ex is FileNotFoundException or FileLoadException or BadImageFormatException or ArgumentException)
        {
            return null;
        }
    }
}
