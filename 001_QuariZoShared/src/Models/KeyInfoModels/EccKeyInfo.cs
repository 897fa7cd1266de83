using QuariZo.Shared.Models.Configuration;
using ICA.NET.ICAPKI2.Enums;

namespace QuariZo.Shared.Models.KeyInfoModels
{
    /// <summary>
    /// From CAIni.csp file
    /// </summary>
    public class EccKeyInfo : KeyInfo
    {
        /// <param name="signatureAlgorithm">Possible values für CA proxy from TalnevoRequest.cs:
        ///      ECCSignatureAlgorithmOid ... ECDSASHA256
        /// </param>
        /// <param name="eccCurveAlgorithmOid">Possible values für CA proxy from TalnevoRequest.cs:
        ///      EccCurveOid
        ///      EccNamedCurveOid
        /// </param>
        public EccKeyInfo(
            string providerName,
            string containerName,
            KeyGenFlag keyGenFlag,
            KeySpec keySpec,
            SignatureAlgorithmOid signatureAlgorithm,
            string eccCurveAlgorithmOid,
            string readerName = null,
            bool? secureStoreCardInfo = null,
            bool? eopCardInfo = null)
            : base(
                  providerName,
                  readerName,
                  containerName, 
                  KeyGenAlgorithm.ECC, 
                  keyGenFlag, 
                  keySpec, 
                  signatureAlgorithm, 
                  null, // padding
                  secureStoreCardInfo, 
                  eopCardInfo, 
                  eccCurveAlgorithmOid, 
                  null) // rsaKeyLength
        {
        }
    }
}
