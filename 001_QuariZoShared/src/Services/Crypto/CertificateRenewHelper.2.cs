/*
 * Turns an existing certificate's stored properties into the inputs for renewing it. It derives
 * the new key's parameters, copies the subject and subject alternative names, and wraps a freshly
 * generated PKCS#10 into a CA renewal request. CreateNewKeyInfo reads the certificate's ICAPKI2
 * properties and the optional card to pick key flags, curve or RSA length, signature algorithm and
 * padding. The extract methods copy names from the certificate's XML property view.
 * CreateRenewalRequestForCa signs the serialized request through IDataSigner with the certificate
 * being renewed.
 */
using ICA.CertificateProfiles.Definitions.X509Names;
using ICA.NET.ICAPKI2.Builders.Other;
using ICA.NET.ICAPKI2.Enums;
using ICA.NET.ICAPKI2.Models;
using QuariZo.Shared.Models.Certificates;
using QuariZo.Shared.Models.Configuration;
using QuariZo.Shared.Models.KeyInfoModels;
using QuariZo.Shared.Services.CAConnection;
using QuariZo.Shared.Services.CAConnection.Requests;
using QuariZo.Shared.Utils;
using Microsoft.Extensions.Logging;
using SignatureAlgorithmOid = ICA.NET.ICAPKI2.Enums.SignatureAlgorithmOid;

namespace QuariZo.Shared.Services.Crypto;

public class CertificateRenewHelper
{
    private readonly ILogger<CertificateRenewHelper> _logger;
    private readonly IDataSigner _signer;

    public CertificateRenewHelper(ILogger<CertificateRenewHelper> logger, IDataSigner signer)
    {
        _logger = logger;
        _signer = signer;
    }

    /// <summary>
    /// Decides whether a renewal may switch from the current signature algorithm to the requested
    /// one. A null request keeps the current algorithm and is allowed. RsaPss may only stay RsaPss.
    /// Any RSA SHA variant may move to a value between Rsa2048Sha256 and Rsa2048Sha512 in enum
    /// order, so Rsa2048Sha256 to Rsa2048Sha512 passes. The ECDSA values stay between EcDsa256 and
    /// EcDsa384. Any other current value throws.
    /// </summary>
    private static bool CanChangeSignatureAlgorithm(SignatureAlgorithmOid currentAlg,
        SignatureAlgorithmOid? newSignatureAlgorithm)
    {
        if (!newSignatureAlgorithm.HasValue)
            return true;

        if (currentAlg == SignatureAlgorithmOid.RsaPss)
        {
            if (newSignatureAlgorithm != SignatureAlgorithmOid.RsaPss)
                return false;
        }
        else if (currentAlg == SignatureAlgorithmOid.Rsa2048Sha256)
        {
            if (newSignatureAlgorithm is < SignatureAlgorithmOid.Rsa2048Sha256 or > SignatureAlgorithmOid.Rsa2048Sha512)
                return false;
        }
        else if (currentAlg == SignatureAlgorithmOid.Rsa2048Sha384)
        {
            if (newSignatureAlgorithm is < SignatureAlgorithmOid.Rsa2048Sha256 or > SignatureAlgorithmOid.Rsa2048Sha512)
                return false;
        }
        else if (currentAlg == SignatureAlgorithmOid.Rsa2048Sha512)
        {
            if (newSignatureAlgorithm is < SignatureAlgorithmOid.Rsa2048Sha256 or > SignatureAlgorithmOid.Rsa2048Sha512)
                return false;
        }
        else if (currentAlg == SignatureAlgorithmOid.EcDsa256)
        {
            if (newSignatureAlgorithm is < SignatureAlgorithmOid.EcDsa256 or > SignatureAlgorithmOid.EcDsa384)
                return false;
        }
        else if (currentAlg == SignatureAlgorithmOid.EcDsa384)
        {
            if (newSignatureAlgorithm is < SignatureAlgorithmOid.EcDsa256 or > SignatureAlgorithmOid.EcDsa384)
                return false;
        }
        else
        {
            throw new Exception("Unrecognized SignatureAlgorithm for 'renewingCertificate'");
        }

        return true;
    }

