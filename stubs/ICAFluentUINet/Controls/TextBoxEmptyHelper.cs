// Stand-in for the maker's ICAFluentUINet.Controls.TextBoxEmptyHelper: marks a required TextBox that is still
// empty. IsEmpty (bound to "this field is checked") turns the check on; the read-only attached
// ShowEmptyWarning becomes true while the box is empty and the mode allows it, and the box gets a red border
// then (styles can also trigger on ShowEmptyWarning). AlwaysShowMode: Always = from the start;
// WhenGotFocus = once the box has had focus; IsEmptyAlwaysVisible = true shows it from the start regardless.
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace ICAFluentUINet.Controls;

public enum AlwaysShowMode
{
    Always = 0,
    WhenGotFocus = 1,
}

public static class TextBoxEmptyHelper
{
    private static readonly Brush WarningBrush = CreateWarningBrush();

    public static readonly DependencyProperty IsEmptyProperty = DependencyProperty.RegisterAttached(
        "IsEmpty", typeof(bool), typeof(TextBoxEmptyHelper), new PropertyMetadata(false, OnSettingChanged));

    public static readonly DependencyProperty IsEmptyAlwaysVisibleProperty = DependencyProperty.RegisterAttached(
        "IsEmptyAlwaysVisible", typeof(bool), typeof(TextBoxEmptyHelper), new PropertyMetadata(false, OnSettingChanged));

    public static readonly DependencyProperty AlwaysShowModeProperty = DependencyProperty.RegisterAttached(
        "AlwaysShowMode", typeof(AlwaysShowMode), typeof(TextBoxEmptyHelper), new PropertyMetadata(AlwaysShowMode.Always, OnSettingChanged));

    private static readonly DependencyPropertyKey ShowEmptyWarningPropertyKey = DependencyProperty.RegisterAttachedReadOnly(
        "ShowEmptyWarning", typeof(bool), typeof(TextBoxEmptyHelper), new PropertyMetadata(false));

    public static readonly DependencyProperty ShowEmptyWarningProperty = ShowEmptyWarningPropertyKey.DependencyProperty;

    private static readonly DependencyProperty HadFocusProperty = DependencyProperty.RegisterAttached(
        "HadFocus", typeof(bool), typeof(TextBoxEmptyHelper), new PropertyMetadata(false));

    private static readonly DependencyProperty HookedProperty = DependencyProperty.RegisterAttached(
        "Hooked", typeof(bool), typeof(TextBoxEmptyHelper), new PropertyMetadata(false));

    private static readonly DependencyProperty SavedBorderBrushProperty = DependencyProperty.RegisterAttached(
        "SavedBorderBrush", typeof(object), typeof(TextBoxEmptyHelper), new PropertyMetadata(null));

    public static bool GetIsEmpty(DependencyObject obj) => (bool)obj.GetValue(IsEmptyProperty);

    public static void SetIsEmpty(DependencyObject obj, bool value) => obj.SetValue(IsEmptyProperty, value);

    public static bool GetIsEmptyAlwaysVisible(DependencyObject obj) => (bool)obj.GetValue(IsEmptyAlwaysVisibleProperty);

    public static void SetIsEmptyAlwaysVisible(DependencyObject obj, bool value) => obj.SetValue(IsEmptyAlwaysVisibleProperty, value);

    public static AlwaysShowMode GetAlwaysShowMode(DependencyObject obj) => (AlwaysShowMode)obj.GetValue(AlwaysShowModeProperty);

    public static void SetAlwaysShowMode(DependencyObject obj, AlwaysShowMode value) => obj.SetValue(AlwaysShowModeProperty, value);

    public static bool GetShowEmptyWarning(DependencyObject obj) => (bool)obj.GetValue(ShowEmptyWarningProperty);

    private static void OnSettingChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        if (d is not TextBox tb)
            return;
        if (!(bool)tb.GetValue(HookedProperty))
        {
            tb.SetValue(HookedProperty, true);
            tb.TextChanged += (_, _) => Update(tb);
            tb.GotKeyboardFocus += (_, _) =>
            {
                tb.SetValue(HadFocusProperty, true);
                Update(tb);
            };
            tb.LostKeyboardFocus += (_, _) => Update(tb);
        }
        Update(tb);
    }

    private static void Update(TextBox tb)
    {
        bool visibleByMode = GetIsEmptyAlwaysVisible(tb)
            || GetAlwaysShowMode(tb) == AlwaysShowMode.Always
            || (bool)tb.GetValue(HadFocusProperty);
        bool show = GetIsEmpty(tb) && string.IsNullOrEmpty(tb.Text) && visibleByMode;
        if (show == GetShowEmptyWarning(tb))
            return;
        tb.SetValue(ShowEmptyWarningPropertyKey, show);
        // A bound BorderBrush is left to its binding (a style can use ShowEmptyWarning instead).
        if (tb.ReadLocalValue(Control.BorderBrushProperty) is System.Windows.Data.BindingExpressionBase)
            return;
        if (show)
        {
            tb.SetValue(SavedBorderBrushProperty, tb.ReadLocalValue(Control.BorderBrushProperty));
            tb.BorderBrush = WarningBrush;
        }
        else
        {
            var saved = tb.GetValue(SavedBorderBrushProperty);
            if (saved is null || saved == DependencyProperty.UnsetValue)
                tb.ClearValue(Control.BorderBrushProperty);
            else
                tb.SetValue(Control.BorderBrushProperty, saved);
        }
    }

    private static Brush CreateWarningBrush()
    {
        var b = new SolidColorBrush(Color.FromRgb(0xC4, 0x2B, 0x1C));
        b.Freeze();
        return b;
    }
}
