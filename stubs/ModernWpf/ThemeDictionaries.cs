// Stand-in for ModernWpf's Light/Dark theme dictionaries: a small set of the keys, built in code.
// NOTE: SystemAccentColor is a Brush here (see below).
using System.Windows;
using System.Windows.Media;

namespace ModernWpf;

internal static class ThemeDictionaries
{
    private static readonly Color Accent = Color.FromRgb(0x00, 0x78, 0xD4);
    private static readonly Color AccentLight1 = Color.FromRgb(0x42, 0x9C, 0xE3);
    private static readonly Color AccentLight2 = Color.FromRgb(0x76, 0xB9, 0xED);
    private static readonly Color AccentDark1 = Color.FromRgb(0x00, 0x5A, 0x9E);
    private static readonly Color AccentDark2 = Color.FromRgb(0x00, 0x42, 0x75);

    public static ResourceDictionary Create(ApplicationTheme theme)
    {
        bool dark = theme == ApplicationTheme.Dark;
        var d = new ResourceDictionary();

        Color baseHigh = dark ? Colors.White : Colors.Black;
        Color baseMedium = dark ? Color.FromArgb(0x99, 0xFF, 0xFF, 0xFF) : Color.FromArgb(0x99, 0x00, 0x00, 0x00);
        Color baseLow = dark ? Color.FromArgb(0x33, 0xFF, 0xFF, 0xFF) : Color.FromArgb(0x33, 0x00, 0x00, 0x00);
        Color altHigh = dark ? Colors.Black : Colors.White;
        Color altMediumSmoke = dark ? Color.FromArgb(0x99, 0x00, 0x00, 0x00) : Color.FromArgb(0x99, 0xFF, 0xFF, 0xFF);
        Color chromeMedium = dark ? Color.FromRgb(0x1F, 0x1F, 0x1F) : Color.FromRgb(0xE6, 0xE6, 0xE6);
        Color dialogBackground = dark ? Color.FromRgb(0x2B, 0x2B, 0x2B) : Color.FromRgb(0xF9, 0xF9, 0xF9);
        Color commandSpace = dark ? Color.FromRgb(0x20, 0x20, 0x20) : Color.FromRgb(0xF3, 0xF3, 0xF3);
        Color link = dark ? AccentLight2 : AccentDark1;
        Color linkOver = dark ? AccentLight1 : AccentDark2;

        // Upstream ModernWpf has SystemAccentColor as a Color; 003's XAML uses it as a Brush
        // (Foreground="{DynamicResource SystemAccentColor}"), which with a Color throws at run time, so here it is a
        // brush. The accent as a Color: SystemAccentColorValue (and the Light/Dark variants below).
        d["SystemAccentColor"] = Brush(Accent);
        d["SystemAccentColorValue"] = Accent;
        d["SystemAccentColorBrush"] = Brush(Accent);
        d["SystemAccentColorLight1"] = AccentLight1;
        d["SystemAccentColorLight2"] = AccentLight2;
        d["SystemAccentColorDark1"] = AccentDark1;
        d["SystemAccentColorDark2"] = AccentDark2;
        d["SystemBaseHighColor"] = baseHigh;
        d["SystemBaseMediumColor"] = baseMedium;
        d["SystemBaseLowColor"] = baseLow;
        d["SystemAltHighColor"] = altHigh;
        d["SystemChromeMediumColor"] = chromeMedium;

        d["SystemControlHighlightAccentBrush"] = Brush(Accent);
        d["SystemControlForegroundAccentBrush"] = Brush(Accent);
        d["SystemControlForegroundBaseHighBrush"] = Brush(baseHigh);
        d["SystemControlForegroundBaseMediumBrush"] = Brush(baseMedium);
        d["SystemControlDisabledBaseMediumLowBrush"] = Brush(baseLow);
        d["SystemControlBackgroundAltHighBrush"] = Brush(altHigh);
        d["SystemControlPageBackgroundAltHighBrush"] = Brush(altHigh);
        d["SystemControlPageTextBaseHighBrush"] = Brush(baseHigh);
        d["ApplicationPageBackgroundThemeBrush"] = Brush(altHigh);
        d["SystemControlHyperlinkTextBrush"] = Brush(link);
        d["SystemControlHyperlinkBaseMediumBrush"] = Brush(baseMedium);

        d["ContentDialogBackground"] = Brush(dialogBackground);
        d["ContentDialogForeground"] = Brush(baseHigh);
        d["ContentDialogBorderBrush"] = Brush(baseLow);
        d["ContentDialogCommandSpaceBackground"] = Brush(commandSpace);
        d["ContentDialogTopOverlay"] = Brush(altMediumSmoke);
        d["ContentDialogBorderWidth"] = new Thickness(1);
        d["ContentDialogPadding"] = new Thickness(24);

        d["HyperlinkButtonForeground"] = Brush(link);
        d["HyperlinkButtonForegroundPointerOver"] = Brush(linkOver);
        d["HyperlinkButtonForegroundPressed"] = Brush(baseMedium);
        d["HyperlinkButtonForegroundDisabled"] = Brush(baseLow);

        d["ControlCornerRadius"] = new CornerRadius(4);
        d["OverlayCornerRadius"] = new CornerRadius(8);
        return d;
    }

    private static SolidColorBrush Brush(Color c)
    {
        var b = new SolidColorBrush(c);
        b.Freeze();
        return b;
    }
}
