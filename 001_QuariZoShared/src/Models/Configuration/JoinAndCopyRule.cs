/*
 * JSON-bound shapes in which one destination field name is paired with an ordered list of join
 * rules, each naming a source field and a delimiter string.
 */
using QuariZo.Shared.Models.Request;
using Newtonsoft.Json;
using System.Collections.Generic;

namespace QuariZo.Shared.Models.Configuration
{
    public class JoinAndCopyRule
    {
        [JsonProperty]
        public string DestField { get; set; }

        [JsonProperty]
        public List<JoinRule> JoinRules { get; set; }
    }

    public class JoinRule
    {
        [JsonProperty]
        public string SourceField { get; set; }

        [JsonProperty]
        public string Delimiter { get; set; }
    }
}
