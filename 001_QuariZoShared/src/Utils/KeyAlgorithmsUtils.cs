/*
 * Supplies fixed choices for generating a key and signing a request: algorithm and curve OIDs, RSA
 * key lengths, signature algorithms, cryptographic providers with display aliases, and extended
 * key usages. Most members are expression-bodied properties that build a new collection on every
 * read, so a caller may edit what it gets without affecting later reads. The PSS check and the ECC
 * signing list narrow the choices by request type, key storage and curve. The EKU table converts
 * in both directions between the enum and its dotted OID.
 */
using System.Collections.ObjectModel;
using System.Security.Cryptography.X509Certificates;
using ICA.NET.ICAPKI2.Certificates;
using ICA.NET.ICAPKI2.Enums;
using QuariZo.Shared.Models;
using QuariZo.Shared.Models.KeyInfoModels;
using QuariZo.Shared.Models.Request;
using QuariZo.Shared.Services.Localization;

namespace QuariZo.Shared.Utils
{
    /// <summary>
    /// Every method and property declared here is static, so nothing is shared through instances of
    /// this class.
    /// </summary>
    public class KeyAlgorithmsUtils : ICA.CertificateProfiles.Definitions.Oid
    {
        #region constants

        public const string RsaAlgorithmName = "RSA";
        public const string EccAlgorithmName = "ECC";

        public const string RsaAlgorithmOid = "1.2.840.113549.1.1.1";
        public const string EccAlgorithmOid = "1.2.840.10045.2.1";

        public const string EccNistP224 = "1.3.132.0.33";
        public const string EccNistP256 = "1.2.840.10045.3.1.7";
        public const string EccNistP384 = "1.3.132.0.34";
        public const string EccNistP521 = "1.3.132.0.35";

        public const string EOP_NAME = "eOP CZE v2.1";

        public const string OTHERNAME_UPN_OID = "1.3.6.1.4.1.311.20.2.3";

        public const string PROVIDER_BASE_SMART_CARD = "Microsoft Base Smart Card Crypto Provider";
        public const string PROVIDER_CNG_SMART_CARD = "Microsoft Smart Card Key Storage Provider";

        #endregion

        #region key lengths

        /// <summary>
        /// A new collection is built on each access, so binding it to a view and editing it never
        /// changes the lengths offered on the next read.
        /// </summary>
        public static ObservableCollection<int> RsaKeyLengths => new ObservableCollection<int>
        {
            2048,
            4096,
        };

        #endregion

        #region algorithms lists

        /// <summary>
        /// Only the P384 and P521 curves are offered here, although OIDs for P224 and P256 are
        /// declared above.
        /// </summary>
        public static ObservableCollection<Tuple<string, string>> EccKeyAlgorithms => new ObservableCollection<Tuple<string, string>>
        {
            NistP384,
            NistP521
        };

        public static Tuple<string, string> NistP384 => new Tuple<string, string>(EccNistP384, "NIST P384");
        public static Tuple<string, string> NistP521 => new Tuple<string, string>(EccNistP521, "NIST P512");

        /// <summary>
        /// The entries run from SHA-256 to SHA-512, and the list is rebuilt on each read.
        /// </summary>
        public static List<Tuple<SignatureAlgorithmOid, string>> RsaSigningAlgs =>
            new List<Tuple<SignatureAlgorithmOid, string>>()
            {
                new (SignatureAlgorithmOid.SHA256_RSA, "sha256WithRSA"),
                new (SignatureAlgorithmOid.SHA384_RSA, "sha384WithRSA"),
                new (SignatureAlgorithmOid.SHA512_RSA, "sha512WithRSA")
            };

