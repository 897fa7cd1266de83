using Newtonsoft.Json;

namespace QuariZo.Shared.Services.BicaRestConnection.Error;

/// <summary>
/// This represents the error response returned from BICA REST API
/// Example: { "code": "3003", "message": "CertHolder inet:00000000-0000-0000-0000-000000000000 does not have the certificate, certholder/00000-00000000", "additionalInfo": null }
/// </summary>
public record ErrorResp(
    [JsonProperty("code", Required = Required.Always)]
    string Code, 
    [JsonProperty("message", Required = Required.Always)]
    string Message, 
    [JsonProperty("additionalInfo")]
    string AdditionalInfo);
