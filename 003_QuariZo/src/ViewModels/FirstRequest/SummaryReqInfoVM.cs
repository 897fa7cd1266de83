/*
 * Desktop binding of the request summary step. It wires the async commands for creating the
 * certificate request, creating an email-verification request and removing an email to handlers
 * that are not defined in this class. The two email commands receive the EmailToVerifyViewModel
 * passed as the command parameter. ExitApp is overridden to close the WPF application.
 */
using ICA.NET.ICAPKI2;
using QuariZo.Shared.Models.Configuration;
using QuariZo.Shared.Models.Navigation;
using QuariZo.Shared.Models.Request;
using QuariZo.Shared.Services.CAConnection;
using QuariZo.Shared.Services.Crypto;
using QuariZo.Shared.Services.Localization;
using QuariZo.Shared.Services.Messages;
using QuariZo.Shared.ViewModels.FirstRequest;
using Microsoft.Extensions.Logging;
using System.Windows;
using ICA.NET.MVVM.WPF;

namespace QuariZo.ViewModels.FirstRequest;

public class SummaryReqInfoVM : SummaryReqInfoVMBase
{
    public SummaryReqInfoVM(ILogger<QuariZo.Shared.ViewModels.FirstRequest.SummaryReqInfoVMBase> log, IMsgDialog msgService, ILocProv locProv, RequestManager reqManager, INavigationManager navManager, ICertificateRequestGenerator reqGenerator, NCConfigManager configManager, ICertificateProvider certProvider, ISnackBarService snackService, Icapki2Executor icapki, ICAClient caClient, IEmailVerifyFacade emailVerifyFacade) : base(log, msgService, locProv, reqManager, navManager, reqGenerator, configManager, certProvider, snackService, icapki, caClient, emailVerifyFacade)
    {
            CommandCreateRequest = new GenericCommandAsync(CreateRequestAsync);
            // The handler is wrapped in the command's explicit ToExecuteAsyncWithParam delegate
            // type, so the bound parameter arrives typed as EmailToVerifyViewModel.
            CommandCreateEmailVerifyRequest = new GenericCommandAsync<QuariZo.Shared.ViewModels.FirstRequest.SummaryReqInfo.EmailToVerifyViewModel>(new GenericCommandAsync<QuariZo.Shared.ViewModels.FirstRequest.SummaryReqInfo.EmailToVerifyViewModel>.ToExecuteAsyncWithParam(CreateEmailVerifyRequestAsync));
            CommandRemoveEmail = new GenericCommandAsync<QuariZo.Shared.ViewModels.FirstRequest.SummaryReqInfo.EmailToVerifyViewModel>(new GenericCommandAsync<QuariZo.Shared.ViewModels.FirstRequest.SummaryReqInfo.EmailToVerifyViewModel>.ToExecuteAsyncWithParam(RemoveEmailAsync));
        }

    public override void ExitApp()
    {
        // Application.Shutdown closes the application through WPF's normal shutdown sequence
        // rather than killing the process.
        Application.Current.Shutdown();
    }
}
