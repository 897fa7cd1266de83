/*
 * Base view model for sending an already prepared renewal request to the CA.
 * LoadRequestFromFileAsync must run first. It reads the file, splits off the type marker and fills
 * Request and CertType. SendRequestAsync then uses CertType to pick the CA endpoint from the
 * renewal script settings and posts Request there. The answer is shown to the user, and only a
 * successful answer navigates back to request type selection. Commands come from the subclass's
 * InitCommands.
 */
using ICA.NET.MVVM;
using QuariZo.Shared.Models.Certificates;
using QuariZo.Shared.Models.Configuration;
using QuariZo.Shared.Models.Navigation;
using QuariZo.Shared.Services.CAConnection;
using QuariZo.Shared.Services.CAConnection.Answers;
using QuariZo.Shared.Services.Localization;
using QuariZo.Shared.Services.Messages;
using QuariZo.Shared.Utils;
using Microsoft.Extensions.Logging;
using System.Text;
using System.Windows.Input;
using RenewAnswer = QuariZo.Shared.Services.CAConnection.Answers.ICARenewalAnswer.RenewAnswer;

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
        public SendExistingRequestVMBase(ILogger<SendExistingRequestVMBase> logger, ICAClient caClient, IMsgDialog dialog, ILocProv locProv, NCConfigManager configManager, INavigationManager navigation)
        {
            _logger = logger;
            _caClient = caClient;
            _dialog = dialog;
            _locProv = locProv;
            _configManager = configManager;
            _navigation = navigation;
            // This virtual call runs the subclass override before the subclass constructor body.
            // The override must therefore not rely on fields that body sets.
            InitCommands();
        }

        protected abstract void InitCommands();

        private string _request;
        public string Request
        {
            get
            {
                return _request;
            }
            set
            {
                SetProperty(ref _request, value);
            }
        }

        private CertificateType _certType;
        public CertificateType CertType
        {
            get
            {
                return _certType;
            }
            set
            {
                SetProperty(ref _certType, value);
            }
        }

        public async Task LoadRequestFromFileAsync(string fileName)
        {
            _logger.LogInformation($"{nameof(LoadRequestFromFileAsync)}(string fileName)");
            _logger.LogInformation("fileName: {}", fileName);
            try
            {
                _logger.LogInformation("Loading file");
                byte[] file = await File.ReadAllBytesAsync(fileName);
                _logger.LogInformation("File loaded");
                _logger.LogInformation("Parsing request type (the character before the actual request)");
                // The file bytes are decoded as UTF-8. ParseRequest returns the request text and
                // passes back the type through its out parameter, and both are stored before the
                // check below.
                Request = RenewalRequestUtils.ParseRequest(Encoding.UTF8.GetString(file), out var certType);
                CertType = certType;
                //Check if parsed type is valid
                if (!Enum.IsDefined(CertType))
                {
                    throw new InvalidRequestTypeException();
                }
                _logger.LogInformation("Parsed request type: {}", CertType);
                _logger.LogInformation($"{nameof(LoadRequestFromFileAsync)}(string fileName) - OK");
            }
            catch (Exception ex)
            {
                _logger.LogError(ex, $"{nameof(LoadRequestFromFileAsync)}(string fileName) - FAILED");
                // Rethrown after logging, so the caller decides how to report the failed load.
                throw;
            }
        }

        public ICommand? SendRequestCommand { get; set; }
        protected async Task SendRequestAsync()
        {
            _logger.LogInformation($"{nameof(SendRequestAsync)}()");

            try
            {
                //SHOW WAIT DIALOG
                await _dialog.ShowWaitDialogAsync(_locProv.GetVal("FinishRenewalVMBase_SendRequestAsync_SendingRequest"));

                _logger.LogDebug("Sending request: {}", Request);
                _logger.LogDebug("CertType: {}", CertType);
                // Each environment section holds a Qica URL and a Sica URL.
                var renrSetting = _configManager.Config.RenewalSettings.RenewalScript;
                string caUrl;
                // Qualified types and both twins variants use the Qica URL of their environment,
                // while single public types use the Sica URL. For example, Test_Twins_Public goes
                // to Test.Qica and Prod_Public goes to Prod.Sica.
                switch (CertType)
                {
                    case CertificateType.Prod_Qualified:
                    case CertificateType.Prod_Twins_Qualified:
                    case CertificateType.Prod_Twins_Public:
                        caUrl = renrSetting.Prod.Qica;
                        break;
                    case CertificateType.Prod_Public:
                        caUrl = renrSetting.Prod.Sica;
                        break;
                    case CertificateType.Test_Qualified:
                    case CertificateType.Test_Twins_Qualified:
                    case CertificateType.Test_Twins_Public:
                        caUrl = renrSetting.Test.Qica;
                        break;
                    case CertificateType.Test_Public:
                        caUrl = renrSetting.Test.Sica;
                        break;
                    case CertificateType.Dev_Qualified:
                    case CertificateType.Dev_Twins_Qualified:
                    case CertificateType.Dev_Twins_Public:
                        caUrl = renrSetting.Dev.Qica;
                        break;
                    case CertificateType.Dev_Public:
                        caUrl = renrSetting.Dev.Sica;
                        break;
                    default:
                        // Any other type lands in the catch below and is shown as a send error.
                        throw new NotImplementedException();
                }

                // The request text is posted as loaded, and the reply is read as a RenewAnswer.
                // The null-conditional checks below also cover a null answer.
                var answer = await _caClient.PostCARequestAsync<RenewAnswer>(caUrl, Request);
                _dialog.HideWaitDialog();
                // A request ID means full success. The ID is put into the confirmation text, then
                // the page returns to request type selection.
                if (answer?.Answer?.Body?.OK?.ReqID?.ID != null)
                {
                    _logger.LogInformation("Request sent, CA request number: {}", answer.Answer.Body.OK.ReqID.ID);
                    await _dialog.ShowInfoAsync(string.Format(_locProv.GetVal("FinishRenewalVMBase_FinishRenewalAsync_RequestReceived"), answer.Answer.Body.OK.ReqID.ID));
                    _logger.LogInformation($"{nameof(SendRequestAsync)}() - OK");
                    _navigation.SetUc(PageNames.SelectRequestType, false, true);
                }
                else if (answer?.Answer?.Body?.OK != null)
                {
                    _logger.LogInformation("Request sent, but CA did not return any ReqId");
                    await _dialog.ShowInfoAsync(_locProv.GetVal("SendExistingRequestVMBase_SendRequestAsync_ŽádostOObnovuBylaÚspěšněOdeslánaKeZpracováníNaCA"));
                    _logger.LogInformation($"{nameof(SendRequestAsync)}() - OK");
                    _navigation.SetUc(PageNames.SelectRequestType, false, true);
                }
                else if (answer?.Answer?.Body?.Error != null)
                {
                    _logger.LogError("Request not sent, CA returned an error: {ErrorCode} - {ErrorMessage}", answer.Answer.Body.Error, answer.Answer.Body.Error.Message);
                    StringBuilder sb = new();
                    if (!string.IsNullOrWhiteSpace(answer?.Answer.Body?.Status))
                    {
                        sb.AppendLine(string.Format(_locProv.GetVal("SendExistingRequestVMBase_SendRequestAsync_ErrCode"), answer.Answer.Body.Status));
                    }
                    if (!string.IsNullOrWhiteSpace(answer?.Answer.Body?.Error?.Message))
                    {
                        sb.AppendLine(string.Format(_locProv.GetVal("SendExistingRequestVMBase_SendRequestAsync_ErrMessage"), answer.Answer.Body.Error.Message));
                    }
                    // The localized format takes two newlines and then the collected detail lines
                    // as its arguments.
                    await _dialog.ShowErrorAsync(string.Format(_locProv.GetVal("SendExistingRequestVMBase_SendRequestAsync_ExistRenewReqSendFailed"), Environment.NewLine, Environment.NewLine, sb.ToString()));
                }
                else
                {
                    // A body with neither OK nor Error ends here, and so does a null answer.
                    _logger.LogError("Ca did not return neither OK or Error response");
                    await _dialog.ShowErrorAsync(_locProv.GetVal("SendExistingRequestVMBase_SendRequestAsync_NoResponseReceived"));
                }
            }
            catch (Exception ex)
            {
                // Failures from the wait dialog, the post, the endpoint switch or message
                // formatting all arrive here. The finally block then closes the wait dialog on
                // every path.
                _logger.LogError(ex, $"{nameof(SendRequestAsync)}() - FAILED");
                await _dialog.ShowErrorAsync(string.Format(_locProv.GetVal("FinishRenewalVMBase_SendRequestAsync_SendRequestError"), ex.Message));
            }
            finally
            {
                //CLOSE WAIT DIALOG
                _dialog.HideWaitDialog();
            }
        }
    }
}