        /// <summary>
        /// Returns true only for a non-ECC algorithm where every request type involved allows PSS.
        /// For example, "RSA" with master Q_TW_CZ and no slave gives true, and "RSA" with master
        /// S_PE and a slave outside the allowed set gives false. A master outside the set gives
        /// false whatever the slave is. Only the exact string "ECC" is rejected up front, so any
        /// other name, null included, goes through the request-type checks.
        /// </summary>
        public static bool CanUsePssPadding(string algName, RequestTypes masterReqType, RequestTypes? slaveReqType = null)
        {
            if (algName == EccAlgorithmName)
                return false;

            var masterCanUsePSS = CanUsePSSWithRsa(masterReqType);

            //pouze master je pro SERIALIZE nastaven
            if (!slaveReqType.HasValue && masterCanUsePSS)
                return true;

            //mas i slave a pro oba muze nastavit PSS
            if (masterCanUsePSS && slaveReqType.HasValue && CanUsePSSWithRsa(slaveReqType.Value))
                return true;

            return false;
        }

        /// <summary>
        /// Returns true for the five listed request types and false for every other enum value.
        /// </summary>
        private static bool CanUsePSSWithRsa(RequestTypes reqType)
        {
            switch (reqType)
            {
                case RequestTypes.Q_TW_CZ:
                case RequestTypes.Q_PE_CZ:
                case RequestTypes.S_PE:
                case RequestTypes.S_TW:
                case RequestTypes.S_SE:
                    return true;
                default:
                    return false;
            }
        }

        public static Tuple<SignatureAlgorithmOid, string> EcDsa512 => new Tuple<SignatureAlgorithmOid, string>(SignatureAlgorithmOid.SHA512_ECDSA, "ecdsa-with-SHA512");
        public static Tuple<SignatureAlgorithmOid, string> EcDsa384 => new Tuple<SignatureAlgorithmOid, string>(SignatureAlgorithmOid.SHA384_ECDSA, "ecdsa-with-SHA384");
        public static Tuple<SignatureAlgorithmOid, string> PSS => new Tuple<SignatureAlgorithmOid, string>(SignatureAlgorithmOid.PSS, "PSS");

        public static List<Tuple<SignatureAlgorithmOid, string>> EccSigningAlgs => new List<Tuple<SignatureAlgorithmOid, string>>()
            {
                EcDsa384,
                EcDsa512
            };

        /// <summary>
        /// The list is built fresh on each call, in a fixed order: ECDSA-SHA384 first, then
        /// ECDSA-SHA512 when both conditions below hold. PSS is RSA only, so it is not offered.
        /// </summary>
        public static List<Tuple<SignatureAlgorithmOid, string>> GetEccSigningAlgs(bool isWinstore, string eccCurveOid)
        {
            var algs = new List<Tuple<SignatureAlgorithmOid, string>>();

            algs.Add(EcDsa384);

            //v karte neni mozne pouzit
            if (isWinstore && eccCurveOid == EccNistP521)
                algs.Add(EcDsa512);

            return algs;
        }


        /// <summary>
        /// Seznam podporovanych cryptoprovideru a key storage provideru pro generovani klicu a podepisovani pres schovanych v operacnim systemu.
        /// </summary>
        public static List<string> SoftwareProviders => new List<string>()
            {
                "Microsoft Base Cryptographic Provider v1.0",
                "Microsoft Enhanced Cryptographic Provider v1.0",
                "Microsoft Enhanced RSA and AES Cryptographic Provider",
                "Microsoft Strong Cryptographic Provider",
                "Microsoft Software Key Storage Provider"
            };

        /// <summary>
        /// Seznam podporovanych key storage provideru pro generovani klicu a podepisovani na Winstore a pres cipovou kartu.
        /// </summary>
        public static List<string> CngProviders => new()
        {
            "Microsoft Software Key Storage Provider",
            PROVIDER_CNG_SMART_CARD,
            "Microsoft Platform Crypto Provider"
        };

