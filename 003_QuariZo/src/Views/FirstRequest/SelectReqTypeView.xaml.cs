/*
 * Request-type selection page: it passes a hovered button's request model to the view model and
 * opens an environment-change dialog on a modifier-key click.
 */
using System.Windows.Controls;
using System.Windows.Input;
using QuariZo.Shared.Models.Configuration;
using QuariZo.ViewModels.FirstRequest;

namespace QuariZo.Views.FirstRequest
{
    public partial class SelectReqTypeView : BasePage
    {
        public SelectReqTypeView()
        {
            InitializeComponent();
        }

        public override string PageTitle => "Výběr typu žádosti";

        /// <summary>
        /// Ignores the event unless the data context, the sender and its command parameter all have
        /// the expected types.
        /// </summary>
        private void CommandUpdateDesc(object sender, MouseEventArgs e)
        {
            if (DataContext is not SelectReqTypeVM vm)
                return;

            if (sender is not Button button)
                return;

            if (button.CommandParameter is not MasterReqModel request)
                return;

            vm.GetReqType(request);
        }

        private async void Image_MouseDown(object sender, MouseButtonEventArgs e)
        {
            if (DataContext is not SelectReqTypeVM vm)
                return;

            // The dialog opens only while left Shift and left Ctrl are both held.
            if (!Keyboard.IsKeyDown(Key.LeftShift) || !Keyboard.IsKeyDown(Key.LeftCtrl))
                return;

            await vm.MsgDialog.ShowChangeAppEnvironmentDialogAsync(vm.ConfigManager.Config);
        }
    }
}
