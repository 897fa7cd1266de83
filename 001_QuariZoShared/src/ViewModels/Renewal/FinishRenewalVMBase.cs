/*
 * View-model base for finishing a certificate renewal. It takes one or two request texts and, when
 * signing is configured, wraps each in a serialized renewal-request XML and signs it with the
 * selected certificate. It then either posts the result to the CA or writes it to a file. Derived
 * classes supply the UI pieces (save dialog, request-ID dialog and command setup). Request texts,
 * cards, SendZip and ChallengePassword are set by the caller before the command runs. After
 * success it navigates away and disposes ServiceScope, so that scope must be assigned beforehand.
 */
using ICA.CertificateProfiles.Definitions.Pki2Certs.Mapper;
using ICA.CertificateProfiles.Definitions.X509Names;
using ICA.NET.ICAPKI2.Models;
using ICA.NET.MVVM;
using QuariZo.Shared.Exceptions;
using QuariZo.Shared.Models.Certificates;
using QuariZo.Shared.Models.Configuration;
using QuariZo.Shared.Models.Navigation;
using QuariZo.Shared.Services.CAConnection;
using QuariZo.Shared.Services.CAConnection.Requests;
using QuariZo.Shared.Services.Crypto;
using QuariZo.Shared.Services.Localization;
using QuariZo.Shared.Services.Messages;
using QuariZo.Shared.Utils;

using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;

using System.IO;
using System.Text;
using System.Windows.Input;

using ILogger = Microsoft.Extensions.Logging.ILogger;
using ICARenewalRequest = QuariZo.Shared.Services.CAConnection.Requests.ICARenewalRequest;

namespace QuariZo.Shared.ViewModels.Renewal;

public class X509NameEx : X509Name
{
    /// <summary>
    /// Copies the OID, data and type of an existing name, so the derived key is computed the same
    /// way as with the other constructor.
    /// </summary>
    public X509NameEx(X509Name v) : this(v.OID, v.Data, v.Type)
    {

    }

    public X509NameEx(string oID, string data, DataType type) : base(oID, data, type)
    {
        OID_LocProvable = "_" + oID.Replace(".", "_");
    }

    public string OID_LocProvable { get; private set; }
}

public abstract class FinishRenewalVMBase : ObservableObject
{
    private readonly ILogger<FinishRenewalVMBase> _logger;
    private readonly IDataSigner _dataSigner;
    private readonly ICAClient _caClient;
    private readonly IMsgDialog _dialog;
    private readonly NCConfigManager _configManager;
    private readonly ILocProv _locProv;
    private readonly INavigationManager _navigationManager;

    public FinishRenewalVMBase(ILogger<FinishRenewalVMBase> logger, IDataSigner dataSigner, ICAClient caClient, IMsgDialog dialog, NCConfigManager configManager, ILocProv locProv, INavigationManager navigationManager)
    {
        this._logger = logger;
        this._dataSigner = dataSigner;
        this._dataSigner = dataSigner;
        this._caClient = caClient;
        this._dialog = dialog;
        this._configManager = configManager;
        this._locProv = locProv;
        this._navigationManager = navigationManager;

        // This abstract method is called from the base constructor, so it runs before the derived
        // class's constructor body and cannot rely on fields that body sets.
        InitCommands();
    }

    protected abstract Task<string> ShowSaveFileDialogAsync();
    protected abstract void InitCommands();
    protected abstract Task ShowRenewDialogCopyReqId(string reqId);

    public CertificateModel SelectedCert { get; set; }

    public bool ChangingCards { get; set; }

    private string _masterRequest;
    public string MasterRequest
    {
        get => _masterRequest;
        set
        {
            SetProperty(ref _masterRequest, value, nameof(MasterRequest));
            // DisplayRequest is computed from both request texts, so bindings to it must be
            // notified whenever either one changes.
            OnPropertyChanged(nameof(DisplayRequest));
        }
    }

    private string? _slaveRequest;
    public string? SlaveRequest
    {
        get => _slaveRequest;
        set
        {
            SetProperty(ref _slaveRequest, value, nameof(SlaveRequest));
            OnPropertyChanged(nameof(DisplayRequest));
        }
    }

    /// <summary>
    /// Copied into every renewal-request XML built during signing.
    /// </summary>
    public bool SendZip { get; set; }

    public string ChallengePassword { get; set; }

    /// <summary>
    /// Only its reader name is used, as the reader to sign with; a null card passes a null reader
    /// name.
    /// </summary>
    public CardProvider SourceCard { get; set; }

    public CardProvider TargetCard { get; set; }

