/*
 * Describes one supported request type: its family, its group, and the key usage and extended key
 * usage lists allowed for it. NCConfigManager.ResetKuEkuSettings restores the whole list of these
 * from the base config file.
 */
using System.Collections.Generic;
using QuariZo.Shared.Models.KeyInfoModels;
using QuariZo.Shared.Models.Request;
using QuariZo.Shared.Utils.JsonConverters;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace QuariZo.Shared.Models.Configuration
{
    public class ReqTypeModel
    {
        /// <summary>
        /// Read from the JSON key "ReqType" and parsed by RequestTypeConverter instead of the
        /// string enum converter used below.
        /// </summary>
        [JsonProperty("ReqType")]
        [JsonConverter(typeof(RequestTypeConverter))]
        public RequestTypes Type { get; set; }

        [JsonProperty]
        [JsonConverter(typeof(StringEnumConverter))]
        public RequestFamilies ReqFamily { get; set; }

        [JsonProperty]
        [JsonConverter(typeof(StringEnumConverter))]
        public RequestGroups ReqGroup { get; set; }

        [JsonProperty]
        public List<KeyUsageModel> KeyUsages { get; set; }

        [JsonProperty]
        public List<ExtendedKeyUsageModel> ExtendedKeyUsages { get; set; }
       }
}
