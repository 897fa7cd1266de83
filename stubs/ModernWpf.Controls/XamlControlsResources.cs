// Stand-in for ModernWpf's XamlControlsResources: the named control styles apps base their own styles on
// (DefaultHyperlinkButtonStyle, DefaultGridViewStyle). Merge it into App.xaml next to ThemeResources.
using System.Windows;
using System.Windows.Input;

namespace ModernWpf.Controls;

public class XamlControlsResources : ResourceDictionary
{
    public XamlControlsResources()
    {
        // The templates come from this assembly's Themes/Generic.xaml (theme styles still apply under an
        // explicit style); these keyed styles only carry the look that styles based on them inherit.
        var hyperlink = new Style(typeof(HyperlinkButton));
        hyperlink.Setters.Add(new Setter(FrameworkElement.CursorProperty, Cursors.Hand));
        hyperlink.Setters.Add(new Setter(System.Windows.Controls.Control.ForegroundProperty, new DynamicResourceExtension("HyperlinkButtonForeground")));
        hyperlink.Setters.Add(new Setter(System.Windows.Controls.Control.BackgroundProperty, System.Windows.Media.Brushes.Transparent));
        hyperlink.Setters.Add(new Setter(System.Windows.Controls.Control.PaddingProperty, new Thickness(0)));
        this["DefaultHyperlinkButtonStyle"] = hyperlink;

        this["DefaultGridViewStyle"] = new Style(typeof(GridView));
    }
}
