/*
 * Holds the address field group and turns it into an Address, joining street and number into one
 * line while city, zip code and province pass through unchanged.
 */
using QuariZo.Shared.Models.Configuration;
using ICA.CertificateProfiles.Definitions.Common;
using Newtonsoft.Json;
using System.Text;

namespace QuariZo.Shared.Models.UserData;

public class AddressInfoModel : FieldGroupBaseModel
{
    [JsonProperty]
    public GenericField<bool?>? AddAddressToRequest { get; set; }
    [JsonProperty]
    public GenericField<string?>? Street { get; set; }
    [JsonProperty]
    public GenericField<string?>? StreetNumber { get; set; }
    [JsonProperty]
    public GenericField<string?>? City { get; set; }
    [JsonProperty]
    public GenericField<string?>? ZipCode { get; set; }
    [JsonProperty]
    public GenericField<string?>? Province { get; set; }

    public Address? AsAddress()
    {
        // The street line is empty when Street is blank, and StreetNumber is added after a space
        // only when Street is present. For example, "Main" and "5" give "Main 5", but a number
        // alone is dropped.
        var sb = new StringBuilder();
        if (!string.IsNullOrWhiteSpace(Street?.Value))
        {
            sb.Append(Street.Value);
            if (!string.IsNullOrWhiteSpace(StreetNumber?.Value))
            {
                sb.Append(" " + StreetNumber.Value);
            }
        }

        return new Address(sb.ToString(), City?.Value, ZipCode?.Value, Province?.Value);
    }
}
