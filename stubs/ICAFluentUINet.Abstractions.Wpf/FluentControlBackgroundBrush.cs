// Stand-in for the maker's ICAFluentUINet.Abstractions.Wpf.FluentControlBackgroundBrush: markup extension giving
// the control-background brush of the current ModernWpf theme (light #FBFBFB, dark #2C2C2C), optionally moved
// away from the page background by PerceivedLightness (0..1: darker in the light theme, lighter in the dark one)
// and kept at or above MinLightness (0..1, HSL lightness). The target is updated when the theme changes.
using System.Windows;
using System.Windows.Markup;
using System.Windows.Media;
using ModernWpf;

namespace ICAFluentUINet.Abstractions.Wpf;

[MarkupExtensionReturnType(typeof(Brush))]
public class FluentControlBackgroundBrush : MarkupExtension
{
    public double PerceivedLightness { get; set; }

    public double MinLightness { get; set; }

    public override object ProvideValue(IServiceProvider serviceProvider)
    {
        var pvt = serviceProvider?.GetService(typeof(IProvideValueTarget)) as IProvideValueTarget;
        if (pvt?.TargetObject is DependencyObject d && pvt.TargetProperty is DependencyProperty dp)
        {
            var weak = new WeakReference<DependencyObject>(d);
            EventHandler? handler = null;
            handler = (_, _) =>
            {
                if (!weak.TryGetTarget(out var target))
                {
                    ThemeManager.Current.ActualApplicationThemeChanged -= handler;
                    return;
                }
                target.Dispatcher.BeginInvoke(() => target.SetValue(dp, CreateBrush()));
            };
            ThemeManager.Current.ActualApplicationThemeChanged += handler;
        }
        return CreateBrush();
    }

    /// <summary>The brush for the theme in force.</summary>
    public Brush CreateBrush()
    {
        bool dark = ThemeManager.Current.ActualApplicationTheme == ApplicationTheme.Dark;
        Color baseColor = dark ? Color.FromRgb(0x2C, 0x2C, 0x2C) : Color.FromRgb(0xFB, 0xFB, 0xFB);
        var (h, s, l) = ToHsl(baseColor);
        double shift = Math.Clamp(PerceivedLightness, 0, 1);
        l = dark ? l + shift : l - shift;
        l = Math.Clamp(Math.Max(l, Math.Clamp(MinLightness, 0, 1)), 0, 1);
        var brush = new SolidColorBrush(FromHsl(h, s, l));
        brush.Freeze();
        return brush;
    }

    private static (double H, double S, double L) ToHsl(Color c)
    {
        double r = c.R / 255.0, g = c.G / 255.0, b = c.B / 255.0;
        double max = Math.Max(r, Math.Max(g, b)), min = Math.Min(r, Math.Min(g, b));
        double l = (max + min) / 2, h = 0, s = 0;
        if (max > min)
        {
            double d = max - min;
            s = l > 0.5 ? d / (2 - max - min) : d / (max + min);
            h = max == r ? (g - b) / d + (g < b ? 6 : 0) : max == g ? (b - r) / d + 2 : (r - g) / d + 4;
            h /= 6;
        }
        return (h, s, l);
    }

    private static Color FromHsl(double h, double s, double l)
    {
        if (s == 0)
        {
            byte v = (byte)Math.Round(l * 255);
            return Color.FromRgb(v, v, v);
        }
        double q = l < 0.5 ? l * (1 + s) : l + s - l * s;
        double p = 2 * l - q;
        return Color.FromRgb(Channel(p, q, h + 1.0 / 3), Channel(p, q, h), Channel(p, q, h - 1.0 / 3));
    }

    private static byte Channel(double p, double q, double t)
    {
        if (t < 0) t += 1;
        if (t > 1) t -= 1;
        double v = t < 1.0 / 6 ? p + (q - p) * 6 * t : t < 0.5 ? q : t < 2.0 / 3 ? p + (q - p) * (2.0 / 3 - t) * 6 : p;
        return (byte)Math.Round(Math.Clamp(v, 0, 1) * 255);
    }
}
