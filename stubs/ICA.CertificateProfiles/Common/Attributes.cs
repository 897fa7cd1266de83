// Stand-in for the maker's certificate-profile library (ICA.CertificateProfiles): typed subject
// attributes, each an X509Name with a fixed OID and ASN.1 string type. A null string converts to
// a null attribute, so "(GiveName)null" and a missing form value both mean "absent".
using ICA.CertificateProfiles.Definitions.X509Names;

namespace ICA.CertificateProfiles.Definitions.Common;

public sealed class CommonName(string? data) : X509Name(Oid.COMMON_NAME, data, DataType.Utf8)
{
    public static implicit operator CommonName?(string? value) => value is null ? null : new(value);
}

public sealed class CountryName(string? data) : X509Name(Oid.COUNTRY_NAME, data, DataType.Printable)
{
    public static implicit operator CountryName?(string? value) => value is null ? null : new(value);
}

/// <summary>Given name (2.5.4.42); the name is the maker's spelling.</summary>
public sealed class GiveName(string? data) : X509Name(Oid.GIVEN_NAME, data, DataType.Utf8)
{
    public static implicit operator GiveName?(string? value) => value is null ? null : new(value);
}

public sealed class Surname(string? data) : X509Name(Oid.SURNAME, data, DataType.Utf8)
{
    public static implicit operator Surname?(string? value) => value is null ? null : new(value);
}

/// <summary>serialNumber (2.5.4.5), a PrintableString such as "IDCCZ-123456".</summary>
public sealed class SerialNumber(string? data) : X509Name(Oid.SERIAL_NUMBER, data, DataType.Printable)
{
    public static implicit operator SerialNumber?(string? value) => value is null ? null : new(value);
}

/// <summary>title (2.5.4.12): a work title, not an academic degree.</summary>
public sealed class Title(string? data) : X509Name(Oid.TITLE, data, DataType.Utf8)
{
    public static implicit operator Title?(string? value) => value is null ? null : new(value);
}

public sealed class OrganizationName(string? data) : X509Name(Oid.ORGANIZATION_NAME, data, DataType.Utf8)
{
    public static implicit operator OrganizationName?(string? value) => value is null ? null : new(value);
}

/// <summary>organizationIdentifier (2.5.4.97), e.g. "NTRCZ-12345678" or "PSDCZ-CNB-123".</summary>
public sealed class OrganizationIdentifier(string? data) : X509Name(Oid.ORGANIZATION_IDENTIFIER, data, DataType.Utf8)
{
    public static implicit operator OrganizationIdentifier?(string? value) => value is null ? null : new(value);
}

public sealed class OrganizationUnitName(string? data) : X509Name(Oid.ORGANIZATIONAL_UNIT_NAME, data, DataType.Utf8)
{
    public static implicit operator OrganizationUnitName?(string? value) => value is null ? null : new(value);
}

public sealed class Pseudonym(string? data) : X509Name(Oid.PSEUDONYM, data, DataType.Utf8)
{
    public static implicit operator Pseudonym?(string? value) => value is null ? null : new(value);
}