        /// <summary>
        /// Each entry pairs a provider name with a fixed Czech display label. GetProviderAliases
        /// returns the same three names with localized labels instead.
        /// </summary>
        public static List<Tuple<string, string>> ProviderAliases => new()
        {
            new("Microsoft Software Key Storage Provider", "Operační systém Windows"),
            new(PROVIDER_CNG_SMART_CARD, "Čipová karta"),
            new("SecureStoreCSP", "Čipová karta Contoso")
        };

        /// <summary>
        /// Each call reads the three labels through locProv using fixed resource keys. A null
        /// locProv throws NullReferenceException at the first GetVal.
        /// </summary>
        public static List<Tuple<string, string>> GetProviderAliases(ILocProv locProv)
        {
            return new()
            {
                new("Microsoft Software Key Storage Provider", locProv.GetVal("Alias_Winstore")),
                new(PROVIDER_CNG_SMART_CARD, locProv.GetVal("Alias_SmartCardCng")),
                new("SecureStoreCSP", locProv.GetVal("Alias_SecureStoreCSP"))
            };
        }


        #endregion

        #region EKU

        public class EkuConstants
        {
            public const string TlsWebServerAuthOid = "1.3.6.1.5.5.7.3.1";
            public const string TlsWebClientAuthOid = "1.3.6.1.5.5.7.3.2";
            public const string EmailProtectionOid = "1.3.6.1.5.5.7.3.4";
            public const string MsSmartCardLogonOid = "1.3.6.1.4.1.311.20.2.2";
            public const string MsDocumentSigningOid = "1.3.6.1.4.1.311.10.3.12";

            /// <summary>
            /// The OID must match exactly. An unknown or differently written OID returns an empty
            /// string rather than null, so callers test for empty.
            /// </summary>
            public static string EkuOidToName(string ekuOid)
            {
                switch (ekuOid)
                {
                    case TlsWebClientAuthOid:
                        return "Tls Web Client Authentication";
                    case TlsWebServerAuthOid:
                        return "Tls Web Server Authentication";
                    case EmailProtectionOid:
                        return "E-mail Protection";
                    case MsSmartCardLogonOid:
                        return "Ms SmartCard Logon";
                    case MsDocumentSigningOid:
                        return "Ms Document Signing";
                    default:
                        return "";
                }
            }
        }
        /// <summary>
        /// One table serves both lookups, so the enum-to-OID and OID-to-enum mappings cannot drift
        /// apart. Each enum value and each OID appears once, so FirstOrDefault finds at most one
        /// match.
        /// </summary>
        private static List<Tuple<ExtendedKeyUsages, string>> _ekuList = new()
            {
                new Tuple<ExtendedKeyUsages, string>(ExtendedKeyUsages.TlsWebServerAuth, EkuConstants.TlsWebServerAuthOid),
                new Tuple<ExtendedKeyUsages, string>(ExtendedKeyUsages.TlsWebClientAuth, EkuConstants.TlsWebClientAuthOid),
                new Tuple<ExtendedKeyUsages, string>(ExtendedKeyUsages.EmailProtection, EkuConstants.EmailProtectionOid),
                new Tuple<ExtendedKeyUsages, string>(ExtendedKeyUsages.MsSmartCardLogon, EkuConstants.MsSmartCardLogonOid),
                new Tuple<ExtendedKeyUsages, string>(ExtendedKeyUsages.MsDocumentSigning, EkuConstants.MsDocumentSigningOid)
            };

        /// <summary>
        /// When nothing matches, FirstOrDefault yields null and the null-conditional operator
        /// returns null instead of throwing. For example, EkuOidToEnum("1.3.6.1.5.5.7.3.4") returns
        /// EmailProtection, and an unlisted OID returns null.
        /// </summary>
        public static string? EkuEnumToOid(ExtendedKeyUsages eku) => _ekuList.FirstOrDefault(x => x.Item1 == eku)?.Item2;
        public static ExtendedKeyUsages? EkuOidToEnum(string ekuOid) => _ekuList.FirstOrDefault(x => x.Item2 == ekuOid)?.Item1;

        #endregion
    }
}