    /// <summary>
    /// Plain concatenation with no separator; a null SlaveRequest adds nothing, so "A" + null gives
    /// "A".
    /// </summary>
    public string DisplayRequest => MasterRequest + SlaveRequest;

    /// <summary>
    /// A missing setting counts as false, which means no signing and only saving to a file.
    /// </summary>
    public bool SignRenewalRequest => _configManager.Config.RenewalSettings.SignRenewalRequest ?? false;


    public ICommand FinishRenewalCommand { get; set; }

    protected async Task FinishRenewalAsync(bool send = false)
    {
        _logger.LogInformation($"{nameof(FinishRenewalAsync)}(bool send = false)");
        _logger.LogInformation("send: {}", send);
        // Stays as the unsigned concatenation unless signing replaces it below.
        string finalReq = DisplayRequest;

        if (SignRenewalRequest)
        {
            try
            {
                _logger.LogInformation("Signing master request");

                if (ChangingCards)
                {
                    // Signing uses the selected certificate, so when cards are being changed the
                    // user is first told to use the old card's PIN.
                    await _dialog.ShowInfoAsync(_locProv.GetVal("FinishRenewalVMBase_FinishRenewalAsync_EnterPinFromOldCard"));
                }

                await _dialog.ShowWaitDialogAsync(_locProv.GetVal("FinishRenewalVMBase_FinishRenewalAsync_SigningRequest"));

                // A null TargetCard gives a null card number rather than an exception.
                var renewalRequest = new ICARenewalRequest.RenewalRequest(MasterRequest, SendZip, ChallengePassword, TargetCard?.CardNumber);
                var masterReq = await SignRequestAsync(SelectedCert, XMLUtil.SerializeXmlToString(renewalRequest));

                string slaveReq = null;
                if (SlaveRequest != null)
                {
                    _logger.LogInformation("Signing slave request");
                    var secondRenewalRequest = new ICARenewalRequest.RenewalRequest(SlaveRequest, SendZip, ChallengePassword, TargetCard?.CardNumber);
                    // The slave request is signed with the certificate related to the selected
                    // one, not with the selected certificate itself.
                    slaveReq = await SignRequestAsync(SelectedCert.CertIntercon_RelatedCert, XMLUtil.SerializeXmlToString(secondRenewalRequest));
                }

                // Signed parts are joined with a newline, e.g. "M" and "S" give "M\nS". The
                // unsigned DisplayRequest has no separator.
                finalReq = masterReq + (slaveReq != null ? "\n" + slaveReq : "");

                _logger.LogDebug("Final request length: {}", finalReq.Length);
            }
            catch (Exception ex)
            {
                _logger.LogError(ex, "Error when signing a request");

                // PKI library exceptions carry their own error message, which is turned into
                // readable text; any other exception shows its raw Message.
                if (ex is ICA.NET.ICAPKI2.Exceptions.ICAPKI2Exception castedEx)
                {
                    var errMessage = IcaPki2ExceptionParser.GetSystemErrMessageFromIcaPkiEx(_logger, _locProv, castedEx.Icapki2ErrorMessage);
                    await _dialog.ShowInfoAsync(string.Format(_locProv.GetVal("FinishRenewalVMBase_FinishRenewalAsync_SignRequestError"), errMessage));
                }
                else
                {
                    await _dialog.ShowInfoAsync(string.Format(_locProv.GetVal("FinishRenewalVMBase_FinishRenewalAsync_SignRequestError"), ex.Message));
                }

                // Returning here skips sending, saving and GoHome, so the user stays on the page;
                // the finally block still hides the wait dialog.
                return;
            }
            finally
            {
                _dialog.HideWaitDialog();
            }

        }


        if (send)
        {
            if (!SignRenewalRequest) // without signature the send method should be disabled (but still)
            {
                // This throw sits outside any try, so it propagates to the caller instead of being
                // shown in a dialog.
                throw new Exception("Cannot send unsigned request to CA! NewCert has invalid configuration.");
            }

            try
            {
                _logger.LogInformation("Sending renewal request to CA");
                await _dialog.ShowWaitDialogAsync(_locProv.GetVal("FinishRenewalVMBase_SendRequestAsync_SendingRequest"));

                // An even CertType value sets sendingPublicCert to true, e.g. 2 gives true and 3
                // gives false.
                var reqId = await SendRequestAsync(finalReq, (int)SelectedCert.CertType % 2 == 0);
                _logger.LogInformation("Request ID from CA: {}", reqId);
                // The wait dialog is hidden before the request-ID dialog opens; the finally block
                // hides it again on every path.
                _dialog.HideWaitDialog();
                await ShowRenewDialogCopyReqId(reqId);
            }
            catch (CAAnswerException ex)
            {
                _logger.LogError(ex, "Error when sending the request to CA");
                await _dialog.ShowErrorAsync(string.Format(_locProv.GetVal("FinishRenewalVMBase_FinishRenewalAsync_CAAnswerError"), ex.Message));
                return;
            }
            catch (Exception ex)
            {
                _logger.LogError(ex, "Unexpected error when sending the request to CA");
                await _dialog.ShowErrorAsync(string.Format(_locProv.GetVal("FinishRenewalVMBase_SendRequestAsync_SendRequestError"), ex.Message));
                return;
            }
            finally
            {
                _dialog.HideWaitDialog();
            }

        }
        else
        {
            try
            {
                _logger.LogInformation("Calling 'ShowSaveFileDialog' for selecting the save file");
                var fileName = await ShowSaveFileDialogAsync();
                _logger.LogInformation("'ShowSaveFileDialog' returned: {}", fileName);

                // A null file name means the dialog was cancelled; returning here skips GoHome.
                if (fileName == null)
                {
                    _logger.LogInformation("User cancelled the dialog");
                    return;
                }

                _logger.LogInformation("Saving request to file");

                if (SignRenewalRequest)
                {
                    // Only signed requests get the certificate-type prefix; the text is written as
                    // UTF-8 bytes, replacing any existing file.
                    await File.WriteAllBytesAsync(fileName, Encoding.UTF8.GetBytes(RenewalRequestUtils.PrefixCertificateTypeToRequest(SelectedCert.CertType, finalReq)));
                }
                else
                {
                    await File.WriteAllBytesAsync(fileName, Encoding.UTF8.GetBytes(finalReq));
                }

                _logger.LogInformation("Request saved to file");

                // Runs only after a successful write; an exception thrown from it is reported as a
                // save error and prevents GoHome.
                await OnRequestFileSavedAsync(fileName);
            }
            catch (Exception ex)
            {
                _logger.LogError(ex, "Error when saving the request to the file");
                await _dialog.ShowErrorAsync(string.Format(_locProv.GetVal("FinishRenewalVMBase_FinishRenewalAsync_SaveRequestToFileError"), ex.Message));
                return;
            }
        }

        // Reached only after the request was sent or saved successfully.
        GoHome();
    }

