/*
 * Extension helpers for JSON logging and for finding the certificate restriction in the loaded
 * configuration that applies to a certificate. The restriction is found either by the
 * certificate's first policy OID or by a type name. Both lookups log and return null when the
 * configuration has no restrictions or none matches.
 */
using QuariZo.Shared.Models.Certificates;
using QuariZo.Shared.Models.Configuration;
using QuariZo.Shared.Models.Configuration.Restrictions;
using Microsoft.Extensions.Logging;
using Newtonsoft.Json;
using Certificate = QuariZo.Shared.Models.Configuration.Restrictions.Certificate;

namespace QuariZo.Shared.Utils {
    public static class Helpers {
        /// <summary>
        /// Indented output with PreserveReferencesHandling.Objects, so objects carry $id and
        /// repeated references are written as $ref instead of being serialized again.
        /// </summary>
        public static string ToJson(this object o) {
            return JsonConvert.SerializeObject(o, new JsonSerializerSettings { Formatting = Formatting.Indented, PreserveReferencesHandling = PreserveReferencesHandling.Objects });
        }

        public static bool IsNotNullOrWhiteSpace(this string s) => !string.IsNullOrWhiteSpace(s);

        public static Certificate? GetCertificateRestrictions(this NCConfigManager configManager, ILogger logger, CertificateModel cert) {
            if (configManager.Config.CertificateRestrictions.Count == 0) {
                logger.LogInformation("No CertificateRestrictions in configuration");
                return null;
            }

            // Only the first certificate policy is considered. The certificate must have at least
            // one, since indexing an empty collection throws.
            var certPolicyOid = cert.Icapki2CertificatePropertiesAsXml.Certificate.CertPolicies.Policy[0].OID;
            logger.LogInformation("CertPolicy: {}", certPolicyOid);

            // The first restriction whose CertificationPolicy list contains the OID, after its
            // explicit conversion to CertificationPolicy, is returned. A restriction with a null
            // list never matches.
            var certRestrictions = configManager.Config.CertificateRestrictions.FirstOrDefault(
                x => x.CertificationPolicy?.Any(y => y == (CertificationPolicy)certPolicyOid) == true);

            if (certRestrictions == null) {
                logger.LogInformation("No CertificateRestriction found for the selected cert policy");
                return null;
            }

            logger.LogInformation("Found CertificateRestriction: {}", certRestrictions.ToJson());
            return certRestrictions;
        }

        public static Certificate? GetCertificateRestrictions(NCConfigManager configManager, ILogger logger, string certType) {
            if (configManager.Config.CertificateRestrictions.Count == 0) {
                logger.LogInformation("No CertificateRestrictions in configuration");
                return null;
            }

            // Type is compared with string ==, which is ordinal and case-sensitive, and the first
            // match in configuration order is returned.
            var certRestrictions = configManager.Config.CertificateRestrictions.FirstOrDefault(x => x.Type == certType);

            if (certRestrictions == null) {
                logger.LogInformation("No CertificateRestriction found for the selected cert policy");
                return null;
            }

            logger.LogInformation("Found CertificateRestriction: {}", certRestrictions.ToJson());
            return certRestrictions;
        }
    }
}
