/*
 * Code-behind page whose constructor only loads its XAML-defined content.
 */
namespace QuariZo.Views.FirstRequest
{
    public partial class SaveRequestView : BasePage
    {
        public SaveRequestView()
        {
            InitializeComponent();
        }
    }
}
