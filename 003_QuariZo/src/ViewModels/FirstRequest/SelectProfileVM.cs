/*
 * Lets the user pick a profile inside a hosting ContentDialog during the first-request flow. The
 * go-next command applies the profile through the base SharedSetProfile and then hides the dialog,
 * while the close command only hides it.
 */
using ICA.NET.MVVM.WPF;
using QuariZo.Shared.Models.Configuration;
using QuariZo.Shared.Models.Navigation;
using QuariZo.Shared.Models.Request;
using QuariZo.Shared.Services.Localization;
using QuariZo.Shared.Services.Messages;
using QuariZo.Shared.ViewModels.FirstRequest;
using ModernWpf.Controls;
using Microsoft.Extensions.Logging;

namespace QuariZo.ViewModels.FirstRequest
{
    public class SelectProfileVM : SelectProfileVMBase
    {
        private readonly ILogger<SelectProfileVM> _log;
        public SelectProfileVM(ILogger<SelectProfileVM> log, ILogger<SelectProfileVMBase> baseLog, NCConfigManager configManager, INavigationManager navManager, 
            ISnackBarService snackBarService, RequestManager reqManager, ILocProv locProv) : 
            base(baseLog, configManager, snackBarService, navManager, reqManager, locProv)
        {
            _log = log;
            InitCommands();
        }
        /// <summary>
        /// Assigned by whoever shows the dialog. While it is null, SetProfile and CloseDialog still
        /// run but have nothing to hide.
        /// </summary>
        public ContentDialog Dialog { get; set; }

        protected override void SetProfile()
        {
            try
            {
                SharedSetProfile();
                Dialog?.Hide();
            }
            catch (Exception ex)
            {
                // If setting the profile throws, the dialog stays open and the error is only
                // logged, with no message to the user.
                _log.LogError(ex, "SetProfile() FAILED!!!");
            }
        }

        protected override void CloseDialog()
        {
            Dialog?.Hide();
        }

        private void InitCommands()
        {
            CommandGoNext = new GenericCommand(SetProfile);
            CommandClosePopup = new GenericCommand(CloseDialog);
        }
    }
}
