// Stand-in for ModernWpf.Controls.GridView: a selectable list (the system ListBox look) whose items flow in
// rows (wrap layout).
using System.Windows;
using System.Windows.Controls;

namespace ModernWpf.Controls;

public class GridView : ListBox
{
    static GridView()
    {
        var panel = new ItemsPanelTemplate(new FrameworkElementFactory(typeof(WrapPanel)));
        panel.Seal();
        ItemsPanelProperty.OverrideMetadata(typeof(GridView), new FrameworkPropertyMetadata(panel));
        ScrollViewer.HorizontalScrollBarVisibilityProperty.OverrideMetadata(typeof(GridView), new FrameworkPropertyMetadata(ScrollBarVisibility.Disabled));
    }
}
