/*
 * Supplies the WPF-specific parts of the renewal request step: command wiring, application
 * shutdown and waiting for a smart card in a reader. The shared request logic lives in
 * CreateRequestVMBase, which this class extends without adding state.
 */
using QuariZo.Shared.ViewModels.Renewal;
using QuariZo.Shared;
using QuariZo.Shared.Services.Localization;
using QuariZo.Shared.Services.Messages;
using QuariZo.Shared.Services.Crypto;
using ICASCardCryptoNet.WinSmartCard;
using QuariZo.Shared.Models.Configuration;
using QuariZo.Shared.Models.Navigation;
using ICA.NET.MVVM.WPF;
using Microsoft.Extensions.Logging;
using QuariZo.Shared.Models.Request;

namespace QuariZo.ViewModels.Renewal
{
    public class CreateRequestVM : CreateRequestVMBase
    {
        public CreateRequestVM(ILogger<CreateRequestVMBase> logger, INavigationManager navigationManager, ILocProv locProv, IMsgDialog dialog, ICertificateProvider certificateProvider, ICertificateRequestGenerator certificateRequestGenerator, NCConfigManager configManager, CertificateRenewHelper reneweHelper, IReaderManager readerManager, IEmailVerifyFacade emailVerifyFacade, ISnackBarService snackBarService) : base(logger, navigationManager, locProv, dialog, certificateProvider, certificateRequestGenerator, configManager, reneweHelper, readerManager, emailVerifyFacade, snackBarService)
        {
        }

        /// <summary>
        /// _talnevoRenewal is read only here, so it must already hold its final value when
        /// InitCommands runs.
        /// </summary>
        protected override void InitCommands()
        {
            GoNextCommand = new GenericCommandAsync(GoNextAsync);
            RemoveEmailCommand = new GenericCommandAsync(RemoveEmailFromRequestAsync);
            ResendEmailVerifyRequestCommand = new GenericCommandAsync(CreateEmailVerifyRequestAsync);
            // Talnevo renewal replaces the default next-step command set two lines above.
            if (_talnevoRenewal)
            {
                GoNextCommand = new GenericCommandAsync(TalnevoRenewalGoNextAsync);
            }
        }

        protected override void CloseApplicaton()
        {
            System.Windows.Application.Current.Shutdown(0);
        }

        /// <summary>
        /// Runs the blocking wait on a thread-pool thread so the caller can await it without
        /// freezing the UI. Exceptions from the smart-card calls surface through the returned task.
        /// </summary>
        protected override Task WaitForCardAsync(string readerName)
        {
            return Task.Run(() =>
            {
                // A user-scope card context is opened for each wait and disposed when the wait
                // returns or throws.
                using (WinSCard smartCard = WinSCard.Create(SCARD_SCOPE.SCARD_SCOPE_USER))
                {
                    smartCard.WaitForCardReady(readerName, TimeSpan.FromSeconds(30), TimeSpan.FromSeconds(30));
                }
            });
        }
    }
}
