/*
 * Shared base for sending an already prepared renewal request to the CA: a file is read and split
 * into the request text and its certificate type, then the text is posted to an endpoint chosen by
 * that type. LoadRequestFromFileAsync fills Request and CertType and rethrows failures to its
 * caller, and SendRequestAsync reads both, so loading must come first. SendRequestAsync handles
 * its own errors with dialogs; on success it shows the CA request number and returns to
 * request-type selection. Subclasses create the commands in InitCommands.
 */
using Microsoft.Extensions.Logging;
using System;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Input;
using ICA.NET.ICAPKI2;
using Microsoft.Extensions.DependencyInjection;
using QuariZo.Shared.Models.Configuration;
using QuariZo.Shared.Models.Request;
using QuariZo.Shared.Services.Localization;
using System.IO;
using QuariZo.Shared.Utils;
using ICA.NET.MVVM;
using QuariZo.Shared.Services.Messages;
using QuariZo.Shared.Services.CAConnection;
using QuariZo.Shared.Services.CAConnection.Answers;
using QuariZo.Shared.Models.Navigation;

namespace QuariZo.Shared.ViewModels.Renewal
{
    public abstract class SendExistingRequestVMBase : ObservableObject
    {
        private readonly ILogger<SendExistingRequestVMBase> _logger;
        private readonly ICAClient _caClient;
        private readonly IMsgDialog _dialog;
        private readonly ILocProv _locProv;
        private readonly NCConfigManager _configManager;
        private readonly INavigationManager _navigation;

        private string _request;
        public string Request { get => _request; set => SetProperty(ref _request, value); }

        private Models.Certificates.CertificateType _certType;
        public Models.Certificates.CertificateType CertType { get => _certType; set => SetProperty(ref _certType, value); }

        protected abstract void InitCommands();

        public SendExistingRequestVMBase(ILogger<SendExistingRequestVMBase> logger,
            ICAClient caClient,
            IMsgDialog dialog,
            ILocProv locProv,
            NCConfigManager configManager,
            INavigationManager navigation)
        {
            _logger = logger;
            _caClient = caClient;
            _dialog = dialog;
            _locProv = locProv;
            _configManager = configManager;
            _navigation = navigation;

            // Called last so the derived override can use the fields assigned above; it runs
            // before the derived constructor body, so it cannot depend on state set there.
            InitCommands();
        }

        public async Task LoadRequestFromFileAsync(string fileName)
        {
            _logger.LogInformation($"LoadRequestFromFileAsync(string fileName)");
            _logger.LogInformation("fileName: {}", fileName);

            try
            {
                _logger.LogInformation("Loading file");
                // Read as raw bytes, then decoded as UTF-8 below.
                byte[] bytes = await File.ReadAllBytesAsync(fileName);
                _logger.LogInformation("File loaded");

                _logger.LogInformation("Parsing request type (the character before the actual request)");
                // ParseRequest returns the request text and outputs the certificate type found
                // with it.
                Request = Utils.RenewalRequestUtils.ParseRequest(Encoding.UTF8.GetString(bytes), out var ct);
                CertType = ct;

                // IsDefined rejects a value that fits the enum's underlying type but has no named
                // member, e.g. a type code outside the known list.
                if (!Enum.IsDefined(CertType))
                {
                    throw new InvalidRequestTypeException();
                }

                _logger.LogInformation("Parsed request type: {}", CertType);

                _logger.LogInformation($"LoadRequestFromFileAsync(string fileName) - OK");
                return;
            }
            catch (Exception ex)
            {
                _logger.LogError(ex, $"LoadRequestFromFileAsync(string fileName) - FAILED");
                // The error is logged and rethrown, so the caller must report it to the user.
                throw;
            }
        }

        protected async Task SendRequestAsync()
        {
            _logger.LogInformation("SendRequestAsync()");

            try
            {
                await _dialog.ShowWaitDialogAsync(_locProv.GetVal("FinishRenewalVMBase_SendRequestAsync_SendingRequest"));

                _logger.LogDebug("Sending request: {}", Request);
                _logger.LogDebug("CertType: {}", CertType);

                Renreq3 urls = _configManager.Config.RenewalSettings.RenewalScript;
                // The environment picks the Prod, Test or Dev group; qualified types and every
                // twins type go to Qica, and plain public types go to Sica. E.g. Test_Twins_Public
                // maps to urls.Test.Qica and Dev_Public to urls.Dev.Sica. Any other value throws
                // and ends in the error dialog below.
                string url = CertType switch
                {
                    Models.Certificates.CertificateType.Prod_Qualified
                    or Models.Certificates.CertificateType.Prod_Twins_Qualified
                    or Models.Certificates.CertificateType.Prod_Twins_Public => urls.Prod.Qica,
                    Models.Certificates.CertificateType.Prod_Public => urls.Prod.Sica,
                    Models.Certificates.CertificateType.Test_Qualified
                    or Models.Certificates.CertificateType.Test_Twins_Qualified
                    or Models.Certificates.CertificateType.Test_Twins_Public => urls.Test.Qica,
                    Models.Certificates.CertificateType.Test_Public => urls.Test.Sica,
                    Models.Certificates.CertificateType.Dev_Qualified
                    or Models.Certificates.CertificateType.Dev_Twins_Qualified
                    or Models.Certificates.CertificateType.Dev_Twins_Public => urls.Dev.Qica,
                    Models.Certificates.CertificateType.Dev_Public => urls.Dev.Sica,
                    _ => throw new InvalidRequestTypeException(),
                };

                // The request text is posted as loaded; the typed answer supplies the CA request
                // number used in the log and the message below.
                var resp = await _caClient.PostCARequestAsync<ICARenewalAnswer.RenewAnswer>(url, Request);

                _logger.LogInformation("Request sent, CA request number: {}", resp.Answer.Body.OK.ReqID.ID);

                // Hidden before the info dialog is awaited; the finally block hides it again,
                // which also covers the error path.
                _dialog.HideWaitDialog();

                await _dialog.ShowInfoAsync(
                    message:
                        String.Format(_locProv.GetVal("FinishRenewalVMBase_FinishRenewalAsync_RequestReceived"), resp.Answer.Body.OK.ReqID.ID));

                _logger.LogInformation("SendRequestAsync() - OK");

                // Navigation happens only on success; on failure the user stays on this page with
                // the loaded request.
                _navigation.SetUc(PageNames.SelectRequestType);
            }
            catch (Exception ex)
            {
                _logger.LogError(ex, "SendRequestAsync() - FAILED");

                // ex.Message fills the localized template's placeholder, whether the failure came
                // from the unsupported-type check, the post or the answer.
                await _dialog.ShowErrorAsync(
                    message:
                    String.Format(_locProv.GetVal("FinishRenewalVMBase_SendRequestAsync_SendRequestError"), ex.Message));

                return;
            }
            finally
            {
                _dialog.HideWaitDialog();
            }
        }

        public ICommand SendRequestCommand { get; set; }
    }
}
