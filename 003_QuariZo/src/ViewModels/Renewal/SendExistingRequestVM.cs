/*
 * Binds the send command of the step that submits an existing renewal request to the base
 * SendRequestAsync. The constructor only forwards its services to SendExistingRequestVMBase.
 */
using QuariZo.Shared.ViewModels.Renewal;
using ICA.NET.MVVM.WPF;
using Microsoft.Extensions.Logging;
using QuariZo.Shared.Services.CAConnection;
using QuariZo.Shared.Services.Messages;
using QuariZo.Shared.Services.Localization;
using QuariZo.Shared.Models.Configuration;
using QuariZo.Shared.Models.Navigation;

namespace QuariZo.ViewModels.Renewal
{
    public class SendExistingRequestVM : SendExistingRequestVMBase
    {
        public SendExistingRequestVM(ILogger<SendExistingRequestVMBase> logger, ICAClient caClient, IMsgDialog dialog, ILocProv locProv, NCConfigManager configManager, INavigationManager navigation) : base(logger, caClient, dialog, locProv, configManager, navigation)
        {
        }

        protected override void InitCommands()
        {
            SendRequestCommand = new GenericCommandAsync(SendRequestAsync);
        }
    }
}
