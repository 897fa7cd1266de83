/*
 * Groups the copy rules and join-and-copy rules read from JSON; either list stays null when its
 * key is absent.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace QuariZo.Shared.Models.Configuration
{
    public class FieldRulesModel
    {
        [JsonProperty]
        public List<CopyRule> CopyRules { get; set; }

        [JsonProperty]
        public List<JoinAndCopyRule> JoinAndCopyRules { get; set; }
    }
}
