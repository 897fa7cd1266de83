// Stand-in for the maker's certificate-profile library (ICA.CertificateProfiles): the rules the
// validators share. Each rule adds a ValidationError per failure; upper bounds are those of
// RFC 5280 / X.520 (CN, O, OU, title, serialNumber 64; L, ST, street 128; postalCode 40).
using System.Globalization;
using System.Text.RegularExpressions;
using ICA.CertificateProfiles.Definitions.Common;
using ICA.CertificateProfiles.Definitions.X509Names;

namespace ICA.CertificateProfiles.Validators.Validators;

internal sealed partial class ProfileRules(ValidationErrorCollection errors)
{
    public const int MaxCommonName = 64;
    public const int MaxName = 64;
    public const int MaxAddressPart = 128;
    public const int MaxPostalCode = 40;

    private static readonly string[] BusinessCategories =
        ["Private Organization", "Government Entity", "Business Entity", "Non-Commercial Entity"];

    /// <summary>ETSI EN 319 412-1 natural-person identifier: PAS/IDC/PNO/TAX/TIN + country + "-" + value.</summary>
    [GeneratedRegex(@"^(?<type>PAS|IDC|PNO|TAX|TIN)(?<country>[A-Z]{2})-\S.*$")]
    private static partial Regex PersonIdentifierRegex();

    /// <summary>ETSI EN 319 412-1 legal-person identifier: 3-letter type + country + "-" + value, or "xx:" national scheme.</summary>
    [GeneratedRegex(@"^((?<type>[A-Z]{3})(?<country>[A-Z]{2})-(?<value>\S.*)|[A-Z]{2}:\S.*)$")]
    private static partial Regex OrgIdentifierRegex();

    /// <summary>ETSI TS 119 495: "PSD" + country + "-" + 2-8 letter NCA id + "-" + authorisation number.</summary>
    [GeneratedRegex(@"^PSD[A-Z]{2}-[A-Z]{2,8}-\S+$")]
    private static partial Regex Psd2IdentifierRegex();

    [GeneratedRegex(@"^[A-Za-z0-9 '()+,\-./:=?]*$")]
    private static partial Regex PrintableRegex();

    [GeneratedRegex(@"^(?!-)[A-Za-z0-9-]{1,63}(?<!-)$")]
    private static partial Regex DnsLabelRegex();

    public ValidationErrorCollection Errors => errors;

    public void Fail(string property, string resKey, string message) =>
        errors.Add(new ValidationError(property, resKey, message));

    /// <summary>Reports an empty value; true when the value is present.</summary>
    public bool Required(string property, string? value, string resKey, string what)
    {
        if (!string.IsNullOrWhiteSpace(value))
        {
            return true;
        }
        Fail(property, resKey, $"{what} is required.");
        return false;
    }

    public void MaxLength(string property, string? value, int max, string resKey, string what)
    {
        if (value is not null && value.Trim().Length > max)
        {
            Fail(property, resKey, $"{what} is longer than {max} characters ({value.Trim().Length}).");
        }
    }

    /// <summary>ISO 3166 alpha-2 code: two capital letters.</summary>
    public void Country(string property, string? value, bool required, string emptyKey = ResKeys.CountryNameEmpty, string what = "Country")
    {
        if (string.IsNullOrWhiteSpace(value))
        {
            if (required)
            {
                Fail(property, emptyKey, $"{what} is required.");
            }
            return;
        }
        var code = value.Trim();
        if (code.Length != 2 || !code.All(c => c is >= 'A' and <= 'Z'))
        {
            Fail(property, ResKeys.CountryInvalidLength, $"{what} '{code}' is not a two-letter ISO 3166 code.");
        }
    }

    public void PrintableString(string property, string value, string resKey, string what)
    {
        if (!PrintableRegex().IsMatch(value.Trim()))
        {
            Fail(property, resKey, $"{what} '{value.Trim()}' has characters a PrintableString cannot hold.");
        }
    }

    /// <summary>Given name, surname, length of the common name built from them, country.</summary>
    public void PersonNames(string prefix, string? firstName, string? lastName, string fullName, string? country)
    {
        Required($"{prefix}.FirstName", firstName, ResKeys.PersonNameEmpty, "Given name");
        Required($"{prefix}.LastName", lastName, ResKeys.PersonLastNameEmpty, "Surname");
        MaxLength($"{prefix}.CommonName", fullName, MaxCommonName, ResKeys.PersonCommonNameLength, "Common name (degrees and names)");
        Country($"{prefix}.Country", country, required: true);
    }