    /// <summary>
    /// Builds the RenewalKeyInfo for the replacement key from the certificate being renewed. A
    /// passed providerName overrides the certificate's own provider.
    /// </summary>
    public KeyInfo CreateNewKeyInfo(string? providerName, CertificateModel cert,
        ICA.NET.ICAPKI2.Models.CardProvider? card, bool enableKeyExport, bool enableStrongKeyProtection,
        AppLanguage language)
    {
        _logger.LogInformation(
            "CreateKeyInfo(string providerName, CertificateModel cert, CardProvider? card, bool enableKeyExport, bool enableStrongKeyProtection)");
        _logger.LogDebug(
            "providerName: {}\r\ncert: {}\r\ncard: {}\r\nenableKeyExport: {}\r\nenableStrongKeyProtection: {}            ",
            providerName, cert.ToJson(), card?.ToJson(), enableKeyExport, enableStrongKeyProtection);

        // HasCertIntercon selects the Twins naming form. A certificate type whose name contains
        // "Qualified" picks the QC rather than SC suffix.
        var containerName = CertificateRequestGenerator.GenerateContainerName(language, cert.HasCertIntercon,
            cert.CertType.ToString().Contains("Qualified"));
        // A null card yields false, so a card-less renewal is treated as not eOP.
        var isEop = card?.CardName == "eOP CZE v2.1";

        // Combines flags: qualified gives QcESignature, otherwise QcAdvanced. RcPin is added only
        // for qualified keys on a non-eOP card. For example, a qualified certificate on a non-eOP
        // card with export enabled yields QcESignature | RcPin | EcKeyExport.
        KeyGenFlag GetKeyGenFlag(bool isQc, bool cardIsEOP)
        {
            KeyGenFlag flag = isQc ? KeyGenFlag.QcESignature : KeyGenFlag.QcAdvanced;
            if (isQc && card != null && !cardIsEOP) flag |= KeyGenFlag.RcPin;
            if (enableKeyExport) flag |= KeyGenFlag.EcKeyExport;
            if (enableStrongKeyProtection) flag |= KeyGenFlag.RcClientStrong;

            return flag;
        }

        var certType = cert.CertType.ToString();
        var isQc = certType.Contains("Qualified");
        var keyGenFlags = GetKeyGenFlag(isQc, isEop);

        // Maps the stored key length text to a curve OID. Any other length gives null, which makes
        // the key RSA-sized further down.
        var eccCurveAlgOid = cert.Icapki2Cert.Properties.KEYLENGTH switch
        {
            "256" => "1.2.840.10045.3.1.7",
            "384" => "1.3.132.0.34",
            "521" => "1.3.132.0.35",
            _ => null
        };

        Padding? padding = null;
        // RsaPss certificates are renewed as an Rsa2048 variant chosen by the hash OID, with
        // unknown hashes falling back to Sha256. The padding variable records that PSS padding is
        // needed. Every other algorithm is reused unchanged.
        var sigAlg = cert.Icapki2Cert.Properties.SIGNATURE_ALG_OID switch
        {
            ICA.NET.ICAPKI2.Enums.SignatureAlgorithmOid.RsaPss =>
                ((Func<SignatureAlgorithmOid>)(() =>
                {
                    //with RsaPss u need to set padding
                    padding = Padding.RsaPss;
                    var hasOID = cert.Icapki2Cert.Properties.SIGNATURE_ALG_HASH_OID;
                    return hasOID switch
                    {
                        "2.16.840.1.101.3.4.2.2" => SignatureAlgorithmOid.Rsa2048Sha384,
                        "2.16.840.1.101.3.4.2.3" => SignatureAlgorithmOid.Rsa2048Sha512,
                        _ => SignatureAlgorithmOid.Rsa2048Sha256
                    };
                }))(),
            _ => cert.Icapki2Cert.Properties.SIGNATURE_ALG_OID
        };

        var provider = providerName ?? cert.Icapki2Cert.Properties.PROVIDER_NAME;

        var renewalKeyInfo = new RenewalKeyInfo(
            provider,
            card?.ReaderName,
            containerName,
            cert.Icapki2Cert.Properties.SIGNATURE_ALG_OID > SignatureAlgorithmOid.Rsa2048Sha512
                ? KeyGenAlgorithm.Ecc
                : KeyGenAlgorithm.Rsa,
            keyGenFlags,
            cert.Icapki2Cert.Properties.KEY_SPEC,
            sigAlg,
            padding,
            (card != null) && !isEop,
            (card != null) && isEop,
            eccCurveAlgOid,
            eccCurveAlgOid == null ? int.Parse(cert.Icapki2Cert.Properties.KEYLENGTH) : null);
        _logger.LogDebug("Constructed RenewalKeyInfo: {}", renewalKeyInfo);

        _logger.LogInformation(
            "CreateKeyInfo(string providerName, CertificateModel cert, CardProvider? card, bool enableKeyExport, bool enableStrongKeyProtection)");
        return renewalKeyInfo;
    }

