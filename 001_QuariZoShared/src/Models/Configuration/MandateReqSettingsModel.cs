using System.Collections.Generic;
using Newtonsoft.Json;

namespace QuariZo.Shared.Models.Configuration
{
    /// <summary>
    /// Start-up settings of a mandate certificate request: the offered mandate types, the companies
    /// of the mandant and the mandatary, and how the mandant appears in the subject.
    /// </summary>
    public class MandateReqSettingsModel
    {
        [JsonProperty]
        public List<MandateTypeModel>? MandateTypes { get; set; }

        [JsonProperty]
        public List<MandateCompanyModel>? MandantCompanies { get; set; }

        [JsonProperty]
        public List<MandateCompanyModel>? MandatarCompanies { get; set; }

        [JsonProperty]
        public bool? MandantInfoMustNotBeInSubject { get; set; }

        [JsonProperty]
        public string? MandatarPersonalNumber { get; set; }

        [JsonProperty]
        public string? MandatarServiceCardType { get; set; }
    }

    public class MandateCompanyModel
    {
        [JsonProperty]
        public string? Name { get; set; }

        [JsonProperty]
        public string? OrgId { get; set; }
    }

    public class MandateTypeModel
    {
        [JsonProperty]
        public string? Id { get; set; }

        [JsonProperty]
        public string? Name { get; set; }
    }
}
