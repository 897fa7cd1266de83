/*
 * RSA key description that fixes the algorithm to RSA and leaves the curve identifier null.
 */
using QuariZo.Shared.Models.Configuration;
using ICA.NET.ICAPKI2.Enums;

namespace QuariZo.Shared.Models.KeyInfoModels
{
    /// <summary>
    /// From CAIni.csp file
    /// </summary>
    public class RsaKeyInfo : KeyInfo
    {
        /// <summary>
        /// Padding and key length are non-nullable here, so the base rule requiring a key length or
        /// a curve always holds; reader name and both card-info flags default to null, though
        /// passing true for both flags is still refused by the base.
        /// </summary>
        public RsaKeyInfo(
            string providerName, 
            string containerName,
            KeyGenFlag keyGenFlag,
            KeySpec keySpec,
            SignatureAlgorithmOid signatureAlgorithm,
            Padding padding,
            int rsaKeyLength,
            string readerName = null,
            bool? secureStoreCardInfo = null,
            bool? eopCardInfo = null)
            : base(
                  providerName, 
                  readerName,
                  containerName,
                  KeyGenAlgorithm.RSA, 
                  keyGenFlag, 
                  keySpec, 
                  signatureAlgorithm, 
                  padding,
                  secureStoreCardInfo, 
                  eopCardInfo, 
                  null, // eccCurveAlgorithmOid
                  rsaKeyLength)
        {
        }
    }
}
