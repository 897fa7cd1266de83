// Stand-in helper of WPFLocalizeExtension: weak list of localized targets, refreshed on a culture change.
using System.Windows;
using System.Windows.Threading;

namespace WPFLocalizeExtension.Engine;

internal static class LocalizedTargets
{
    private sealed record Entry(WeakReference<DependencyObject> Target, object Slot, Action<DependencyObject> Refresh);

    private static readonly List<Entry> Entries = [];
    private static readonly object Gate = new();

    /// <summary>
    /// Registers <paramref name="refresh"/> to run (on the target's dispatcher) after each culture change, as long
    /// as the target lives. <paramref name="slot"/> (e.g. the target property) keeps one entry per target and slot.
    /// </summary>
    public static void Register(DependencyObject target, object slot, Action<DependencyObject> refresh)
    {
        lock (Gate)
        {
            Entries.RemoveAll(e => !e.Target.TryGetTarget(out var t) || (ReferenceEquals(t, target) && Equals(e.Slot, slot)));
            Entries.Add(new Entry(new WeakReference<DependencyObject>(target), slot, refresh));
        }
    }

    public static void Unregister(DependencyObject target, object slot)
    {
        lock (Gate)
            Entries.RemoveAll(e => !e.Target.TryGetTarget(out var t) || (ReferenceEquals(t, target) && Equals(e.Slot, slot)));
    }

    public static void RefreshAll()
    {
        List<(DependencyObject Target, Action<DependencyObject> Refresh)> alive = [];
        lock (Gate)
        {
            Entries.RemoveAll(e => !e.Target.TryGetTarget(out _));
            foreach (var e in Entries)
            {
                if (e.Target.TryGetTarget(out var t))
                    alive.Add((t, e.Refresh));
            }
        }
        foreach (var (target, refresh) in alive)
        {
            if (target.CheckAccess())
                refresh(target);
            else
                target.Dispatcher.BeginInvoke(refresh, DispatcherPriority.DataBind, target);
        }
    }
}
