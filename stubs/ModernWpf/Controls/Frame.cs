// Stand-in for ModernWpf.Controls.Frame: a WPF Frame that can create a page from its type, hands the navigation
// parameter to the page (NavigationEventArgs.ExtraData in Page.OnNavigatedTo) and plays a transition.
using System.Windows;
using System.Windows.Navigation;
using ModernWpf.Media.Animation;

namespace ModernWpf.Controls;

public class Frame : System.Windows.Controls.Frame
{
    private NavigationTransitionInfo? _pendingTransition;
    private object? _currentContent;

    public Frame()
    {
        NavigationUIVisibility = NavigationUIVisibility.Hidden;
        Navigating += OnFrameNavigating;
        Navigated += OnFrameNavigated;
        NavigationFailed += (_, _) => _pendingTransition = null;
    }

    /// <summary>Type of the page shown, or null.</summary>
    public Type? SourcePageType => Content?.GetType();

    /// <summary>Creates an instance of <paramref name="sourcePageType"/> (parameterless constructor) and navigates to it.</summary>
    public bool Navigate(Type sourcePageType) => Navigate(sourcePageType, null, null);

    /// <summary>As <see cref="Navigate(Type)"/>; <paramref name="parameter"/> arrives as NavigationEventArgs.ExtraData.</summary>
    public bool Navigate(Type sourcePageType, object? parameter) => Navigate(sourcePageType, parameter, null);

    /// <summary>As <see cref="Navigate(Type, object?)"/>, playing <paramref name="infoOverride"/> on the new page.</summary>
    public bool Navigate(Type sourcePageType, object? parameter, NavigationTransitionInfo? infoOverride)
    {
        ArgumentNullException.ThrowIfNull(sourcePageType);
        var page = Activator.CreateInstance(sourcePageType)
            ?? throw new InvalidOperationException($"Cannot create {sourcePageType}.");
        _pendingTransition = infoOverride;
        return base.Navigate(page, parameter);
    }

    private void OnFrameNavigating(object sender, NavigatingCancelEventArgs e)
    {
        if (Content is Page page)
            page.InvokeNavigatingFrom(e);
        if (e.Cancel)
            _pendingTransition = null;
    }

    private void OnFrameNavigated(object sender, NavigationEventArgs e)
    {
        var previous = _currentContent;
        _currentContent = e.Content;
        if (previous is Page oldPage && !ReferenceEquals(previous, e.Content))
            oldPage.InvokeNavigatedFrom(e);
        if (e.Content is Page newPage)
            newPage.InvokeNavigatedTo(e);

        var transition = _pendingTransition;
        _pendingTransition = null;
        if (transition is not null && e.Content is FrameworkElement fe)
            transition.Run(fe);
    }
}
