using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Newtonsoft.Json;

namespace QuariZo.Shared.Services.BicaRestConnection.CertHolder;

/// <summary>
/// Represents the response from BICA API at /CertHolder/Certificate/{certSerialNumberDec} endpoint
/// Example:
/// {
//  "id": "inet:00000000-0000-0000-0000-000000000001",
//  "language": "cs",
//  "payParent": {
//    "id": "payInet:00000000-0000-0000-0000-000000000002",
//    "renewalAlgorithmChangeBehaviour": "CHOICE"
//  },
//  "certificates": [
//    {
//      "certNum": "ICA - 999 999 999 001",
//      "certCategory": "Renewal",
//      "serialNumberDec": "45678912345678912345",
//      "serialNumberHex": "3D35F9DC81452E79927B",
//      "status": "Aktivni",
//      "statusCode": 95,
//      "isQcsd": true,
//      "billingType": "fee"
//    }
//  ]\
/// }
/// </summary>
/// <param name="Id">obdr≈æelec certifikatu</param>
/// <param name="Language">jazyk objednavatele</param>
/// <param name="Parent">parametry certifikatu</param>
/// <param name="Certificates">list certifikatu</param>
public record GetCertholderInfoResp(
    [JsonProperty("id", Required = Required.Always)]
    string Id,
    [JsonProperty("language", Required = Required.Always)]
    string Language, 
    [JsonProperty("payParent", Required = Required.Always), SuppressMessage("ReSharper", "NotNullMemberIsNotInitialized")]
    CertHolderPayParent Parent,
    [JsonProperty("certificates", Required = Required.Always)]
    List<CertHolderCertificate> Certificates);
