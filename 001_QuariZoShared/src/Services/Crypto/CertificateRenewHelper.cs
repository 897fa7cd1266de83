/*
 * Prepares a certificate renewal from the data of an existing certificate. It derives
 * key-generation settings from the old certificate's ICAPKI2 properties, copies its subject and
 * subject alternative names, and wraps a PKCS#10 request in a renewal request XML signed with the
 * old certificate through IDataSigner. The KeyInfo and subject it builds match the inputs of
 * CertificateRequestGenerator.GenerateCertificateRequestAsync. That method returns the PKCS#10
 * string that CreateRenewalRequestForCa expects, so key generation sits between building the
 * inputs and signing the request. The container name for the new key comes from
 * CertificateRequestGenerator.GenerateContainerName.
 */
using ICA.CertificateProfiles.Definitions.X509Names;
using ICA.NET;
using ICA.NET.ICAPKI2.Builders.Other;
using ICA.NET.ICAPKI2.Enums;
using ICA.NET.ICAPKI2.Models;
using QuariZo.Shared.Models.Certificates;
using QuariZo.Shared.Models.Configuration;
using QuariZo.Shared.Models.KeyInfoModels;
using QuariZo.Shared.Services.CAConnection;
using QuariZo.Shared.Services.CAConnection.Requests.CARequests;
using QuariZo.Shared.Services.CAConnection.Requests.CARequests.DORTELORRenewalRequest;
using QuariZo.Shared.Utils;
using Microsoft.Extensions.Logging;
using System;
using System.Linq;

namespace QuariZo.Shared.Services.Crypto
{
    /// <summary>
    /// Instance methods use the injected logger and signer, while GetRenewalRequest and
    /// CanChangeSignatureAlgorithm are static and use neither.
    /// </summary>
    public class CertificateRenewHelper
    {
        #region Private Static classes
        /// <summary>
        /// A null new algorithm means "keep the current one" and is allowed. Otherwise the allowed
        /// targets depend on the current algorithm and are checked with enum range comparisons, so
        /// they rely on the numeric order of SignatureAlgorithmOid.
        /// </summary>
        private static bool CanChangeSignatureAlgorithm(SignatureAlgorithmOid currentAlg, SignatureAlgorithmOid? newSignatureAlgorithm)
        {
            if (newSignatureAlgorithm == null)
            {
                return true;
            }

            switch (currentAlg)
            {
                case SignatureAlgorithmOid.RSA_2Hash_256:
                    // A certificate on RSA_2Hash_256 may only keep that exact algorithm. It cannot
                    // move to any other value.
                    if (newSignatureAlgorithm != SignatureAlgorithmOid.RSA_2Hash_256)
                    {
                        return false;
                    }

                    return true;
                case SignatureAlgorithmOid.RSA_1Hash_256:
                    // For RSA_1Hash_256, RSA_2Hash_384 and RSA_2Hash_512, any enum value from
                    // RSA_1Hash_256 to RSA_2Hash_512 inclusive is accepted.
                    if (newSignatureAlgorithm < SignatureAlgorithmOid.RSA_1Hash_256 || newSignatureAlgorithm > SignatureAlgorithmOid.RSA_2Hash_512)
                    {
                        return false;
                    }

                    return true;
                case SignatureAlgorithmOid.RSA_2Hash_384:
                    if (newSignatureAlgorithm < SignatureAlgorithmOid.RSA_1Hash_256 || newSignatureAlgorithm > SignatureAlgorithmOid.RSA_2Hash_512)
                    {
                        return false;
                    }

                    return true;
                case SignatureAlgorithmOid.RSA_2Hash_512:
                    if (newSignatureAlgorithm < SignatureAlgorithmOid.RSA_1Hash_256 || newSignatureAlgorithm > SignatureAlgorithmOid.RSA_2Hash_512)
                    {
                        return false;
                    }

                    return true;
                case SignatureAlgorithmOid.ECC_X9_62_256:
                    // Both ECC values accept anything between ECC_X9_62_256 and ECC_X9_62_512
                    // inclusive, so a switch from ECC to RSA is rejected.
                    if (newSignatureAlgorithm < SignatureAlgorithmOid.ECC_X9_62_256 || newSignatureAlgorithm > SignatureAlgorithmOid.ECC_X9_62_512)
                    {
                        return false;
                    }

                    return true;
                case SignatureAlgorithmOid.ECC_X9_62_512:
                    if (newSignatureAlgorithm < SignatureAlgorithmOid.ECC_X9_62_256 || newSignatureAlgorithm > SignatureAlgorithmOid.ECC_X9_62_512)
                    {
                        return false;
                    }

                    return true;
                default:
                    // A current algorithm outside the six listed cases throws an exception instead
                    // of returning false.
                    throw new Exception("Unrecognized SignatureAlgorithm for 'renewingCertificate'");
            }
        }
        #endregion

