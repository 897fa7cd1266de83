/*
 * Holds the organization field group and converts it into an Organization for the certificate
 * request. Only the name, the country, the identifier type and value, and the unit and work-title
 * fields feed that conversion. OrgNameSelect, MandateType and MandateTypeEdit are not read by
 * AsOrganization.
 */
using QuariZo.Shared.Models.Configuration;
using ICA.CertificateProfiles.Definitions.Common;
using ICA.CertificateProfiles.Definitions.X509Names;
using Newtonsoft.Json;

namespace QuariZo.Shared.Models.UserData;

public class OrganizationInfoModel : FieldGroupBaseModel
{
    public OrganizationInfoModel()
    {
    }

    [JsonProperty]
    public GenericField<string?>? OrgName { get; set; }

    [JsonProperty]
    public GenericField<string?>? OrgNameSelect { get; set; }

    [JsonProperty]
    public GenericField<string?>? OrgIdType { get; set; }

    [JsonProperty]
    public GenericField<string?>? OrgIdValue { get; set; }

    [JsonProperty]
    public GenericField<string?>? OrgCountry { get; set; }

    [JsonProperty]
    public GenericField<string?>? MandateType { get; set; }

    [JsonProperty]
    public GenericField<string?>? MandateTypeEdit { get; set; }

    [JsonProperty]
    public GenericField<string?>? OrgUnit1 { get; set; }

    [JsonProperty]
    public GenericField<string?>? OrgUnit2 { get; set; }

    [JsonProperty]
    public GenericField<string?>? OrgUnit3 { get; set; }

    [JsonProperty]
    public GenericField<string?>? OrgWorkTitle1 { get; set; }

    [JsonProperty]
    public GenericField<string?>? OrgWorkTitle2 { get; set; }

    [JsonProperty]
    public GenericField<string?>? OrgWorkTitle3 { get; set; }

    public Organization AsOrganization()
    {
        // The identifier is built only when country, type and value are all non-blank, as type,
        // country, a hyphen and value; otherwise it stays an empty string. For example, "VAT",
        // "CZ" and "12345678" give "VATCZ-12345678".
        var organizationhash = "";
        if (!string.IsNullOrWhiteSpace(OrgCountry?.Value))
        {
            if (!string.IsNullOrWhiteSpace(OrgIdType?.Value))
            {
                if (!string.IsNullOrWhiteSpace(OrgIdValue?.Value))
                {
                    organizationhash = $"{OrgIdType.Value}{OrgCountry.Value}-{OrgIdValue.Value}";
                }
            }
        }

        // Blank units are skipped and the rest keep their order, so the list has zero to three
        // entries. For example, a blank OrgUnit1 with OrgUnit2 set gives one entry.
        var organizationUnits = new List<OrganizationUnitName>();
        if (!string.IsNullOrWhiteSpace(OrgUnit1?.Value))
        {
            organizationUnits.Add(new OrganizationUnitName(OrgUnit1.Value));
        }
        if (!string.IsNullOrWhiteSpace(OrgUnit2?.Value))
        {
            organizationUnits.Add(new OrganizationUnitName(OrgUnit2.Value));
        }
        if (!string.IsNullOrWhiteSpace(OrgUnit3?.Value))
        {
            organizationUnits.Add(new OrganizationUnitName(OrgUnit3.Value));
        }

        // Work titles follow the same rule as the units: blanks are skipped and order is kept.
        var orgWorkTitles = new List<Title>();
        if (!string.IsNullOrWhiteSpace(OrgWorkTitle1?.Value))
        {
            orgWorkTitles.Add(new Title(OrgWorkTitle1.Value));
        }
        if (!string.IsNullOrWhiteSpace(OrgWorkTitle2?.Value))
        {
            orgWorkTitles.Add(new Title(OrgWorkTitle2.Value));
        }
        if (!string.IsNullOrWhiteSpace(OrgWorkTitle3?.Value))
        {
            orgWorkTitles.Add(new Title(OrgWorkTitle3.Value));
        }

        // OrgName's value and the identifier string pass through explicit conversions to the
        // library's name and identifier types.
        return new Organization((OrganizationName)OrgName?.Value, (OrganizationIdentifier)organizationhash, organizationUnits, orgWorkTitles);
    }
}
