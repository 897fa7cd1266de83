// Stand-in for the maker's ICAFluentUINet.CustomControls.SnackBarManager: a short message bar at the bottom of the
// application's main window (with a close cross or an action button) that disappears after the given time.
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Threading;

namespace ICAFluentUINet.CustomControls;

public static class SnackBarManager
{
    private static readonly Brush DefaultBackground = Freeze(new SolidColorBrush(Color.FromRgb(0x32, 0x32, 0x32)));

    /// <summary>Shows <paramref name="message"/> with a close cross for <paramref name="durationMs"/> milliseconds.</summary>
    public static void ShowSnackBarWithCrossInMainWindow(string message, double durationMs, Brush? background) =>
        Show(message, "✕", null, durationMs, background);

    /// <summary>As <see cref="ShowSnackBarWithCrossInMainWindow(string, double, Brush?)"/>, background given as a colour.</summary>
    public static void ShowSnackBarWithCrossInMainWindow(string message, double durationMs, Color? background) =>
        Show(message, "✕", null, durationMs, ToBrush(background));

    /// <summary>
    /// Shows <paramref name="message"/> with a button <paramref name="buttonText"/>; pressing it closes the bar and
    /// runs <paramref name="buttonAction"/>.
    /// </summary>
    public static void ShowSnackBarInMainWindow(string message, string buttonText, Action buttonAction, double durationMs, Brush? background) =>
        Show(message, buttonText, buttonAction, durationMs, background);

    public static void ShowSnackBarInMainWindow(string message, string buttonText, Action buttonAction, double durationMs, Color? background) =>
        Show(message, buttonText, buttonAction, durationMs, ToBrush(background));

    private static void Show(string message, string buttonText, Action? buttonAction, double durationMs, Brush? background)
    {
        var app = Application.Current;
        if (app is null)
            return;
        if (!app.Dispatcher.CheckAccess())
        {
            app.Dispatcher.BeginInvoke(() => Show(message, buttonText, buttonAction, durationMs, background));
            return;
        }
        if (app.MainWindow?.Content is not UIElement root || AdornerLayer.GetAdornerLayer(root) is not { } layer)
            return;

        var text = new TextBlock
        {
            Text = message,
            Foreground = Brushes.White,
            TextWrapping = TextWrapping.Wrap,
            VerticalAlignment = VerticalAlignment.Center,
            Margin = new Thickness(0, 0, 16, 0),
        };
        var button = new Button
        {
            Content = buttonText,
            Foreground = Brushes.White,
            Background = Brushes.Transparent,
            BorderThickness = new Thickness(0),
            Padding = new Thickness(8, 4, 8, 4),
            VerticalAlignment = VerticalAlignment.Center,
        };
        var dock = new DockPanel();
        DockPanel.SetDock(button, Dock.Right);
        dock.Children.Add(button);
        dock.Children.Add(text);
        var bar = new Border
        {
            Child = dock,
            Background = background ?? DefaultBackground,
            CornerRadius = new CornerRadius(4),
            Padding = new Thickness(16, 8, 8, 8),
            Margin = new Thickness(24),
            MinWidth = 300,
            MaxWidth = 700,
            HorizontalAlignment = HorizontalAlignment.Center,
            VerticalAlignment = VerticalAlignment.Bottom,
        };

        var adorner = new BarAdorner(root, bar);
        layer.Add(adorner);

        var timer = new DispatcherTimer { Interval = TimeSpan.FromMilliseconds(Math.Max(durationMs, 1)) };
        void Close()
        {
            timer.Stop();
            layer.Remove(adorner);
        }
        timer.Tick += (_, _) => Close();
        button.Click += (_, _) =>
        {
            Close();
            buttonAction?.Invoke();
        };
        timer.Start();
    }

    private static Brush? ToBrush(Color? color) => color is { } c ? Freeze(new SolidColorBrush(c)) : null;

    private static Brush Freeze(Brush b)
    {
        b.Freeze();
        return b;
    }

    /// <summary>Adorner laying the bar over the bottom of the adorned element; only the bar takes mouse input.</summary>
    private sealed class BarAdorner : Adorner
    {
        private readonly FrameworkElement _child;

        public BarAdorner(UIElement adorned, FrameworkElement child) : base(adorned)
        {
            _child = child;
            AddVisualChild(child);
        }

        protected override int VisualChildrenCount => 1;

        protected override Visual GetVisualChild(int index) => index == 0 ? _child : throw new ArgumentOutOfRangeException(nameof(index));

        protected override Size MeasureOverride(Size constraint)
        {
            _child.Measure(AdornedElement.RenderSize);
            return AdornedElement.RenderSize;
        }

        protected override Size ArrangeOverride(Size finalSize)
        {
            _child.Arrange(new Rect(AdornedElement.RenderSize));
            return AdornedElement.RenderSize;
        }
    }
}
