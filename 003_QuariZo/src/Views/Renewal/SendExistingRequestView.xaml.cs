/*
 * Renewal page whose constructor only loads its XAML-defined content.
 */
namespace QuariZo.Views.Renewal
{
    public partial class SendExistingRequestView : BasePage
    {
        public SendExistingRequestView()
        {
            InitializeComponent();
        }
    }
}
