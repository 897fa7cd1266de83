// Stand-in for ModernWpf.Media.Animation navigation transitions: the animation a Frame plays on the page it
// navigates to.
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Animation;

namespace ModernWpf.Media.Animation;

/// <summary>Describes the animation played on a page that has just been navigated to.</summary>
public abstract class NavigationTransitionInfo : DependencyObject
{
    /// <summary>Plays the transition on the new page content.</summary>
    internal protected abstract void Run(FrameworkElement target);

    private protected static void Animate(FrameworkElement target, double fromOpacity, double fromScale, double fromOffsetY, TimeSpan duration)
    {
        var ease = new ExponentialEase { EasingMode = EasingMode.EaseOut, Exponent = 7 };
        var scale = new ScaleTransform(1, 1);
        var translate = new TranslateTransform(0, 0);
        target.RenderTransformOrigin = new Point(0.5, 0.5);
        target.RenderTransform = new TransformGroup { Children = { scale, translate } };

        target.BeginAnimation(UIElement.OpacityProperty,
            new DoubleAnimation(fromOpacity, 1, duration) { EasingFunction = ease, FillBehavior = FillBehavior.Stop });
        if (fromScale != 1)
        {
            var s = new DoubleAnimation(fromScale, 1, duration) { EasingFunction = ease, FillBehavior = FillBehavior.Stop };
            scale.BeginAnimation(ScaleTransform.ScaleXProperty, s);
            scale.BeginAnimation(ScaleTransform.ScaleYProperty, s);
        }
        if (fromOffsetY != 0)
        {
            translate.BeginAnimation(TranslateTransform.YProperty,
                new DoubleAnimation(fromOffsetY, 0, duration) { EasingFunction = ease, FillBehavior = FillBehavior.Stop });
        }
    }
}

/// <summary>"Drill in": the page grows from slightly smaller while fading in.</summary>
public class DrillInNavigationTransitionInfo : NavigationTransitionInfo
{
    internal protected override void Run(FrameworkElement target) => Animate(target, 0, 0.94, 0, TimeSpan.FromMilliseconds(400));
}

/// <summary>Entrance: the page slides up while fading in.</summary>
public class EntranceNavigationTransitionInfo : NavigationTransitionInfo
{
    internal protected override void Run(FrameworkElement target) => Animate(target, 0, 1, 40, TimeSpan.FromMilliseconds(300));
}

/// <summary>No animation.</summary>
public class SuppressNavigationTransitionInfo : NavigationTransitionInfo
{
    internal protected override void Run(FrameworkElement target)
    {
    }
}
