/*
 * Shows a view model's content inside a ModernWpf ContentDialog that the caller supplies. The view
 * binds to the view model through DataContext, ShowAsync waits on that dialog, and the button
 * handler closes it.
 */
using ICAFluentUINet.Abstractions.Dialogs;
using QuariZo.ViewModels.Dialogs;
using ModernWpf.Controls;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;

namespace QuariZo.Views.Dialogs
{
    public partial class ChangeAppEnvironmentView : UserControl, ICustomContentDialog
    {
        private readonly ContentDialog _cd;
        private readonly ChangeAppEnvironmentViewModel _vm;

        public ChangeAppEnvironmentView(
            ContentDialog cd,
            ChangeAppEnvironmentViewModel vm)
        {
            InitializeComponent();

            _cd = cd;
            DataContext = _vm = vm;
        }

        public async Task ShowAsync()
        {
            await _cd.ShowAsync();
        }

        /// <summary>
        /// Hiding the dialog ends the pending ShowAsync call, so the caller's await resumes.
        /// </summary>
        private void Button_Click(object sender, RoutedEventArgs e)
        {
            _cd.Hide();
        }
    }
}
