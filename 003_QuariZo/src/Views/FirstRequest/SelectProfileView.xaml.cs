/*
 * Code-behind user control, not a BasePage, that only loads its XAML layout.
 */
using System.Windows.Controls;

namespace QuariZo.Views.FirstRequest
{
    public partial class SelectProfileView : UserControl
    {
        public SelectProfileView()
        {
            InitializeComponent();
        }
    }
}
