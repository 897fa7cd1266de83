using System.Collections.Generic;
using Newtonsoft.Json;

namespace QuariZo.Shared.Models.Configuration
{
    /// <summary>
    /// Settings of the ICAPKI2 library: code page, the algorithms providers are listed for, and the
    /// ISZR consent check box of the summary page.
    /// </summary>
    public class Icapki2Config
    {
        [JsonProperty]
        public string? CodePage { get; set; }

        [JsonProperty]
        public GetProvidersSignatureAlgorithmOid GetProvidersAlgorithms { get; set; } = new GetProvidersSignatureAlgorithmOid();

        [JsonProperty]
        public bool? ISzrAgreementIsVisible { get; set; }

        [JsonProperty]
        public bool? ISzrAgreementIsRequired { get; set; }
    }

    /// <summary>
    /// Algorithm OIDs a provider must support to be offered, per key algorithm.
    /// </summary>
    public class GetProvidersSignatureAlgorithmOid
    {
        [JsonProperty]
        public List<string> Rsa { get; set; } = new List<string>();

        [JsonProperty]
        public List<string> Ecc { get; set; } = new List<string>();
    }
}
