// Stand-in for the maker's certificate-profile library (ICA.CertificateProfiles): one subject
// attribute (OID, value, ASN.1 string type) and the ordered subject built from such attributes.
namespace ICA.CertificateProfiles.Definitions.X509Names;

public class X509Name
{
    public X509Name(string oid, string? data, DataType type)
    {
        OID = oid;
        Data = data;
        Type = type;
    }

    public string OID { get; }

    public string? Data { get; set; }

    public DataType Type { get; }

    public override string ToString() => $"{OID}={Data}";
}

/// <summary>Subject of a request: attributes in the order they go into the name.</summary>
public class X509NameCollection : List<X509Name>
{
    public X509NameCollection()
    {
    }

    public X509NameCollection(IEnumerable<X509Name> names) : base(names)
    {
    }

    public void AddIfNotNull(X509Name? name)
    {
        if (name is not null)
        {
            Add(name);
        }
    }
}

/// <summary>OID constants under the names some callers use.</summary>
public static class OidType
{
    public const string OID_CN = Oid.COMMON_NAME;
}
