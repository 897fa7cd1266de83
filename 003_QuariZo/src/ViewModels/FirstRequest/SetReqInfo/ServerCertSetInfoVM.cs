/*
 * Desktop binding of the server-certificate details step. It keeps its own typed logger, hands a
 * separate base logger and the shared services to the base, and creates the next command in
 * InitCommands.
 */
using QuariZo.Shared.Services.Localization;
using Microsoft.Extensions.Logging;
using QuariZo.Shared.Models.Configuration;
using QuariZo.Shared.Models.Navigation;
using QuariZo.Shared.Models.Request;
using QuariZo.Shared.Services.Messages;
using QuariZo.Shared.ViewModels.FirstRequest.SetReqInfo;
using QuariZo.Shared.Services.Other;
using QuariZo.Shared.Services.CAConnection;
using ICA.NET.MVVM.WPF;

namespace QuariZo.ViewModels.FirstRequest.SetReqInfo;

public class ServerCertSetInfoVM : ServerCertSetInfoVMBase
{
    private readonly ILogger<ServerCertSetInfoVM> _log;
    public ServerCertSetInfoVM(
        ILogger<ServerCertSetInfoVM> log,
        ILogger<ServerCertSetInfoVMBase> baseLog,
        RequestManager reqManager,
        INavigationManager navManager,
        ISnackBarService snackService,
        NCConfigManager configManager,
        CbItemSourceService cbItemSourceService,
        ILocProv locProv,
        IMsgDialog msgService,
        ICAClient caClient)
        : base(baseLog, reqManager, navManager, snackService, configManager, cbItemSourceService, locProv, msgService, caClient)
    {
        _log = log;
        // InitCommands runs after the base constructor, so the command is not yet set while the
        // base is being constructed.
        InitCommands();
    }

    #region Commands

    private void InitCommands()
    {
            // The command runs GoNext, which is not defined in this class, asynchronously.
            CommandGoNext = new GenericCommandAsync(GoNext);
        }

    #endregion

}
