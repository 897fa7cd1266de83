/*
 * Desktop binding of the key-information step. It forwards all services to the base and wires the
 * async next command and the synchronous expert-mode toggle to handlers that are not defined in
 * this class.
 */
using QuariZo.Shared.Models.Configuration;
using QuariZo.Shared.Models.Navigation;
using QuariZo.Shared.Models.Request;
using QuariZo.Shared.Services.Localization;
using QuariZo.Shared.Services.Messages;
using QuariZo.Shared.ViewModels.FirstRequest;
using Microsoft.Extensions.Logging;
using ICA.NET.ICAPKI2;
using ICA.NET.MVVM.WPF;

namespace QuariZo.ViewModels.FirstRequest;

public class SetKeyInfoVM : SetKeyInfoVMBase
{
    public SetKeyInfoVM(ILogger<SetKeyInfoVMBase> baseLog, RequestManager requestManager, Icapki2Executor icapki2, INavigationManager navManager, NCConfigManager configManager, ISnackBarService snackService, ILocProv locProv, IMsgDialog msgService) :
        base(baseLog, requestManager, icapki2, navManager, configManager, snackService, locProv, msgService)
    {
            // The commands are created once in the constructor and are not recreated afterwards.
            CommandGoNext = new GenericCommandAsync(GoNext);
            CommandShowHideExpertMode = new GenericCommand(ShowHideExpertMode);
        }
}
