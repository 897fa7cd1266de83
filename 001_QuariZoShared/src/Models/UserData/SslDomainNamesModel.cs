/*
 * Groups ten DNS name entries, each a separate string field that Newtonsoft.Json serializes
 * through its JsonProperty attribute. The settings model treats it like its other field groups: it
 * sends it any condition whose field name matches one of these properties, and it forwards
 * language changes to it.
 */
using QuariZo.Shared.Models.Configuration;
using Newtonsoft.Json;

namespace QuariZo.Shared.Models.UserData
{
    public class SslDomainNamesModel : FieldGroupBaseModel
    {
        [JsonProperty]
        public GenericField<string> DnsName1 { get; set; }

        [JsonProperty]
        public GenericField<string> DnsName2 { get; set; }

        [JsonProperty]
        public GenericField<string> DnsName3 { get; set; }

        [JsonProperty]
        public GenericField<string> DnsName4 { get; set; }

        [JsonProperty]
        public GenericField<string> DnsName5 { get; set; }

        [JsonProperty]
        public GenericField<string> DnsName6 { get; set; }

        [JsonProperty]
        public GenericField<string> DnsName7 { get; set; }

        [JsonProperty]
        public GenericField<string> DnsName8 { get; set; }

        [JsonProperty]
        public GenericField<string> DnsName9 { get; set; }

        [JsonProperty]
        public GenericField<string> DnsName10 { get; set; }
    }
}
