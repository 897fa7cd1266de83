using QuariZo.Shared.Models.Configuration;
using Newtonsoft.Json;

namespace QuariZo.Shared.Services.Other;

/// <summary>
/// Holds service URLs for each environment, read from JSON by Newtonsoft. GetUrlForEnvironment maps
/// any environment other than Dev or Test to Prod.
/// </summary>
public class ServiceUrls
{
    [JsonProperty]
    public string Dev { get; set; }
    [JsonProperty]
    public string Test { get; set; }
    [JsonProperty]
    public string Prod { get; set; }

    public string GetUrlForEnvironment(AppEnvironment env)
    {
        return env switch
        {
            AppEnvironment.Dev => Dev,
            AppEnvironment.Test => Test,
            _ => Prod
        };
    }

}
