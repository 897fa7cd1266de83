// Stand-in for the maker's certificate-profile library (ICA.CertificateProfiles): OIDs of the
// X.520 subject attributes the profiles write. Not sealed: callers derive their own constant classes.
namespace ICA.CertificateProfiles.Definitions;

public class Oid
{
    public const string COMMON_NAME = "2.5.4.3";
    public const string SURNAME = "2.5.4.4";
    public const string SERIAL_NUMBER = "2.5.4.5";
    public const string COUNTRY_NAME = "2.5.4.6";
    public const string LOCALITY_NAME = "2.5.4.7";
    public const string STATE_OR_PROVINCE_NAME = "2.5.4.8";
    public const string STREET_ADDRESS = "2.5.4.9";
    public const string ORGANIZATION_NAME = "2.5.4.10";
    public const string ORGANIZATIONAL_UNIT_NAME = "2.5.4.11";
    public const string TITLE = "2.5.4.12";
    public const string BUSINESS_CATEGORY = "2.5.4.15";
    public const string POSTAL_CODE = "2.5.4.17";
    public const string GIVEN_NAME = "2.5.4.42";
    public const string INITIALS = "2.5.4.43";
    public const string GENERATION_QUALIFIER = "2.5.4.44";
    public const string PSEUDONYM = "2.5.4.65";
    public const string ORGANIZATION_IDENTIFIER = "2.5.4.97";
}

/// <summary>The X.520 OIDs plus the EV jurisdiction attribute.</summary>
public class ExOids : Oid
{
    public const string JURISDICTION_COUNTRY_NAME = "1.3.6.1.4.1.311.60.2.1.3";
}
