/*
 * Wraps IBicaRestClient with business checks and keeps its connection settings in step with the
 * configured environment. The constructor subscribes to the configuration's EnvironmentChanged
 * event and then runs UpdateClientSettingsIfChanged once. This initializes the client before the
 * first request and initializes it again when the environment switches.
 * GetRenewalInfoAboutCertificateAsync picks the requested certificate out of the certificate
 * holder's list and maps it into a BicaCertificateInfoModel. GetKeyChangeAlgorithmAgreementAsync
 * returns the raw agreement bytes. Both throw BicaRestException with their own error codes when
 * the expected data is absent.
 */
using System.Linq;
using System.Threading.Tasks;
using QuariZo.Shared.Exceptions;
using QuariZo.Shared.Models.Certificates;
using QuariZo.Shared.Models.Configuration;
using QuariZo.Shared.Services.BicaRestConnection.Agreement;
using QuariZo.Shared.Services.BicaRestConnection.CertHolder;
using QuariZo.Shared.Services.BicaRestConnection.Error;
using QuariZo.Shared.Utils;
using Microsoft.Extensions.Logging;

namespace QuariZo.Shared.Services.BicaRestConnection;

public class BicaRestService : IBicaRestService
{
    private readonly ILogger<BicaRestService> _logger;
    private readonly IBicaRestClient _bicaRestClient;
    private readonly NCConfigManager _configManager;

    public BicaRestService(ILogger<BicaRestService> logger, IBicaRestClient bicaRestClient, NCConfigManager configManager)
    {
        _logger = logger;
        _bicaRestClient = bicaRestClient;
        _configManager = configManager;
        
        // The handler covers later environment switches, and the direct call below covers the
        // environment that is current now.
        _configManager.Config.EnvironmentChanged += (s, e) => UpdateClientSettingsIfChanged();
        UpdateClientSettingsIfChanged();
    }

    public async Task<BicaCertificateInfoModel> GetRenewalInfoAboutCertificateAsync(string certSerialNumberDec)
    {
        _logger.LogInformation("Getting BICA renewal info for certificate with serial number {SerialNumber}", certSerialNumberDec);
        var certholderInfo = await _bicaRestClient.GetCertHolderInfoAsync(certSerialNumberDec);

        // A holder can own several certificates, and only the one whose decimal serial equals the
        // requested string is used. The comparison is plain string equality, so "0123" and "123"
        // differ. A null list gives null here.
        var renewalCert = certholderInfo.Certificates?.FirstOrDefault(c => c.SerialNumberDec == certSerialNumberDec);
        // A certificate without a BillingType is treated the same as a missing one and reported
        // with code 1002.
        if(renewalCert?.BillingType is null)
            throw new BicaRestException(new ErrorResp("1002", $"Certificate with serial number {certSerialNumberDec} not found in certholders certificates", certSerialNumberDec));
        
        _logger.LogInformation("BICA renewal info successfully retrieved for certificate with serial number {SerialNumber}", certSerialNumberDec);
        // A missing language falls back to "cs", and a missing renewal behaviour falls back to
        // Choice.
        return new BicaCertificateInfoModel
        {
            PayParentId = certholderInfo.Parent.Id,
            RenewalAlgorithmChangeRule = certholderInfo.Parent?.RenewalAlgorithmChangeBehaviour ?? RenewalAlgorithmChangeType.Choice,
            CommunicationLanguage = certholderInfo.Language ?? "cs",
            BicaBillingType = renewalCert.BillingType,
            IsOnQcsdDevice = renewalCert.IsQcsd
        };
    }

    public async Task<byte[]> GetKeyChangeAlgorithmAgreementAsync(string certSerialNumberDec)
    {
        _logger.LogInformation("Getting key change algorithm agreement for certificate with serial number {SerialNumber}", certSerialNumberDec);
        var resp = await _bicaRestClient.GetChangeKeyAlgorithmAgreementAsync(certSerialNumberDec);

        // A null response and a null Agreement both end in code 1003.
        var agreementData = resp?.Agreement;
        if (agreementData is null)
            throw new BicaRestException(new ErrorResp("1003", $"Agreement for certificate with serial number {certSerialNumberDec} not returned", certSerialNumberDec));
        return agreementData;
    }
    
    /// <summary>
    /// Only a change of URL triggers Init, and only then is the key decrypted and passed again. A
    /// missing URL entry gives "". That differs from the client's initial null BaseUrl, so Init
    /// stores "", which ThrowIfNotInitialized later rejects.
    /// </summary>
    private void UpdateClientSettingsIfChanged()
    {
        var environment = _configManager.Config.Environment.GetValueOrDefault();
        var baseUrl = _configManager.Config.BicaRestApiOptions.Url?.GetValueForEnvironment(environment) ?? "";
        
        if(_bicaRestClient.BaseUrl == baseUrl)
        {
            _logger.LogDebug("BICA REST client settings unchanged for environment {Environment}", environment);
            return;
        }
        
        _logger.LogInformation("Updating BICA REST client settings for environment {Environment}", environment);
        // The key is configured per environment in encrypted form and is decrypted just before it
        // is handed to the client.
        var apiKey = AesUtils.DecryptTalnevoAes(
            _configManager.Config.BicaRestApiOptions.ApiKeyEncrypted?.GetValueForEnvironment(environment) ?? "");
        
        _bicaRestClient.Init(baseUrl, apiKey);
    }
}