    /// <summary>A serial number of a natural person: "IDCCZ-123456" and the like.</summary>
    public void PersonIdentifier(string property, string? value, bool required, string emptyKey = ResKeys.PrimaryIdCardIsEmpty,
        string lengthKey = ResKeys.GenericErr, string what = "Identity document (serial number)")
    {
        if (string.IsNullOrWhiteSpace(value))
        {
            if (required)
            {
                Fail(property, emptyKey, $"{what} is required.");
            }
            return;
        }
        var id = value.Trim();
        if (!PersonIdentifierRegex().IsMatch(id))
        {
            Fail(property, ResKeys.PrimaryIdCardBadPrefix,
                $"Serial number '{id}' must be PAS, IDC, PNO, TAX or TIN, a two-letter country, '-' and the number.");
        }
        MaxLength(property, id, MaxName, lengthKey, "Serial number");
        PrintableString(property, id, ResKeys.GenericErr, "Serial number");
    }

    /// <summary>Identifier type of a natural-person serial number ("IDC" of "IDCCZ-1"), or null.</summary>
    public static string? PersonIdentifierType(string? value) =>
        value is null ? null : PersonIdentifierRegex().Match(value.Trim()) is { Success: true } m ? m.Groups["type"].Value : null;

    /// <summary>Name (required), identifier (required or not), units and work titles of an organisation.</summary>
    public void Organization(string prefix, Organization? organization, bool identifierRequired, bool psd2 = false)
    {
        Required($"{prefix}.OrganizationName", organization?.OrganizationName?.Data, ResKeys.OrgNameIsEmpty, "Organization name");
        MaxLength($"{prefix}.OrganizationName", organization?.OrganizationName?.Data, MaxName, ResKeys.GenericErr, "Organization name");
        OrgIdentifier($"{prefix}.OrganizationIdentifier", organization?.OrganizationIdentifier?.Data, identifierRequired, psd2);
        UnitsAndTitles(prefix, organization?.OrganizationUnitNames, organization?.Titles);
    }

    public void UnitsAndTitles(string prefix, IEnumerable<X509Name?>? units, IEnumerable<X509Name?>? titles)
    {
        var i = 0;
        foreach (var unit in units ?? [])
        {
            MaxLength($"{prefix}.OrganizationUnitNames[{i++}]", unit?.Data, MaxName, ResKeys.OrgUnitNameLength, "Organization unit");
        }
        i = 0;
        foreach (var title in titles ?? [])
        {
            MaxLength($"{prefix}.Titles[{i++}]", title?.Data, MaxName, ResKeys.JobTitleLength, "Work title");
        }
    }

    /// <summary>
    /// organizationIdentifier "NTRCZ-12345678": type, country, '-', value; "NTRCZ"/"NTRSK" must carry
    /// an IČO, "PSD" (or any identifier when <paramref name="psd2"/>) the PSD2 form.
    /// </summary>
    public void OrgIdentifier(string property, string? value, bool required, bool psd2 = false, string emptyKey = ResKeys.OrgIdentifierIsEmpty)
    {
        if (string.IsNullOrWhiteSpace(value))
        {
            if (required)
            {
                Fail(property, emptyKey, "Organization identifier is required.");
            }
            return;
        }
        var id = value.Trim();
        if (psd2)
        {
            Psd2Identifier(property, id);
            return;
        }
        var match = OrgIdentifierRegex().Match(id);
        if (!match.Success)
        {
            Fail(property, ResKeys.OrgIdentifierBadFormat,
                $"Organization identifier '{id}' must be a three-letter type, a two-letter country, '-' and the number (e.g. NTRCZ-12345678).");
            return;
        }
        var type = match.Groups["type"].Value;
        if (type == "PSD")
        {
            Psd2Identifier(property, id);
        }
        else if (type == "NTR")
        {
            RegistrationNumber(property, match.Groups["value"].Value, match.Groups["country"].Value);
        }
    }

    /// <summary>Czech IČO: 8 digits with the mod-11 check digit; Slovak IČO: 8 digits. Other countries: PrintableString.</summary>
    public void RegistrationNumber(string property, string value, string? country)
    {
        var number = value.Trim();
        var digits = number.Length == 8 && number.All(char.IsAsciiDigit);
        if (country == "CZ" && !(digits && CzechIcoCheckDigitOk(number)))
        {
            Fail(property, ResKeys.OrgIdentifierBadFormat, $"'{number}' is not a valid Czech company ID (IČO: 8 digits with a check digit).");
        }
        else if (country == "SK" && !digits)
        {
            Fail(property, ResKeys.OrgIdentifierBadFormat, $"'{number}' is not a valid Slovak company ID (IČO: 8 digits).");
        }
    }

    private static bool CzechIcoCheckDigitOk(string ico)
    {
        var sum = 0;
        for (var i = 0; i < 7; i++)
        {
            sum += (ico[i] - '0') * (8 - i);
        }
        return (11 - sum % 11) % 10 == ico[7] - '0';
    }

