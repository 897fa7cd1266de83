/*
 * Carries a key algorithm and length read from JSON; absent keys keep their defaults.
 */
using Newtonsoft.Json;
using QuariZo.Shared.Models.KeyInfoModels;

namespace QuariZo.Shared.Models.Configuration;

public class StartupKeyInfoSettings
{
    [JsonProperty]
    public KeyAlgorithms KeyAlgorithm { get; set; }

    [JsonProperty]
    public int KeyLength { get; set; }
}
