/*
 * Base for the key description models, holding provider, reader and container names plus the key
 * generation, signature, padding, card-info and key size settings. The protected constructor is
 * the only place the values are checked: provider and container names are required, both card-info
 * flags may not be true together, and at least one of the RSA key length or the ECC curve
 * identifier must be given. Since every property has a public setter, later assignments bypass
 * these checks.
 */
using QuariZo.Shared.Models.Configuration;
using QuariZo.Shared.Utils;
using ICA.NET.ICAPKI2.Enums;
using Newtonsoft.Json;

namespace QuariZo.Shared.Models.KeyInfoModels
{
    public abstract class KeyInfo
    {
        protected KeyInfo(
            string providerName,
            string readerName,
            string containerName,
            KeyGenAlgorithm keyGenAlgorithm,
            KeyGenFlag keyGenFlag,
            KeySpec keySpec,
            SignatureAlgorithmOid signatureAlgorithm,
            Padding? padding,
            bool? secureStoreCardInfo,
            bool? eopCardInfo,
            string eccCurveAlgorithmOid,
            int? rsaKeyLength)
        {
            ThrowHelper.ThrowArgumentNullExceptionIfNull(providerName, null, nameof(providerName));
            ThrowHelper.ThrowArgumentNullExceptionIfNull(containerName, null, nameof(containerName));

            // Null and false are treated alike here: only true together with true is refused, so
            // (true, null) or (false, true) pass.
            ThrowHelper.ThrowIfTrue(
                secureStoreCardInfo.HasValue && secureStoreCardInfo.Value &&
                eopCardInfo.HasValue && eopCardInfo.Value,
                null,
                "secureStoreCardInfo is true && eopCardInfo is true");

            // Only a missing value is refused, so an RSA length of 0 counts as given and passes.
            ThrowHelper.ThrowIfTrue(
                !rsaKeyLength.HasValue && eccCurveAlgorithmOid == null,
                null,
                "rsaKeyLength is null && eccCurveAlgorithmOid is null");

            ProviderName = providerName;
            ReaderName = readerName;
            ContainerName = containerName;
            KeyGenAlgorithm = keyGenAlgorithm;
            KeyGenFlag = keyGenFlag;
            KeySpec = keySpec;
            SignatureAlgorithm = signatureAlgorithm;
            Padding = padding;
            SecureStoreCardInfo = secureStoreCardInfo;
            EopCardInfo = eopCardInfo;
            EccCurveAlgorithmOid = eccCurveAlgorithmOid;
            RsaKeyLength = rsaKeyLength;
        }

        /// <summary>
        /// PROVIDER_NAME value in CaIni.csp
        /// </summary>
        public string ProviderName { get; set; }

        /// <summary>
        /// READER_NAME value in CaIni.csp
        /// </summary>
        public string ReaderName { get; set; }

        /// <summary>
        /// CONTAINER_NAME value in CaIni.csp
        /// </summary>
        public string ContainerName { get; set; }

        public KeyGenAlgorithm KeyGenAlgorithm { get; set; }
        public KeyGenFlag KeyGenFlag { get; set; }
        public KeySpec KeySpec { get; set; }
        public SignatureAlgorithmOid SignatureAlgorithm { get; set; }
        public Padding? Padding { get; set; }
        public bool? SecureStoreCardInfo { get; set; }

        /// <summary>
        /// True adds the consent to verification in ISZR, with its text, to the request.
        /// </summary>
        public bool? AddICAConsentVerifyISZR { get; set; }
        /// <summary>
        /// Neither this nor the flag above is set by the constructor, so both stay null until
        /// assigned.
        /// </summary>
        public string? ICAConsentVerifyISZRValue { get; set; }
        public bool? EopCardInfo { get; set; }
        public string EccCurveAlgorithmOid { get; set; }
        public int? RsaKeyLength { get; set; }
    }
}
