/*
 * JSON-bound pair of field names: one source field and one destination field.
 */
using QuariZo.Shared.Models.Request;
using Newtonsoft.Json;

namespace QuariZo.Shared.Models.Configuration
{
    public class CopyRule
    {
        [JsonProperty]
        public string SourceField { get; set; }

        [JsonProperty]
        public string DestField { get; set; }
    }
}
