/*
 * Holds the upgrade switch, distribution identifier and service URLs, each marked for
 * Newtonsoft.Json serialization.
 */
using QuariZo.Shared.Models.Configuration;
using Newtonsoft.Json;

namespace QuariZo.Shared.Services.Other;

public class UpgradeSettings
{
    [JsonProperty]
    public bool IsEnabled { get; set; }

    [JsonProperty]
    public string DistributionID { get; set; }

    [JsonProperty]
    public ServiceUrls UpgradeURL { get; set; }
}
