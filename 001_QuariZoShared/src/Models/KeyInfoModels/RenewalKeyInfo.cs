/*
 * Key description whose algorithm and every setting are passed straight to the base constructor,
 * unlike the RSA and ECC variants that fix the algorithm themselves.
 */
using ICA.NET.ICAPKI2.Enums;

namespace QuariZo.Shared.Models.KeyInfoModels
{
    public class RenewalKeyInfo : KeyInfo
    {
        /// <summary>
        /// Nothing is defaulted here, so the caller must supply at least an RSA length or a curve
        /// identifier, or the base constructor rejects the call.
        /// </summary>
        public RenewalKeyInfo(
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
            : base(
                  providerName,
                  readerName,
                  containerName,
                  keyGenAlgorithm,
                  keyGenFlag,
                  keySpec,
                  signatureAlgorithm,
                  padding,
                  secureStoreCardInfo,
                  eopCardInfo,
                  eccCurveAlgorithmOid,
                  rsaKeyLength)
        {
        }
    }
}
