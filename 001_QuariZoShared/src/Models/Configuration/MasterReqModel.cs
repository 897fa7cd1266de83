using System.Collections.Generic;
using QuariZo.Shared.Models.Language;
using QuariZo.Shared.Models.Request;
using QuariZo.Shared.Utils.JsonConverters;
using Newtonsoft.Json;

namespace QuariZo.Shared.Models.Configuration
{
    /// <summary>
    /// One entry of MasterReqTypes: a master request type, optionally with the slave request type
    /// issued together with it (twins).
    /// </summary>
    public class MasterReqModel
    {
        [JsonProperty]
        [JsonConverter(typeof(RequestTypeConverter))]
        public RequestTypes MasterReqType { get; set; }

        [JsonProperty]
        [JsonConverter(typeof(RequestTypeConverter))]
        public RequestTypes? SlaveReqType { get; set; }

        [JsonIgnore]
        public bool IsTwinsRequst => SlaveReqType != null && SlaveReqType != RequestTypes.None;

        /// <summary>
        /// The type as the configuration writes it ("Q-PE-CZ"), as CertificateRestrictions name it.
        /// </summary>
        [JsonIgnore]
        public string MasterReqTypeStr => MasterReqType.ToString().Replace("_", "-");

        [JsonIgnore]
        public string? SlaveReqTypeStr => IsTwinsRequst ? SlaveReqType.ToString()!.Replace("_", "-") : null;

        [JsonProperty]
        public bool DisplayedInSelectReqType { get; set; }

        [JsonProperty]
        public bool? RsaAllowed { get; set; }

        [JsonProperty]
        public bool? EccAllowed { get; set; }

        [JsonProperty(ItemConverterType = typeof(ProfileTypeConverter))]
        public List<ProfileTypes> SupportedProfiles { get; set; } = new List<ProfileTypes>();

        [JsonProperty]
        public XmlLocalizedString? Title { get; set; }

        [JsonProperty]
        public XmlLocalizedString? Description { get; set; }
    }
}
