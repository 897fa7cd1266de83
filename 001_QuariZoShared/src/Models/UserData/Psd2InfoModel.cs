/*
 * Holds the PSD2 field group of register country, registrator name and licence number, each a
 * GenericField<string?> handled by the base class.
 */
using QuariZo.Shared.Models.Configuration;
using Newtonsoft.Json;

namespace QuariZo.Shared.Models.UserData;

[JsonObject]
public class Psd2InfoModel : FieldGroupBaseModel
{
    [JsonProperty]
    public GenericField<string?>? RegisterCountry { get; set; }

    [JsonProperty]
    public GenericField<string?>? RegistratorName { get; set; }

    [JsonProperty]
    public GenericField<string?>? LicenceNumber { get; set; }
}
