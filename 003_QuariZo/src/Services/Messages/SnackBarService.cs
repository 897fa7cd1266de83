/*
 * Shows snack bars in the main window, either with a close cross or with a custom action button.
 * Both methods pass a null brush and use a default duration of 6000 when none is given.
 */
using QuariZo.Shared.Services.Localization;
using QuariZo.Shared.Services.Messages;
using ICAFluentUINet.CustomControls;
using System.Windows.Media;

namespace QuariZo.Services.Messages
{
    public class SnackBarService(ILocProv locProv) : ISnackBarService
    {
        private readonly ILocProv _locProv = locProv;

        public void ShowDefaultSnack(string message, double duration = 6000)
        {
            SnackBarManager.ShowSnackBarWithCrossInMainWindow(message, duration, (Brush?) null);
        }

        public void ShowSnackCustomBtn(string message, string btnText, Action btnAction, double duration = 6000)
        {
            SnackBarManager.ShowSnackBarInMainWindow(message, btnText, btnAction, duration, (Brush?) null);
        }
    }
}
