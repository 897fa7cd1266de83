/*
 * Holds the mandate field group: the organization name as typed or chosen, and its identifier type
 * and value, each a GenericField<string?> handled by the base class's reflection.
 */
using QuariZo.Shared.Models.Configuration;

namespace QuariZo.Shared.Models.UserData;

public class MandateInfoModel : FieldGroupBaseModel
{
    [Newtonsoft.Json.JsonProperty]
    public GenericField<string?>? OrgNameInput { get; set; }

    [Newtonsoft.Json.JsonProperty]
    public GenericField<string?>? OrgNameSelect { get; set; }

    [Newtonsoft.Json.JsonProperty]
    public GenericField<string?>? OrgIdType { get; set; }

    [Newtonsoft.Json.JsonProperty]
    public GenericField<string?>? OrgId { get; set; }
}