    /// <summary>
    /// Returns null when the certificate has no subject alternative names, an empty list included.
    /// Otherwise each name's choice and type are cast to the OpenSSL enums and built in their
    /// stored order.
    /// </summary>
    public SubjectAlternativeNameModel? ExctractSubjectAlternativeNameFromCertificate(
        CertificateModel cert)
    {
        _logger.LogInformation("ExctractSanFromCertificate(CertificateModel cert)");
        _logger.LogDebug("cert: {c}", cert.ToJson());

        var sanRequestExtension = cert.Icapki2CertificatePropertiesAsXml.Certificate.SubjectAltName.Name;
        if (sanRequestExtension == null || sanRequestExtension.Count == 0)
            return null;

        var builder = new SubjectAlternativeNameBuilder();
        foreach (var san in sanRequestExtension)
        {
            builder.AddGeneralName(
                new GeneralNameModel((OpenSslGeneralNameType)san.GeneralNameChoice, san.Text, (OpenSslDataType)san.Type,
                    san.OID));
        }

        _logger.LogInformation("ExctractSanFromCertificate(CertificateModel cert) - OK");
        return builder.Build();
    }

    /// <summary>
    /// Copies every subject name in stored order, with its OID, text and type cast to DataType, so
    /// the renewal request carries the same subject.
    /// </summary>
    public X509NameCollection ExtractSubjectFromCertificate(CertificateModel cert)
    {
        _logger.LogInformation("ExtractSubjectFromCertificate(CertificateModel cert)");
        _logger.LogDebug("cert: {}", cert.ToJson());
        var subject = new X509NameCollection();

        foreach (var certSubjectName in cert.Icapki2CertificatePropertiesAsXml.Certificate.Subject.Name)
            subject.Add(new X509Name(certSubjectName.OID, certSubjectName.Text, (DataType)certSubjectName.Type));

        _logger.LogInformation("ExtractSubjectFromCertificate(CertificateModel cert) - OK");
        return subject;
    }

    /// <summary>
    /// Produces the signed renewal payload for the CA. The other RenewalRequest fields are left
    /// null.
    /// </summary>
    public string CreateRenewalRequestForCa(CertificateModel renewingCert, string pkcs10)
    {
        _logger.LogInformation("CreateRenewalRequest(CertificateModel renewingCert, string pkcs10)");
        _logger.LogDebug("renewingCert: {c}\r\npkcs10: {k}", renewingCert, pkcs10);

        var renewalRequest = new ICARenewalRequest.RenewalRequest(pkcs10, null, null, null);
        var serializedXmlReq = XMLUtil.SerializeXmlToString(renewalRequest);
        _logger.LogDebug("serializedXmlReq: {serializedXmlReq}", serializedXmlReq);
        // Signs with the certificate being renewed and its provider, not with the new key, so the
        // CA can link the request to the existing certificate.
        var requestData = _signer.SignData(serializedXmlReq, renewingCert.Icapki2Cert.X509Pem,
            renewingCert.Icapki2Cert.Properties.PROVIDER_NAME);

        _logger.LogInformation("CreateRenewalRequest(CertificateModel renewingCert, string pkcs10) - OK");
        return requestData;
    }
}