        private readonly ILogger<CertificateRenewHelper> _logger;
        private readonly IDataSigner _signer;

        public CertificateRenewHelper(ILogger<CertificateRenewHelper> logger, IDataSigner signer)
        {
            _logger = logger;
            _signer = signer;
        }

        /// <summary>
        /// Constructs a new KeyInfo object for key generation
        /// </summary>
        /// <param name="providerName">provider name</param>
        /// <param name="cert">certificate to be changed</param>
        /// <param name="card">target card where the new key should be generated (null for SW)</param>
        /// <param name="enableKeyExport">should the key be exportable</param>
        /// <param name="enableStrongKeyProtection">should the key be strongly protected</param>
        /// <param name="language">the current language of the app</param>
        /// <returns>a filled KeyInfo object</returns>
        /// <exception cref="NullValueException"></exception>
        public KeyInfo CreateNewKeyInfo(string? providerName, CertificateModel cert, CardProvider? card, bool enableKeyExport, bool enableStrongKeyProtection, AppLanguage language)
        {
            _logger.LogInformation("CreateKeyInfo(string providerName, CertificateModel cert, CardProvider? card, bool enableKeyExport, bool enableStrongKeyProtection)");
            _logger.LogDebug(@"providerName: {}
cert: {}
card: {}
enableKeyExport: {}
enableStrongKeyProtection: {}            ", providerName, cert.ToJson(), card?.ToJson(), enableKeyExport, enableStrongKeyProtection);

            // This local function captures card, enableKeyExport and enableStrongKeyProtection
            // from the enclosing method. A qualified certificate gets non-repudiation, and any
            // other certificate gets data encipherment. Digital signature is added only for a
            // qualified key on a card that is not eOP. Example: qualified, secure-store card, no
            // export, strong protection gives NonRepudiation, DigitalSignature and
            // StrongKeyProtection.
            KeyGenFlag CreateKeyGenFlag(bool isQc, bool cardIsEop)
            {
                KeyGenFlag ku = isQc ? KeyGenFlag.UsesNonRepudiationKeyUsage : KeyGenFlag.UsesDataEncipherment;
                if (isQc && card is not null && !cardIsEop)
                    ku |= KeyGenFlag.UsesDigitalSignatureKeyUsage;

                if (enableKeyExport)
                    ku |= KeyGenFlag.ExportableKey;
                if (enableStrongKeyProtection)
                    ku |= KeyGenFlag.StrongKeyProtection;
                return ku;
            }

            // An interconnected certificate switches the container name to the Twins prefix.
            bool renewingIntercon = cert.HasCertIntercon;

            // Qualified status is detected from the enum member's name. Renaming CertType members
            // therefore changes both the key usage and the container name.
            bool isQc = cert.CertType.ToString().Contains("Qualified");
            string containerName = CertificateRequestGenerator.GenerateContainerName(language, isTwins: renewingIntercon, forQc: isQc);
            // With no card, card?.CardName is null, so usingEop is false.
            bool usingEop = card?.CardName == "eOP CZE v2.1";
            KeyGenFlag usageFlag = CreateKeyGenFlag(isQc, usingEop);
            

            // Key lengths 256, 384 and 521 map to an elliptic-curve OID. Any other length yields
            // null, and a null curve later makes KEYLENGTH be parsed as the RSA key length.
            string? curveOid = cert.Icapki2Cert.Properties.KEYLENGTH switch
            {
                "256" => "1.2.840.10045.3.1.7",
                "384" => "1.3.132.0.34",
                "521" => "1.3.132.0.35",
                _ => null
            };

            // Padding stays null unless the current certificate uses RSA_2Hash_256.
            Padding? padding = null;
            var sigAlg = cert.Icapki2Cert.Properties.SIGNATURE_ALG_OID;
            // For that algorithm, the signature algorithm passed on is replaced by an RSA variant
            // picked from the hash OID, and Pss padding carries the PSS choice. An unrecognised
            // hash OID falls back to RSA_1Hash_256. Example: the ...4.2.3 hash OID gives
            // RSA_2Hash_512 with Pss.
            if (sigAlg == SignatureAlgorithmOid.RSA_2Hash_256) // Certificate currently expects RSA-PSS
            {
                padding = Padding.Pss;
                sigAlg = cert.Icapki2Cert.Properties.SIGNATURE_ALG_HASH_OID switch
                {
                    "2.16.840.1.101.3.4.2.2" => SignatureAlgorithmOid.RSA_2Hash_384,
                    "2.16.840.1.101.3.4.2.3" => SignatureAlgorithmOid.RSA_2Hash_512,
                    _ => SignatureAlgorithmOid.RSA_1Hash_256,
                };
            }

            // The provider falls back to the certificate's own provider when none is given, and
            // the reader is null for a software key. The RSA-or-ECC choice reads the original
            // SIGNATURE_ALG_OID, not the remapped sigAlg, with enum values up to 3 meaning RSA.
            // The two card flags are exclusive, and both are false without a card. rsaKeyLength is
            // set only when no curve matched. int.Parse throws if that KEYLENGTH is not numeric.
            RenewalKeyInfo keyInfo = new(
                providerName ?? cert.Icapki2Cert.Properties.PROVIDER_NAME,
                card?.ReaderName,
                containerName,
                keyGenAlgorithm:  (int) cert.Icapki2Cert.Properties.SIGNATURE_ALG_OID <= 3
                                ? KeyGenAlgorithm.Rsa
                                : KeyGenAlgorithm.Ecc,
                keyGenFlag: usageFlag,
                keySpec: cert.Icapki2Cert.Properties.KEY_SPEC,
                signatureAlgorithm: sigAlg,
                padding: padding,
                secureStoreCardInfo: card is not null && !usingEop,
                eopCardInfo: card is not null && usingEop,
                eccCurveAlgorithmOid: curveOid,
                rsaKeyLength: curveOid is null ? int.Parse(cert.Icapki2Cert.Properties.KEYLENGTH) : null);

            _logger.LogDebug("Constructed RenewalKeyInfo: {}", keyInfo);
            _logger.LogInformation("CreateKeyInfo(string providerName, CertificateModel cert, CardProvider? card, bool enableKeyExport, bool enableStrongKeyProtection)");

            return keyInfo;
        }

        /// <summary>
        /// Returns null when the certificate has no subject alternative names, so callers must
        /// handle a null model. Each name type and data type is cast to the ICAPKI2 enums by
        /// numeric value.
        /// </summary>
        public ICA.NET.ICAPKI2.Models.SubjectAlternativeNameModel ExctractSubjectAlternativeNameFromCertificate(CertificateModel cert)
        {
            
            _logger.LogInformation("ExctractSanFromCertificate(CertificateModel cert)");
            _logger.LogDebug("cert: {c}", cert.ToJson());

            var certSanNames = cert.Icapki2CertificatePropertiesAsXml.Certificate.SubjectAltName.Name;
            if (certSanNames == null || certSanNames.Count == 0)
            {
                return null;
            }

            var sanBuilder = new SubjectAlternativeNameBuilder();
            // Names are added in the certificate's order, and each keeps its choice, text, data
            // type and OID.
            foreach (var item in certSanNames)
            {
                sanBuilder.AddGeneralName(new ICA.NET.ICAPKI2.Models.GeneralNameModel((OpenSslGeneralNameType)item.GeneralNameChoice, item.Text, (OpenSslDataType)item.Type, item.OID));
            }

           _logger.LogInformation("ExctractSanFromCertificate(CertificateModel cert) - OK"); 
            return sanBuilder.Build();
        }


        /// <summary>
        /// Constructs a new X509NameCollection from the subject of the certificate
        /// </summary>
        /// <param name="cert">Certificate to build subject from</param>
        /// <returns>Subject identical to the certificate</returns>
        public X509NameCollection ExtractSubjectFromCertificate(CertificateModel cert)
        {
            _logger.LogInformation("ExtractSubjectFromCertificate(CertificateModel cert)");
            _logger.LogDebug("cert: {}", cert.ToJson());

            X509NameCollection subject = new();
            // Subject entries are copied in order with their OID, text and a numerically cast
            // DataType. A subject without names gives an empty collection.
            foreach (var n in cert.Icapki2CertificatePropertiesAsXml.Certificate.Subject.Name)
            {
                subject.Add(new X509Name(n.OID, n.Text, (DataType)n.Type));
            }

            _logger.LogInformation("ExtractSubjectFromCertificate(CertificateModel cert) - OK");
            return subject;
        }

        /// <summary>
        /// Constructs and signs a new renewal request.
        /// </summary>
        /// <param name="renewingCert">the certificate being renewed</param>
        /// <param name="pkcs10">PKCS#10 object from newly generated key</param>
        /// <returns>The request, signed by the renewing certificate</returns>
        public string CreateRenewalRequestForCa(CertificateModel renewingCert, string pkcs10)
        {
            _logger.LogInformation("CreateRenewalRequest(CertificateModel renewingCert, string pkcs10)");
            _logger.LogDebug(@"renewingCert: {c}
pkcs10: {k}", renewingCert, pkcs10);

            // Only the PKCS#10 is passed, so card number, challenge password and the
            // certificate-send option all stay null in the XML.
            string serializedXmlReq = XMLUtil.SerializeXmlToString(GetRenewalRequest(pkcs10));
            _logger.LogDebug("serializedXmlReq: {serializedXmlReq}", serializedXmlReq);

            // The request is signed with the old certificate's PEM and its provider. That
            // certificate's private key must still be usable through that provider. The returned
            // string is whatever SignData produces.
            var ret = _signer.SignData(serializedXmlReq, renewingCert.Icapki2Cert.X509Pem, renewingCert.Icapki2Cert.Properties.PROVIDER_NAME);
            _logger.LogInformation("CreateRenewalRequest(CertificateModel renewingCert, string pkcs10) - OK");
            

            return ret;
            
        }

        /// <summary>
        /// Builds the renewal request object with a fixed product, header type "renewalrequest"
        /// version 4 and client name, and does no serialization or signing. The PKCS#10 and
        /// optional card number go into KeyAndRequestData.
        /// </summary>
        public static DORTELORRequest<DORTELORRenewalRequestBody> GetRenewalRequest(string pkcs10, bool? sendCert = default, string? challengePassword = default, string? carNumber = default)
        {
            DORTELORRequest<DORTELORRenewalRequestBody> renewalRequest = new()
            {

                Request = new Request<DORTELORRenewalRequestBody>
                {
                    Product_name = "Certification Authority",
                    Product_version = "9.16",
                    Header = new Header
                    {
                        Type = new CAConnection.Requests.CARequests.Type
                        {
                            Text = "renewalrequest",
                            Version = "4",
                        },
                        Client = "ixralio v3"
                    },
                    Body = new DORTELORRenewalRequestBody
                    {
                        KeyAndRequestData = new KeyAndRequestData
                        {
                            CardNumber = carNumber,
                            Request = pkcs10
                        },
                        CertificateProperties = new CertificateProperties
                        {
                            CertSend = !sendCert.HasValue ? null : sendCert.Value ? "zip" : null,
                            ChallengePassword = challengePassword
                        }
                    }
                }
            };

            return renewalRequest;
        }
    }
}
