/*
 * Certificate restriction read from JSON: type, allowed providers, allowed cards and certification
 * policies. The CertificationPolicyAsString setter keeps the string list and also appends each
 * entry, converted implicitly, to CertificationPolicy. CertificationPolicy is ignored by JSON, so
 * this setter is the only thing that fills it.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace QuariZo.Shared.Models.Configuration.Restrictions
{
    public sealed class Certificate
    {
        private List<string> _certificationPolicyAsString;

        [JsonProperty]
        public string Type { get; set; }

        [JsonProperty("CertificationPolicy")]
        public List<string> CertificationPolicyAsString
        {
            get
            {
                return _certificationPolicyAsString;
            }
            set
            {
                _certificationPolicyAsString = value;
                // A null or empty list leaves CertificationPolicy unchanged, which is null if it
                // was never filled. A second assignment appends to the existing entries instead of
                // replacing them.
                if (value?.Count > 0)
                { 
                    if(CertificationPolicy == null)
                        CertificationPolicy = new List<CertificationPolicy>();
                    foreach (var cp in value)
                        CertificationPolicy.Add(cp);
                }
            }
        }

        [JsonIgnore]
        public List<CertificationPolicy> CertificationPolicy { get; private set;}

        [JsonProperty]
        public List<string> AllowedProviders { get; set; } = null;

        [JsonProperty]
        public List<Card> AllowedCards { get; set; } = null;
    }

}
