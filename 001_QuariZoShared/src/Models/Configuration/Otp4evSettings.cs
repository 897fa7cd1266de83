/*
 * Holds Newtonsoft.Json settings for email verification: per-environment endpoint values, an
 * encrypted key, and nullable flags and a check period that stay null when absent.
 */
using QuariZo.Shared.Services.Other;
using Newtonsoft.Json;

namespace QuariZo.Shared.Models.Configuration;

public class Otp4evSettings
{
    [JsonProperty]
    public EnvSpecificValue? UrlIsChecked { get; set; }

    [JsonProperty]
    public EnvSpecificValue? UrlCreate { get; set; }

    /// <summary>
    /// Read from the JSON key "ApiKey", not from the property name.
    /// </summary>
    [JsonProperty("ApiKey")]
    public EnvSpecificValue? ApiKeyEncrypted { get; set; }
    
    [JsonProperty]
    public bool? EmailVerificationIsRequired { get; set; }
    
    [JsonProperty]
    public bool? AutoGenerateEmailVerifyRequest { get; set; }
    
    [JsonProperty]
    public int? VerifyEmailCheckPeriodInSeconds { get; set; }
}
