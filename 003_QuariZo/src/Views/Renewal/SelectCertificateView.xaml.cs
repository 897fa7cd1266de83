/*
 * Renewal certificate selection page that initializes its view model and then loads certificates
 * on each navigation to it.
 */
using System.Windows.Navigation;
using QuariZo.ViewModels.Renewal;

namespace QuariZo.Views.Renewal
{
    public partial class SelectCertificateView : BasePage
    {
        public SelectCertificateView()
        {
            InitializeComponent();
        }

        public override string PageTitle => "Renewal_SelectCertificateView_PageTitle";

        protected override async void OnNavigatedTo(NavigationEventArgs e)
        {
            base.OnNavigatedTo(e);
            // Loading is awaited after initialization, so it starts only once that completes; the
            // cast throws if the data context is another type.
            await ((SelectCertificateVM)DataContext).InitializeAsync();
            await ((SelectCertificateVM)DataContext).LoadCertificatesAsync();
        }
    }
}
