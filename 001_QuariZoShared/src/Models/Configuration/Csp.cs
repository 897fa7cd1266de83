/*
 * JSON model that pairs a name with a list read from the "Oid" key.
 */
using Newtonsoft.Json;

namespace QuariZo.Shared.Models.Configuration
{
    public sealed class Csp
    {
        [JsonProperty]
        public string Name { get; set; }

        [JsonProperty("Oid")]
        public string[] CertificatePolicies { get; set; }
    }
}
