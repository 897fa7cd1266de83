using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace QuariZo.Controls;

/// <summary>
/// Attached IsEnabled for a TextBox: Copy puts the selected text (the whole text when nothing is selected)
/// on the clipboard exactly as it stands, leading spaces and line breaks included (a PEM request is copied whole).
/// </summary>
public static class TextBoxCopyPreserveLeadingSpaces
{
    public static readonly DependencyProperty IsEnabledProperty = DependencyProperty.RegisterAttached(
        "IsEnabled", typeof(bool), typeof(TextBoxCopyPreserveLeadingSpaces), new PropertyMetadata(false, OnIsEnabledChanged));

    public static bool GetIsEnabled(DependencyObject obj) => (bool)obj.GetValue(IsEnabledProperty);

    public static void SetIsEnabled(DependencyObject obj, bool value) => obj.SetValue(IsEnabledProperty, value);

    private static void OnIsEnabledChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        if (d is not TextBox tb)
            return;
        if ((bool)e.NewValue)
            CommandManager.AddPreviewExecutedHandler(tb, OnPreviewExecuted);
        else
            CommandManager.RemovePreviewExecutedHandler(tb, OnPreviewExecuted);
    }

    private static void OnPreviewExecuted(object sender, ExecutedRoutedEventArgs e)
    {
        if (e.Command != ApplicationCommands.Copy || sender is not TextBox tb)
            return;
        var text = tb.SelectionLength > 0 ? tb.SelectedText : tb.Text;
        if (string.IsNullOrEmpty(text))
            return;
        Clipboard.SetText(text);
        e.Handled = true;
    }
}
