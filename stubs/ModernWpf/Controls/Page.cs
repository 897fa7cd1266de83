// Stand-in for ModernWpf.Controls.Page: a WPF Page told by its ModernWpf Frame when it is navigated to / from.
using System.Windows.Navigation;

namespace ModernWpf.Controls;

public class Page : System.Windows.Controls.Page
{
    /// <summary>
    /// Called by <see cref="Frame"/> after this page became its content; <c>e.ExtraData</c> is the parameter
    /// given to Frame.Navigate.
    /// </summary>
    protected virtual void OnNavigatedTo(NavigationEventArgs e)
    {
    }

    /// <summary>Called by <see cref="Frame"/> after another content replaced this page.</summary>
    protected virtual void OnNavigatedFrom(NavigationEventArgs e)
    {
    }

    /// <summary>Called by <see cref="Frame"/> before it leaves this page; setting e.Cancel stops it.</summary>
    protected virtual void OnNavigatingFrom(NavigatingCancelEventArgs e)
    {
    }

    internal void InvokeNavigatedTo(NavigationEventArgs e) => OnNavigatedTo(e);

    internal void InvokeNavigatedFrom(NavigationEventArgs e) => OnNavigatedFrom(e);

    internal void InvokeNavigatingFrom(NavigatingCancelEventArgs e) => OnNavigatingFrom(e);
}
