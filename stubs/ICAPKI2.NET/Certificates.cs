// Stand-in for the legacy ICAPKI2.NET certificate types (ICAPKI2.Models.Certificates) that 003's
// SelectCertificateView.xaml names as DataTemplate data types: each item shows its SerialNumber and is told
// apart by its KeyType.
namespace ICAPKI2.Models.Certificates;

/// <summary>Where a certificate's private key is (the XAML triggers compare these names).</summary>
public enum CertificateKeyType
{
    CertAndKeyOnSmartCard,
    CertAndKeyOnSmartCardToInsert,
    CertAndKeyOnWindows,
    CertAndKeyOnSmartCardUnknownDevice,
}

/// <summary>Common part of the legacy certificate items.</summary>
public abstract class CertificateBase
{
    protected CertificateBase(CertificateKeyType keyType) => KeyType = keyType;

    public CertificateKeyType KeyType { get; }

    /// <summary>Serial number as shown (hex).</summary>
    public string SerialNumber { get; set; } = "";

    public string? SubjectName { get; set; }

    public string? X509Pem { get; set; }

    public override string ToString() => SerialNumber;
}

/// <summary>Certificate with its key on a smart card that sits in a reader.</summary>
public class CertificateWithKeyOnSCinDevice() : CertificateBase(CertificateKeyType.CertAndKeyOnSmartCard)
{
    public string? ReaderName { get; set; }
}

/// <summary>Certificate with its key on a smart card that must be inserted first.</summary>
public class CertificateWithKeyOnSCinSC() : CertificateBase(CertificateKeyType.CertAndKeyOnSmartCardToInsert)
{
    public string? CardNumber { get; set; }
}

/// <summary>Certificate with its key on a smart card in an unknown device.</summary>
public class CertificateWithKeyOnSCinUknow() : CertificateBase(CertificateKeyType.CertAndKeyOnSmartCardUnknownDevice);

/// <summary>Certificate with its key in the Windows certificate store.</summary>
public class CertificateWithKeyOnWindows() : CertificateBase(CertificateKeyType.CertAndKeyOnWindows);