    /// <summary>
    /// Hands the request to the CA client and returns the request ID the CA assigns.
    /// </summary>
    private async Task<string> SendRequestAsync(string req, bool sendingPublicCert)
    {
        _logger.LogInformation($"{nameof(SendRequestAsync)}(string req, bool sendingPublicCert)");
        _logger.LogDebug("req length: {}", req?.Length);
        _logger.LogInformation("sendingPublicCert: {}", sendingPublicCert);

        var id = await _caClient.PostRenewalRequestAsync(req, sendingPublicCert);

        _logger.LogInformation($"{nameof(SendRequestAsync)}(string req, bool sendingPublicCert) - OK");

        return id;
    }

    private async Task<string> SignRequestAsync(CertificateModel signingCert, string req)
    {
        _logger.LogInformation($"{nameof(SignRequestAsync)}(CertificateModel signingCert, string req)");
        _logger.LogInformation("signingCert: \r\n    SN: {}\r\n    AKID: {}",
            signingCert.Icapki2CertificatePropertiesAsXml.Certificate.SNHex,
            signingCert.Icapki2CertificatePropertiesAsXml.Certificate.AuthorityKeyID);
        _logger.LogDebug("signingCert: {}", signingCert.ToJson());
        _logger.LogDebug("req length: {}", req?.Length);

        _logger.LogInformation("Signing request");

        // SignData is synchronous, so it runs on the thread pool to keep the calling thread free.
        // It signs with the certificate's PEM and provider name on SourceCard's reader. The log
        // below calls the result PKCS7.
        var signedReq = await Task.Run(() => _dataSigner.SignData(req, signingCert.Icapki2Cert.X509Pem, signingCert.Icapki2Cert.Properties.PROVIDER_NAME, SourceCard?.ReaderName));

        _logger.LogInformation("Request signed");
        _logger.LogDebug("Resulted PKCS7 length: {}", signedReq?.Length);

        return signedReq;
    }

    private void GoHome()
    {
        _navigationManager.SetUc(PageNames.SelectRequestType, false, true);
        // Throws if ServiceScope was never assigned; navigation has already happened by then.
        ServiceScope.Dispose();
    }

    /// <summary>
    /// Does nothing by default; derived classes override it to act on the saved file.
    /// </summary>
    protected virtual async Task OnRequestFileSavedAsync(string savedFileName)
    {

    }


    public IServiceScope ServiceScope { get; set; }
}
