/*
 * Sends authenticated GET requests to the BICA REST API and turns each reply into a typed response
 * object. Init must run first to store the base URL and API key. Each request method then checks
 * initialization, builds the URL from BaseUrl, a fixed path and the decimal serial number, and
 * sends the key in the x-api-key header. It passes the reply to ProcessRestResponse, which logs
 * the status and reads the body. That method throws BicaRestException for a non-success status, an
 * empty body, or a body that deserializes to null.
 */
using System;
using System.Net.Http;
using System.Threading.Tasks;
using QuariZo.Shared.Exceptions;
using QuariZo.Shared.Models.Configuration;
using QuariZo.Shared.Services.BicaRestConnection.Agreement;
using QuariZo.Shared.Services.BicaRestConnection.CertHolder;
using QuariZo.Shared.Services.BicaRestConnection.Error;
using Microsoft.Extensions.Logging;
using Newtonsoft.Json;

namespace QuariZo.Shared.Services.BicaRestConnection;

public class BicaRestClient(ILogger<BicaRestClient> logger, System.Net.Http.HttpClient httpClient) : IBicaRestClient
{
    /// <summary>
    /// Sent as the x-api-key header on every request; only Init sets it.
    /// </summary>
    private string _apiKey;
    
    /// <summary>
    /// Kept without a trailing slash so GetFullUrl can append paths that start with '/'.
    /// BicaRestService compares it with the configured URL to decide whether Init must run again.
    /// </summary>
    public string BaseUrl { get; private set; }

    public void Init(string baseUrl, string apiKey)
    {
        if(baseUrl.EndsWith("/"))
            baseUrl = baseUrl[..^1];
        
        BaseUrl = baseUrl;
        _apiKey = apiKey;
    }
    
    public async Task<GetCertholderInfoResp> GetCertHolderInfoAsync(string certSerialNumberDec)
    {
        ThrowIfNotInitialized();

        var resourceUri = GetFullUrl("/CertHolder/Certificate/" + certSerialNumberDec);
        using var request = new HttpRequestMessage(HttpMethod.Get, resourceUri);
        request.Headers.Add("x-api-key", _apiKey);
        
        logger.LogInformation("Sending request to BICA API at {ResourceUri}", resourceUri);
        using var response = await httpClient.SendAsync(request);
        return await ProcessRestResponse<GetCertholderInfoResp>(response);
    }

    public async Task<GetChangeKeyAlgorithmAgreementResp> GetChangeKeyAlgorithmAgreementAsync(string certSerialNumberDec)
    {
        ThrowIfNotInitialized();

        var resourceUri = GetFullUrl("/SignedAgreementRenewalKeyAlgorithmChange/" + certSerialNumberDec);
        using var request = new HttpRequestMessage(HttpMethod.Get, resourceUri);
        request.Headers.Add("x-api-key", _apiKey);
        
        logger.LogInformation("Sending request to BICA API at {ResourceUri}", resourceUri);
        using var response = await httpClient.SendAsync(request);
        return await ProcessRestResponse<GetChangeKeyAlgorithmAgreementResp>(response);
    }

    private string GetFullUrl(string uri)
    {
        return BaseUrl + uri;
    }
    
    /// <summary>
    /// Callers get either a deserialized object or an exception, never null. On a non-success
    /// status, the body is parsed as ErrorResp so the API's code and message travel inside the
    /// exception.
    /// </summary>
    private async Task<TResponse> ProcessRestResponse<TResponse>(HttpResponseMessage response)
    {
        logger.LogInformation("Response received from BICA API with status code {StatusCode}", (int)response.StatusCode);
        var content = await response.Content.ReadAsStringAsync();
        // The IsEnabled check skips formatting the body when debug logging is off.
        if (logger.IsEnabled(LogLevel.Debug))
            logger.LogDebug("Response content: {Content}", content);
        
        if (!response.IsSuccessStatusCode)
        {
            throw new BicaRestException(JsonConvert.DeserializeObject<ErrorResp>(content)!);
        }
        
        // This runs only after the status check, so an empty 2xx body is reported here rather than
        // as a deserialization failure.
        if (string.IsNullOrWhiteSpace(content))
        {
            const string errMsg = "Empty response content received from BICA API";
            logger.LogError("Empty response content received from BICA API");
            throw new BicaRestException(errMsg);
        }
            
        
        var parsedContent = JsonConvert.DeserializeObject<TResponse>(content);
        if (parsedContent is null)
            throw new BicaRestException("Failed to deserialize response content");
        return parsedContent;
    }

    /// <summary>
    /// A blank value in either field counts as not initialized, including after Init was called
    /// with empty strings; code 1001 marks this case.
    /// </summary>
    private void ThrowIfNotInitialized()
    {
        if (string.IsNullOrWhiteSpace(BaseUrl) || string.IsNullOrWhiteSpace(_apiKey))
            throw new BicaRestException(new ErrorResp("1001", "BicaRestClient is not initialized. Call Init() method first.", ""));
    }
}
