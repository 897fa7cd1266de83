using QuariZo.Shared.Models.Request;
using QuariZo.Shared.Utils.JsonConverters;
using Newtonsoft.Json;

namespace QuariZo.Shared.Models.Configuration
{
    /// <summary>
    /// One configuration condition that ties a profile and master/slave request types to a field
    /// property value.
    /// </summary>
    public class Condition
    {
        /// <summary>
        /// Muze byt null proto, ze napr. profil SELF_EMPLOYED ma M-request PE ale pouzit vlastni S-request EID
        /// </summary>
        [JsonProperty]
        [JsonConverter(typeof(ProfileTypeConverter))]
        public ProfileTypes? Profile { get; set; }

        /// <summary>
        /// Non-nullable, so when the JSON omits it, it keeps the enum's default value.
        /// </summary>
        [JsonProperty]
        [JsonConverter(typeof(RequestTypeConverter))]
        public RequestTypes MasterReqType { get; set; }

        [JsonProperty]
        [JsonConverter(typeof(RequestTypeConverter))]
        public RequestTypes? SlaveReqType { get; set; }

        [JsonProperty]
        public string FieldName { get; set; }

        [JsonProperty]
        public string PropertyName { get; set; }

        [JsonProperty]
        public string Value { get; set; }
    }
}
