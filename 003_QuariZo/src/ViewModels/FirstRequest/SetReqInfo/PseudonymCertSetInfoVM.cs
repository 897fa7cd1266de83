/*
 * Desktop binding of the pseudonym-certificate details step. It forwards its services, including
 * the combo-box item source and CA client, to the base and binds the next command to the async
 * GoNextAsync handler, which is not defined in this class.
 */
using QuariZo.Shared.Models.Configuration;
using QuariZo.Shared.Models.Navigation;
using QuariZo.Shared.Models.Request;
using QuariZo.Shared.Services.CAConnection;
using QuariZo.Shared.Services.Localization;
using QuariZo.Shared.Services.Messages;
using QuariZo.Shared.Services.Other;
using QuariZo.Shared.ViewModels.FirstRequest.SetReqInfo;
using Microsoft.Extensions.Logging;
using ICA.NET.MVVM.WPF;

namespace QuariZo.ViewModels.FirstRequest.SetReqInfo;

public class PseudonymCertSetInfoVM : PseudonymCertSetInfoVMBase
{
    public PseudonymCertSetInfoVM(ILogger<PseudonymCertSetInfoVMBase> log, RequestManager reqManager, NCConfigManager configManager, ISnackBarService snackService, IMsgDialog msgService, INavigationManager navManager, ILocProv locProv, CbItemSourceService cbItemSourceService,ICAClient caClient) :
        base(log, reqManager, configManager, snackService, msgService, navManager, locProv, cbItemSourceService, caClient)
        {
            // The next command is created once here, after the base constructor has finished.
            CommandGoNext = new GenericCommandAsync(GoNextAsync);
        }
}
