/*
 * Holds the certificate field group: two nullable flags and two type/value string pairs, each
 * wrapped in a GenericField so the base class can load, validate and localize them by reflection.
 */
using QuariZo.Shared.Models.Configuration;
using Newtonsoft.Json;

namespace QuariZo.Shared.Models.UserData;

public class CertificateInfoModel : FieldGroupBaseModel
{
    [JsonProperty]
    public GenericField<bool?>? IsIkMpsv { get; set; }
    [JsonProperty]
    public GenericField<bool?>? IsSkIkMpsv { get; set; }
    [JsonProperty]
    public GenericField<string?>? Sn1Type { get; set; }
    [JsonProperty]
    public GenericField<string?>? Sn1Value { get; set; }
    [JsonProperty]
    public GenericField<string?>? Sn2Type { get; set; }
    [JsonProperty]
    public GenericField<string?>? Sn2Value { get; set; }
}