    public void Psd2Identifier(string property, string? value)
    {
        if (value is null || !Psd2IdentifierRegex().IsMatch(value.Trim()))
        {
            Fail(property, ResKeys.Psd2OrganizationIdentifierBadFormat,
                $"PSD2 identifier '{value}' must be 'PSD', the country, '-', the 2-8 letter NCA id, '-' and the authorisation number.");
        }
    }

    /// <summary>
    /// An address given to a profile needs a locality; with <paramref name="complete"/> also the
    /// street and postal code. A missing address counts as an empty one when it is required.
    /// </summary>
    public void Address(string prefix, Address? address, bool required, bool complete)
    {
        if (address is null && !required)
        {
            return;
        }
        Required($"{prefix}.City", address?.City, ResKeys.LocalityNameIsEmpty, "Locality (city)");
        if (complete)
        {
            Required($"{prefix}.Street", address?.Street, ResKeys.StreetAddressIsEmpty, "Street address");
            Required($"{prefix}.ZipCode", address?.ZipCode, ResKeys.PostalCodeIsEmpty, "Postal code");
        }
        MaxLength($"{prefix}.Street", address?.Street, MaxAddressPart, ResKeys.GenericErr, "Street address");
        MaxLength($"{prefix}.City", address?.City, MaxAddressPart, ResKeys.GenericErr, "Locality");
        MaxLength($"{prefix}.ZipCode", address?.ZipCode, MaxPostalCode, ResKeys.GenericErr, "Postal code");
        MaxLength($"{prefix}.Province", address?.Province, MaxAddressPart, ResKeys.GenericErr, "Province");
    }

    /// <summary>CN of a seal or server certificate: required, at most 64 characters.</summary>
    public void CommonName(string property, string? value)
    {
        if (Required(property, value, ResKeys.CommonNameGeneralEmpty, "Common name"))
        {
            MaxLength(property, value, MaxCommonName, ResKeys.GenericErr, "Common name");
        }
    }

    /// <summary>
    /// CN of a TLS certificate: a host name of at most 64 characters; a wildcard only as the whole
    /// left-most label of a name with at least two more labels ("*.example.com").
    /// </summary>
    public void SslCommonName(string property, string? value, bool wildcardAllowed)
    {
        if (!Required(property, value, ResKeys.CommonNameGeneralEmpty, "Common name (domain name)"))
        {
            return;
        }
        var name = value!.Trim().TrimEnd('.');
        if (name.Length > MaxCommonName)
        {
            Fail(property, ResKeys.SslCommonNameBadLength, $"Common name '{name}' is longer than {MaxCommonName} characters.");
        }
        var host = name;
        if (name.Contains('*'))
        {
            host = name.StartsWith("*.", StringComparison.Ordinal) ? name[2..] : name;
            if (!wildcardAllowed)
            {
                Fail(property, ResKeys.SslCommonNameWildcard, $"Common name '{name}': this certificate cannot be issued for a wildcard name.");
                return;
            }
            if (host.Contains('*') || host.Split('.').Length < 2)
            {
                Fail(property, ResKeys.SslCommonNameWildcard,
                    $"Common name '{name}': '*' is allowed only as the whole left-most label of a name like *.example.com.");
                return;
            }
        }
        if (!IsHostName(host))
        {
            Fail(property, ResKeys.GenericErr, $"Common name '{name}' is not a valid fully qualified domain name.");
        }
    }

    private static bool IsHostName(string host)
    {
        string ascii;
        try
        {
            ascii = new IdnMapping().GetAscii(host);
        }
        catch (ArgumentException)
        {
            return false;
        }
        var labels = ascii.Split('.');
        return ascii.Length <= 253 && labels.Length >= 2 && labels.All(l => DnsLabelRegex().IsMatch(l))
            && !labels[^1].All(char.IsAsciiDigit);
    }

    /// <summary>EV business category: one of the four CA/Browser Forum values.</summary>
    public void BusinessCategory(string property, string? value)
    {
        if (Required(property, value, ResKeys.BusinessCategoryIsEmpty, "Business category")
            && !BusinessCategories.Contains(value!.Trim()))
        {
            Fail(property, ResKeys.BusinessCategoryBadData,
                $"Business category '{value.Trim()}' must be one of: {string.Join(", ", BusinessCategories)}.");
        }
    }

    /// <summary>The pseudonym is also the CN: required, at most 64 characters, no control characters, some letter or digit.</summary>
    public void Pseudonym(string property, string? value)
    {
        if (!Required(property, value, ResKeys.CommonNamePseudonymEmpty, "Pseudonym"))
        {
            return;
        }
        if (value!.Any(char.IsControl) || !value.Any(char.IsLetterOrDigit))
        {
            Fail(property, ResKeys.CommonNamePseudonymBadFormat, $"Pseudonym '{value}' must have a letter or digit and no control characters.");
        }
        MaxLength(property, value, MaxCommonName, ResKeys.PersonCommonNameLength, "Pseudonym");
    }
}
