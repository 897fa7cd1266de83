/*
 * Renewal page whose constructor only loads its XAML-defined content.
 */
namespace QuariZo.Views.Renewal
{
    public partial class FinishRenewalView : BasePage
    {
        public FinishRenewalView()
        {
            InitializeComponent();
        }
    }
}
