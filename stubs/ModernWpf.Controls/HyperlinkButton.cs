// Stand-in for ModernWpf.Controls.HyperlinkButton: a link-looking button; a click opens NavigateUri with the
// system's handler (browser, mail client) unless a Click handler marked the event handled.
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls.Primitives;

namespace ModernWpf.Controls;

public class HyperlinkButton : ButtonBase
{
    static HyperlinkButton()
    {
        DefaultStyleKeyProperty.OverrideMetadata(typeof(HyperlinkButton), new FrameworkPropertyMetadata(typeof(HyperlinkButton)));
    }

    public static readonly DependencyProperty NavigateUriProperty = DependencyProperty.Register(
        nameof(NavigateUri), typeof(Uri), typeof(HyperlinkButton), new PropertyMetadata(null));

    public Uri? NavigateUri
    {
        get => (Uri?)GetValue(NavigateUriProperty);
        set => SetValue(NavigateUriProperty, value);
    }

    protected override void OnClick()
    {
        var args = new RoutedEventArgs(ClickEvent, this);
        RaiseEvent(args);
        if (Command?.CanExecute(CommandParameter) == true)
            Command.Execute(CommandParameter);
        if (!args.Handled && NavigateUri is { } uri)
            OpenUri(uri);
    }

    /// <summary>Opens the URI with the shell; failures (no handler, not Windows) are ignored.</summary>
    private static void OpenUri(Uri uri)
    {
        try
        {
            Process.Start(new ProcessStartInfo(uri.IsAbsoluteUri ? uri.AbsoluteUri : uri.OriginalString) { UseShellExecute = true });
        }
        catch (Exception ex) when (ex is System.ComponentModel.Win32Exception or InvalidOperationException or PlatformNotSupportedException)
        {
            Trace.TraceWarning($"HyperlinkButton: cannot open {uri}: {ex.Message}");
        }
    }
}
