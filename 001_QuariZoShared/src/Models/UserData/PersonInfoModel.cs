/*
 * Holds the person field group and maps parts of it onto certificate-name objects. AsPerson takes
 * the titles, names, country and personal ID number, AsCommonName takes the common name, and
 * GetEmail hands out the e-mail value.
 */
using QuariZo.Shared.Models.Configuration;
using ICA.CertificateProfiles.Definitions.Common;
using ICA.CertificateProfiles.Definitions.X509Names;
using Newtonsoft.Json;

namespace QuariZo.Shared.Models.UserData;

public class PersonInfoModel : FieldGroupBaseModel
{
    public PersonInfoModel()
    {
    }

    [JsonProperty]
    public GenericField<string?>? FirstName { get; set; }

    [JsonProperty]
    public GenericField<string?>? LastName { get; set; }

    [JsonProperty]
    public GenericField<string?>? TitleBefore { get; set; }

    [JsonProperty]
    public GenericField<string?>? TitleAfter { get; set; }

    [JsonProperty]
    public GenericField<string?>? PersonalIdNumber { get; set; }

    [JsonProperty]
    public GenericField<string?>? Initials { get; set; }

    [JsonProperty]
    public GenericField<string?>? GenerationSpecs { get; set; }

    [JsonProperty]
    public GenericField<string?>? Country { get; set; }

    [JsonProperty]
    public GenericField<string?>? DocumentType { get; set; }

    [JsonProperty]
    public GenericField<string?>? DocumentValue { get; set; }

    [JsonProperty]
    public GenericField<string?>? Email { get; set; }

    /// <summary>
    /// The check box by which the applicant makes the e-mail required (or leaves it out).
    /// </summary>
    [JsonProperty]
    public GenericField<bool?>? EmailIsRequired { get; set; }

    [JsonProperty]
    public GenericField<string?>? CommonName { get; set; }

    [JsonProperty]
    public GenericField<string?>? BussinessCategory { get; set; }

    [JsonProperty]
    public GenericField<string?>? OtherSerialNumber { get; set; }

    public Person? AsPerson()
    {
        // Always returns a Person, even when every field is null. The arguments go in the order
        // title before, title after, first name, last name, country, personal ID number.
        return new Person(TitleBefore?.Value, TitleAfter?.Value, FirstName?.Value, LastName?.Value, Country?.Value, PersonalIdNumber?.Value);
    }

    /// <summary>
    /// Returns null for a missing or blank common name instead of building an empty one.
    /// </summary>
    public CommonName? AsCommonName()
    {
        if (string.IsNullOrWhiteSpace(CommonName?.Value))
        {
            return null;
        }
        return new CommonName(CommonName?.Value);
    }

    /// <summary>
    /// Returns null when the Email field itself is null; a blank value is returned as it is.
    /// </summary>
    public string? GetEmail()
    {
        var x = Email?.Value ?? null;
        return x;
    }
}
